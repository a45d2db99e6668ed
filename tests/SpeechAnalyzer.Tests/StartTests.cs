/*
 * Starts the main window through Ui.Run and checks its defaults, movie loading, the About box and
 * the divisor note. User-facing messages are read from Ui.messages. The load test chains several
 * loads, so each one starts from the state the previous one left.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace SpeechAnalyzer.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_shows_the_main_window_with_its_defaults()
        {
            Ui.Run(form =>
            {
                Assert.True(form.Visible);
                Assert.Equal("1", form.Get<TextBox>("txt_steps").Text);
                Assert.True(form.Get<RadioButton>("rad_nope").Checked);
                Assert.Equal("2", form.Get<TextBox>("txt_resize_factor").Text);
                Assert.Empty(Ui.messages);
            });
        }

        [Fact]
        public void Load_movie_shows_its_frames_and_fps_and_a_failed_load_shows_why_and_stops_the_steps()
        {
            // A text file in the movie folder gives a path that exists but cannot be opened as a
            // movie.
            string not_a_movie = Path.Combine(Movies.dir, "not_a_movie.txt");
            File.WriteAllText(not_a_movie, "no frames here");
            Ui.Run(form =>
            {
                form.LoadMovie(Movies.megamind);
                // Moving 200 frames into the longer movie means the square movie's frame 0 below
                // shows that a new load resets the position.
                form.Get<TextBox>("txt_steps").Text = "200";
                form.Press("btt_forward");
                Assert.Equal(200, form.frame_nr);

                // A shorter movie after a longer one starts at its first frame and plays to its end.
                form.LoadMovie(Movies.square);
                Assert.Equal("20", form.Get<TextBox>("txt_frames").Text);
                Assert.Equal("10", form.Get<TextBox>("txt_fps").Text);
                Assert.Equal(0, form.frame_nr);
                Assert.Equal("0", form.Get<TextBox>("txt_frame_nr").Text);
                form.Press("btt_Play");
                Assert.Equal(20, form.frame_nr);
                Assert.Empty(Ui.messages);

                form.LoadMovie(not_a_movie);
                // The failed load records exactly one message, and that message names the file.
                Assert.Contains(not_a_movie, Assert.Single(Ui.messages));
                form.Press("btt_forward");
                form.Press("btt_apply");
                // After the failed load, forward and apply do nothing, so the counter keeps the 20
                // left by the square movie.
                Assert.Equal(20, form.frame_nr);

                form.LoadMovie(null);
                // A null path also records a message, making two.
                Assert.Equal(2, Ui.messages.Count);
            });
        }

        [Fact]
        public void About_opens_and_opens_again_after_it_was_closed()
        {
            Ui.Run(form =>
            {
                Form about = form.Get<Form>("info_box");
                form.Press("mnu_info");
                Assert.True(about.Visible);
                // The same info_box object must become visible again after being closed.
                about.Close();
                Assert.False(about.Visible);
                form.Press("mnu_info");
                Assert.True(about.Visible);
                about.Close();
            });
        }

        [Fact]
        public void Changing_the_divisor_notes_that_it_applies_from_the_next_load()
        {
            Ui.Run(form =>
            {
                form.Get<TextBox>("txt_resize_factor").Text = "4";
                Assert.Equal("Note, that changes made in this box only apply if new movie is loaded.", Assert.Single(Ui.messages));
                form.LoadMovie(Movies.square);
                form.Background_Subtraction();
                // The background image is 80 wide, reflecting the divisor 4 taken at this load
                // instead of the default 2.
                Assert.Equal(80, form.img_background.Width);
            });
        }
    }
}
