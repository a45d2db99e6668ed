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
            });
        }

        [Fact]
        public void Load_movie_shows_frames_and_fps()
        {
            Ui.Run(form =>
            {
                form.LoadMovie(Movies.square);
                Assert.Equal("20", form.Get<TextBox>("txt_frames").Text);
                Assert.Equal("10", form.Get<TextBox>("txt_fps").Text);
                Assert.Empty(Ui.messages);
            });
        }
    }
}
