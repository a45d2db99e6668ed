/*
 * Drives Form1 end to end as a user would, through the Ui harness. Each test runs inside Ui.Run on
 * one UI thread, loads a movie by answering the file dialog, picks a mode by its radio button,
 * then presses Apply or Play. The harness timer answers dialogs and message boxes and records
 * their texts, which the tests read afterwards. The checks compare the lists Form1 exposes, and
 * the tab-separated files a Save writes, with the known geometry of the generated movies, whose
 * 320x240 frames the rows record as a 160x120 window.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Emgu.CV;
using Emgu.CV.CvEnum;
using Xunit;

namespace SpeechAnalyzer.Tests
{
    public class AnalysisTests
    {
        /// <summary>
        /// Skips the header line and splits each data line at tabs; a file with only a header gives
        /// an empty array.
        /// </summary>
        private static string[][] Rows(string file)
        {
            return File.ReadAllLines(file).Skip(1).Select(line => line.Split('\t')).ToArray();
        }

        /// <summary>
        /// Play runs the chosen mode to the end: the "End of Movie" message stops it and the step
        /// buttons are enabled again.
        /// </summary>
        private static void Play_to_the_end(Form1 form)
        {
            // PerformClick returns only when playback ends, because the whole loop runs inside the
            // click handler; the timer dismisses the modal end message and records its text for
            // the check below.
            form.Press("btt_Play");
            Assert.Equal("End of Movie", Ui.messages.Last());
            Assert.True(form.Get<Button>("btt_forward").Enabled && form.Get<Button>("btt_backward").Enabled && form.Get<Button>("btt_apply").Enabled);
        }

        [Fact]
        public void Frame_subtraction_counts_the_pixels_the_square_moved_over_in_the_left_half_and_saves_them()
        {
            Ui.Run(form =>
            {
                form.LoadMovie(Movies.square);
                form.Mode("rad_framesubtract");
                form.Press("btt_apply");
                Assert.Equal(1, form.frame_nr);
                Assert.Single(form.lst_frame_subtraction);
                Play_to_the_end(form);
                Assert.Equal(19, form.frame_nr);
                string name = form.Save("mnu_SaveDataFrameSubtraction");

                // The frame subtraction save writes two files, named by the typed name plus
                // "_100.txt" and "_threshold_arr.txt".
                string[] lines = File.ReadAllLines(name + "_100.txt");
                Assert.Equal("sum_pixels_left\tsum_pixels_right\tWindow_Width\tWindow_Height\tframe_nr", lines[0]);
                string[][] rows = Rows(name + "_100.txt");
                Assert.Equal(18, rows.Length);
                for (int k = 0; k < rows.Length; k++)
                {
                    // The 160x120 frame's left half holds the whole path of the square.
                    Assert.True(int.Parse(rows[k][0]) > 0);
                    // The square's right edge never reaches the right half: in frame 19 it spans x
                    // 96..136 of 320, which is 48..68 of the 160-wide window, below 80.
                    Assert.Equal("0", rows[k][1]);
                    // Row k holds frame k+2, so the 18 rows run from frame 2 (k=0) to frame 19
                    // (k=17).
                    Assert.Equal(new[] { "160", "120", (k + 2).ToString() }, rows[k].Skip(2));
                }
                Assert.True(int.Parse(rows[17][0]) > int.Parse(rows[0][0]));

                // Cells 1..159 of rows 1..119; the square's edges passed rows 50 to 70 only.
                string[][] counts = File.ReadAllLines(name + "_threshold_arr.txt").Select(line => line.Split('\t')).ToArray();
                Assert.Equal(119, counts.Length);
                Assert.All(counts, row => Assert.Equal(159, row.Length));
                Assert.All(counts.Take(45).Concat(counts.Skip(75)), row => Assert.All(row, cell => Assert.Equal("0", cell)));
                Assert.Contains(counts[59], cell => cell != "0");
                // A completed save leaves the list empty, unlike the cancelled save below, which
                // keeps it.
                Assert.Empty(form.lst_frame_subtraction);

                // Stop is taken while a mode plays, and a cancelled save keeps what was measured.
                form.LoadMovie(Movies.megamind);
                Button play = form.Get<Button>("btt_Play");
                // WaitKey's DoEvents lets the harness timer tick during playback, so this presses
                // Stop on the first tick that finds Play running. Once the text is back to Play,
                // the handler does nothing for the rest of the test.
                Ui.on_tick = () => { if (play.Text == "Stop") play.PerformClick(); };
                play.PerformClick();
                Assert.InRange(form.frame_nr, 1, 268);
                // The only message is still the earlier "End of Movie", so stopping by hand shows
                // no message box.
                Assert.Single(Ui.messages);
                // A null answer presses Cancel in the save dialog.
                Ui.file_answers.Enqueue(null);
                form.Press("mnu_SaveDataFrameSubtraction");
                Assert.Equal((int)form.frame_nr, form.lst_frame_subtraction.Count);
            });
        }

        [Fact]
        public void Face_detection_records_the_largest_face_in_the_resized_frame_and_none_without_faces()
        {
            Ui.Run(form =>
            {
                form.LoadMovie(Movies.megamind);
                form.Mode("rad_face_detect");
                form.Get<TextBox>("txt_steps").Text = "30";
                Play_to_the_end(form);
                // With a step of 30, 240 frames give 8 measured rows, 240 / 30 = 8.
                Assert.Equal(240, form.frame_nr);
                string name = form.Save("mnu_SaveDataFaceDetection");
                string[][] rows = Rows(name + ".txt");
                Assert.Equal(8, rows.Length);
                // "0,0,1" in both corner fields marks a frame where no face was found; at least
                // one frame must have a real face.
                Assert.Contains(rows, row => row[0] != "0,0,1");
                foreach (string[] row in rows.Where(row => row[0] != "0,0,1"))
                {
                    int[] top_left = row[0].Split(',').Select(int.Parse).ToArray();
                    int[] bottom_right = row[1].Split(',').Select(int.Parse).ToArray();
                    // Each face box is at least 20 pixels wide and high and lies inside the
                    // 360x264 window recorded for this movie.
                    Assert.InRange(top_left[0], 0, bottom_right[0] - 20);
                    Assert.InRange(top_left[1], 0, bottom_right[1] - 20);
                    Assert.InRange(bottom_right[0], 0, 360);
                    Assert.InRange(bottom_right[1], 0, 264);
                }
                Assert.All(rows, row => Assert.Equal(new[] { "360", "264" }, row.Skip(2).Take(2)));

                form.LoadMovie(Movies.still);
                form.Get<TextBox>("txt_steps").Text = "1";
                form.Press("btt_apply");
                // The still movie has no face, so its one entry holds the no-face marker, the
                // 160x120 window and frame 1.
                Assert.Equal(new[] { "0,0,1", "0,0,1", "160", "120", "1" }, form.lst_face_detect.Single());
            });
        }

        [Fact]
        public void Optical_flow_sums_the_rightward_motion_of_the_square_in_the_left_half_and_none_when_still()
        {
            Ui.Run(form =>
            {
                form.LoadMovie(Movies.square);
                form.Mode("rad_flow_field");
                Play_to_the_end(form);
                string name = form.Save("mnu_saveDataOpticalFlow");
                string[] lines = File.ReadAllLines(name + ".txt");
                Assert.Equal("vec_sum_left_centre\tvec_sum_right_centre\tactive_units_left_centre\tactive_units_right_centre\tWindow_Width\tWindow_Height\tframe_nr", lines[0]);
                string[][] rows = Rows(name + ".txt");
                // The test expects 19 rows from the 20-frame movie.
                Assert.Equal(19, rows.Length);
                foreach (string[] row in rows)
                {
                    // The square moves right by 4 pixels a frame in the 320-wide movie, so the x
                    // part of the left-half vector sum is positive in every row.
                    Assert.True(int.Parse(row[0].Split(',')[0]) > 0);
                    // No motion reaches the right half, so its sum shows the same "0,0,1" marker
                    // the still movie gives for both halves.
                    Assert.Equal("0,0,1", row[1]);
                    Assert.True(int.Parse(row[2]) > 0);
                    Assert.Equal("0", row[3]);
                    Assert.Equal(new[] { "160", "120" }, row.Skip(4).Take(2));
                }

                form.LoadMovie(Movies.still);
                form.Press("btt_apply");
                Assert.Equal(new[] { "0,0,1", "0,0,1", "0", "0", "160", "120", "1" }, form.lst_measures_flow.Single());
            });
        }

        [Fact]
        public void Background_subtraction_shows_the_square_as_foreground()
        {
            Ui.Run(form =>
            {
                form.LoadMovie(Movies.square);
                // Calls the mode's method directly ten times, without Play, so each call advances
                // one frame.
                for (int k = 0; k < 10; k++) form.Background_Subtraction();
                Assert.Equal(10, form.frame_nr);
                Assert.Equal(160, form.img_background.Width);
                Assert.Equal(120, form.img_background.Height);
                // In frame 10 the square covers x 30..49 and y 50..69 of the resized frame.
                var white = from y in Enumerable.Range(0, 120) from x in Enumerable.Range(0, 160)
                            where form.img_background.Data[y, x, 0] == 255 select new { x, y };
                Assert.NotEmpty(white);
                // The mean of the white pixels must fall inside the square's box, which shows the
                // foreground really follows the square.
                Assert.InRange(white.Average(p => p.x), 30, 50);
                Assert.InRange(white.Average(p => p.y), 50, 70);
            });
        }

        [Fact]
        public void Write_a_video_copies_each_frame_of_the_movie()
        {
            Ui.Run(form =>
            {
                form.LoadMovie(Movies.square);
                // A fresh GUID name keeps one run from reading a video left behind by an earlier
                // one.
                string name = Path.Combine(Movies.dir, Guid.NewGuid().ToString("N") + ".avi");
                Ui.file_answers.Enqueue(name);
                form.Press("writeAVideoToolStripMenuItem");
                Assert.Equal("Video Generated Successfully", Ui.messages.Last());

                Capture written = new Capture(name);
                // The written video keeps the source's 20 frames at 10 fps.
                Assert.Equal(20, written.GetCaptureProperty(CapProp.FrameCount));
                Assert.Equal(10, written.GetCaptureProperty(CapProp.Fps));
                var frame = written.QueryFrame().ToImage<Emgu.CV.Structure.Gray, byte>();
                // The written frames keep the movie's full 320 width, not the 160 of the analysis
                // window.
                Assert.Equal(320, frame.Width);
                // In frame 0 the square's left edge is at x 20 and it covers y 100..139, so on row
                // 120 column 25 is white and column 15 black.
                Assert.True(frame.Data[120, 25, 0] > 128 && frame.Data[120, 15, 0] < 128);
                written.SetCaptureProperty(CapProp.PosFrames, 19);
                frame = written.QueryFrame().ToImage<Emgu.CV.Structure.Gray, byte>();
                // Frame 19's left edge is at 20 + 4 * 19 = 96, so column 101 is white and column
                // 91 black.
                Assert.True(frame.Data[120, 101, 0] > 128 && frame.Data[120, 91, 0] < 128);

                // A file that cannot be written is reported, not called a success.
                Ui.file_answers.Enqueue(Path.Combine(Movies.dir, "no_such_folder", "out.avi"));
                form.Press("writeAVideoToolStripMenuItem");
                Assert.Contains("cannot be opened", Ui.messages.Last());
            });
        }
    }
}
