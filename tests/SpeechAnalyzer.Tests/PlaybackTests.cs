/*
 * Drives the main window through Ui.Run with the 20-frame square movie and reads the shown frame
 * back from the square's left edge. One test plays, with Ui.on_tick pressing Stop part way, then
 * plays to the end. The other steps with forward, backward and a simulated scroll-bar drag. Both
 * check frame_nr, the frame text box and the scroll bar against the picture.
 */
using System.Reflection;
using System.Windows.Forms;
using Emgu.CV;
using Emgu.CV.Structure;
using Xunit;

namespace SpeechAnalyzer.Tests
{
    public class PlaybackTests
    {
        /// <summary>
        /// The left edge of the square in the shown frame, which tells the frame: 20 + 4 n.
        /// </summary>
        private static int Square_left(Image<Bgr, byte> img)
        {
            // Walks row 120 rightward to the first column whose blue byte reaches 128; frame 5
            // gives 40.
            int x = 0;
            while (img.Data[120, x, 0] < 128) x++;
            return x;
        }

        [Fact]
        public void Play_shows_the_frames_until_stop_and_to_the_end_where_it_rewinds()
        {
            Ui.Run(form =>
            {
                // Before a movie is loaded, Play starts nothing, in plain playback or in a mode.
                Button play = form.Get<Button>("btt_Play");
                bool stopped_by_hand = false;
                // During playback this hook presses Stop and sets the flag, so a false flag shows
                // that Play started nothing.
                Ui.on_tick = () => { if (play.Text == "Stop") { stopped_by_hand = true; play.PerformClick(); } };
                play.PerformClick();
                form.Mode("rad_framesubtract");
                play.PerformClick();
                Assert.False(stopped_by_hand);
                Assert.Equal("Play", play.Text);
                form.Mode("rad_nope");

                form.LoadMovie(Movies.square);
                Ui.on_tick = () => { if (form.frame_nr >= 5 && play.Text == "Stop") play.PerformClick(); };
                play.PerformClick();
                Assert.Equal("Play", play.Text);
                Assert.InRange(form.frame_nr, 5, 19);
                // After playing, frame_nr is one past the frame on screen: frame_nr 7 expects an
                // edge of 20 + 4 * 6 = 44 and the text 6.
                Assert.Equal(20 + 4 * (form.frame_nr - 1), Square_left(form.grabbed_image));
                Assert.Equal((form.frame_nr - 1).ToString(), form.Get<TextBox>("txt_frame_nr").Text);
                Assert.Equal(form.frame_nr, form.Get<HScrollBar>("scr_movie").Value);

                Ui.on_tick = null;
                play.PerformClick();
                // Played through without a stop, the counter ends at 20, the last frame stays
                // shown and the capture is rewound to frame 0.
                Assert.Equal(20, form.frame_nr);
                Assert.Equal(20 + 4 * 19, Square_left(form.grabbed_image));
                Assert.Equal(0, form.capture_movie.GetCaptureProperty(Emgu.CV.CvEnum.CapProp.PosFrames));
            });
        }

        [Fact]
        public void Forward_backward_and_the_scroll_bar_show_that_frame_within_the_movie()
        {
            Ui.Run(form =>
            {
                form.LoadMovie(Movies.square);
                form.Get<TextBox>("txt_steps").Text = "5";
                form.Press("btt_forward");
                Assert.Equal(5, form.frame_nr);
                Assert.Equal(40, Square_left(form.grabbed_image));
                Assert.Equal("5", form.Get<TextBox>("txt_frame_nr").Text);

                form.Press("btt_backward");
                // Stepping back past the start stays at frame 0.
                Assert.Equal(0, form.frame_nr);
                Assert.Equal(20, Square_left(form.grabbed_image));
                form.Press("btt_backward");
                Assert.Equal(0, form.frame_nr);

                HScrollBar scroll = form.Get<HScrollBar>("scr_movie");
                scroll.Value = 19;
                // OnScroll is protected and setting Value does not raise Scroll, so reflection
                // raises it as a thumb drag to 19 would.
                typeof(ScrollBar).GetMethod("OnScroll", BindingFlags.NonPublic | BindingFlags.Instance)
                                 .Invoke(scroll, new object[] { new ScrollEventArgs(ScrollEventType.ThumbPosition, 19) });
                Assert.Equal(19, form.frame_nr);
                Assert.Equal(20 + 4 * 19, Square_left(form.grabbed_image));

                // From the last frame there is nothing to go forward to.
                form.Get<TextBox>("txt_steps").Text = "1";
                form.Press("btt_forward");
                Assert.Equal(19, form.frame_nr);
                Assert.Equal(20 + 4 * 19, Square_left(form.grabbed_image));
            });
        }
    }
}
