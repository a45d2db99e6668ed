/*
 * Opens a video through an Emgu CV Capture, shows its frames in OpenCV windows and measures motion
 * or faces frame by frame, keeping one row of string values per processed frame for export as
 * tab-separated text. Loading a movie must come first: it reads the frame count, fps and first
 * frame, sizes the working images and arrays from the resize factor then in the box, and sets
 * movie_loaded, which the play, step and apply paths test. The analysis modes share frame,
 * prev_frame and frame_nr: each step adds the Steps value to frame_nr, seeks the capture there,
 * reads and scales the frame down by the factor, computes, and appends a row to that mode's list.
 * Play repeats steps in a loop on the UI thread until the button text is no longer "Stop", either
 * from a second click or from end_of_movie, while Apply Stepwise runs a single step. The save
 * items write a list under its header and then empty it, and the video item copies the movie's
 * frames into an AVI file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using Emgu.CV.VideoSurveillance;


namespace SpeechAnalyzer
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Used twice with one meaning of size: as the grid spacing in pixels at which flow vectors
        /// are sampled and drawn, and as the window size passed to the Farneback call; it also
        /// sizes arr_active_units_flow.
        /// </summary>
        private const int OVERALL_STEP_FLOW = 15;
        /// <summary>
        /// Receives the finished text of each data export through Text_into_file.
        /// </summary>
        public File_OP fop = new File_OP();
        /// <summary>
        /// Each element is one row of strings whose columns match the header built in Form1_Load;
        /// rows are appended by each step, and a list is emptied when Play starts its mode, after a
        /// save and when a movie loads.
        /// </summary>
        public List<string[]> lst_measures_flow = new List<string[]>();
        public List<string[]> lst_frame_subtraction = new List<string[]>();
        public List<string[]> lst_face_detect = new List<string[]>();
        /// <summary>
        /// OpenCV MOG2 settings: 500 frames of history, a variance threshold of 16 and shadow
        /// detection on; the model keeps learning across every Apply call for the life of the form.
        /// </summary>
        private BackgroundSubtractorMOG2 backgr = new BackgroundSubtractorMOG2(500, 16, true);
        private About info_box;
        private Mat frame;
        /// <summary>
        /// The frame of the previous analysis step; frame subtraction and optical flow compare it
        /// with the newly read frame.
        /// </summary>
        private Mat prev_frame;
        public Image<Bgr, byte> grabbed_image;
        private string movie_name;
        public Capture capture_movie = null;
        /// <summary>
        /// Position in the movie as a frame index; after an analysis or seek step it is the frame
        /// just shown, and during plain playback it is the next frame to read.
        /// </summary>
        public double frame_nr = 0;
        private double fps = 0;
        private bool movie_loaded = false;
        /// <summary>
        /// Sized at load from the frame size and factor; Draw_Farneback_flow_map reads its
        /// dimensions to place the average-vector anchors.
        /// </summary>
        private int[,] arr_active_units_flow;
        /// <summary>
        /// Full-size canvas for the average-vector display, replaced by a fresh black image on
        /// every flow step so marks do not carry over.
        /// </summary>
        public Image<Bgr, byte> img_average_vectors;
        private string[] str_flow_info;
        public Image<Gray, byte> img_abs_diff;
        /// <summary>
        /// Set to white only at load, so the circles drawn by Find_Local_Extremes build up over all
        /// steps until the next movie is loaded.
        /// </summary>
        private Image<Bgr, byte> img_local_max_min;
        /// <summary>
        /// One cell per pixel of the scaled frame, indexed [x, y]; each frame-subtraction step adds
        /// 1 where the difference passes the threshold, so the cells hold counts over all steps
        /// since load.
        /// </summary>
        private int[,] arr_above_threshold;
        private string[] str_frame_subtract_info;
        private string[] str_face_detect_info;
        private string title_str_for_flow_output;
        private string title_str_for_frame_subtraction_output;
        private string title_str_for_face_detect_output;
        public Image<Gray, Byte> img_background;
        /// <summary>
        /// Frame count reported by the capture; the end-of-movie checks compare frame_nr against
        /// it.
        /// </summary>
        private double total_frames;
        /// <summary>
        /// Size of the unscaled first frame; used for the exported video size and for the central
        /// line of the flow map.
        /// </summary>
        public int orig_width = 0;
        public int orig_height = 0;

        public Form1()
        {
            InitializeComponent();
            info_box = new About();
        }

        /// <summary>
        /// Until a movie is loaded the scrollbar spans only 0..1; Steps starts at 1 and plain
        /// playback is the selected mode.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            scr_movie.Minimum = 0;
            scr_movie.Maximum = 1;
            txt_steps.Text = "1";
            rad_nope.Checked = true;
            Build_title_string_for_face_detection();
            Build_title_string_for_frame_subtraction();
            Build_title_string_for_flow();
        }
        public double Get_fps()
        {
            return fps;
        }
        /// <summary>
        /// Seven tab-separated column names, one for each entry that Draw_Farneback_flow_map puts
        /// into a flow row.
        /// </summary>
        protected void Build_title_string_for_flow()
        {
            title_str_for_flow_output = "vec_sum_left_centre\t";
            title_str_for_flow_output += "vec_sum_right_centre\t";
            title_str_for_flow_output += "active_units_left_centre\t";
            title_str_for_flow_output += "active_units_right_centre\t";
            title_str_for_flow_output += "Window_Width\t";
            title_str_for_flow_output += "Window_Height\t";
            title_str_for_flow_output += "frame_nr" + Environment.NewLine;


            str_flow_info = new string[7];
        }
        /// <summary>
        /// Five column names, matching the five entries Find_Local_Extremes writes per row.
        /// </summary>
        protected void Build_title_string_for_frame_subtraction()
        {
            title_str_for_frame_subtraction_output = "sum_pixels_left\t";
            title_str_for_frame_subtraction_output += "sum_pixels_right\t";
            title_str_for_frame_subtraction_output += "Window_Width\t";
            title_str_for_frame_subtraction_output += "Window_Height\t";
            title_str_for_frame_subtraction_output += "frame_nr" + Environment.NewLine;

            str_frame_subtract_info = new string[5];

        }
        /// <summary>
        /// Five column names, matching the five entries Face_Detect writes per row.
        /// </summary>
        protected void Build_title_string_for_face_detection()
        {
            title_str_for_face_detect_output = "top_left_coord_face\t";
            title_str_for_face_detect_output += "botton_right_coord_face\t";
            title_str_for_face_detect_output += "Window_Width\t";
            title_str_for_face_detect_output += "Window_Height\t";
            title_str_for_face_detect_output += "frame_nr" + Environment.NewLine;

            str_face_detect_info = new string[5];

        }

        /// <summary>
        /// Everything sized here depends on the factor in txt_resize_factor at this moment; later
        /// steps read the box again, so the factor must not change between a load and the steps
        /// that follow.
        /// </summary>
        private void mnu_LoadMovie_Click(object sender, EventArgs e)
        {
            // Cleared first so that, if the load throws before the first frame is read, the step
            // handlers stay off.
            movie_loaded = false;

            OpenFileDialog open_dialog = new OpenFileDialog();
            // The dialog result is not checked; whatever FileName holds is passed on to Capture.
            open_dialog.ShowDialog();
            movie_name = open_dialog.FileName;


            try
            {

                frame = new Mat();
                prev_frame = new Mat();
                capture_movie = new Capture(movie_name);


                // The scrollbar range and the Frames box both take this count, truncated to int.
                total_frames = capture_movie.GetCaptureProperty(CapProp.FrameCount);
                scr_movie.Maximum = (int)total_frames;
                scr_movie.Minimum = 0;
                txt_frames.Text = ((int)total_frames).ToString();
                // A new movie starts at its first frame, not at the previous movie's position.
                frame_nr = 0;
                scr_movie.Value = (int)frame_nr;
                txt_frame_nr.Text = frame_nr.ToString();

                fps = capture_movie.GetCaptureProperty(CapProp.Fps);
                txt_fps.Text = fps.ToString();

                // Load the first frame to get the according frame size
                frame = capture_movie.QueryFrame();

                // Reading frame 0 here leaves the capture positioned after it; each later step
                // seeks explicitly, so this does not shift their frame numbers.
                orig_width = frame.Width;
                orig_height = frame.Height;

                // Both fields now point to the same Mat, so the first analysis step compares frame
                // 0 with the frame it reads next.
                prev_frame = frame;
                movie_loaded = true;

                // Sized to the scaled frame, for example 320x240 for a 640x480 movie with factor
                // 2, to match the AbsDiff output.
                img_abs_diff = new Image<Gray, Byte>(frame.Width / Convert.ToInt32(txt_resize_factor.Text), frame.Height / Convert.ToInt32(txt_resize_factor.Text));
                img_average_vectors = new Image<Bgr, Byte>(frame.Width, frame.Height);


                img_local_max_min = new Image<Bgr, Byte>(frame.Width / Convert.ToInt32(txt_resize_factor.Text), frame.Height / Convert.ToInt32(txt_resize_factor.Text));
                // White background so the red and blue marks of Find_Local_Extremes stand out.
                img_local_max_min.SetValue(new Bgr(255, 255, 255).MCvScalar);
                img_background = new Image<Gray, byte>(frame.Width, frame.Height);


                int resize_factor = Convert.ToInt32(txt_resize_factor.Text);
                // One cell per flow grid point plus one: 640x480 with factor 2 gives 1 + 640/30 =
                // 22 by 1 + 480/30 = 17.
                arr_active_units_flow = new int[1 + frame.Width / (resize_factor * OVERALL_STEP_FLOW),
                                                1 + frame.Height / (resize_factor * OVERALL_STEP_FLOW)];
                // Same size as the scaled frame; a factor that does not divide the width evenly is
                // truncated, e.g. 641/2 = 320.
                arr_above_threshold = new int[frame.Width / resize_factor
                                                , frame.Height / resize_factor];

                for (int i = 0; i < arr_active_units_flow.GetLength(0); i++)
                {
                    for (int j = 0; j < arr_active_units_flow.GetLength(1); j++)
                    {
                        arr_active_units_flow[i, j] = 0;
                    }
                }
                for (int i = 0; i < arr_above_threshold.GetLength(0); i++)
                {
                    for (int j = 0; j < arr_above_threshold.GetLength(1); j++)
                    {
                        arr_above_threshold[i, j] = 0;
                    }
                }

                // Rows from an earlier movie are dropped so exports never mix two movies.
                lst_frame_subtraction.Clear();
                lst_measures_flow.Clear();
                lst_face_detect.Clear();
            }
            catch (NullReferenceException excpt)
            {
                MessageBox.Show(excpt.Message);
            }

        }

        private void Form1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void Form1_Resize(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The button text is the play state: "Stop" means a loop below is running and the next
        /// click ends it.
        /// </summary>
        private void btt_Play_Click(object sender, EventArgs e)
        {
            // Only flips the text back and re-enables the buttons; the running loop sees the new
            // text on its next check and ends.
            if (btt_Play.Text.Equals("Stop"))
            {
                btt_Play.Text = "Play";
                btt_forward.Enabled = true;
                btt_backward.Enabled = true;
                btt_apply.Enabled = true;
            }
            else if (btt_Play.Text.Equals("Play") && rad_nope.Checked == true && movie_loaded)
            {
                btt_Play.Text = "Stop";
                btt_forward.Enabled = false;
                btt_backward.Enabled = false;
                btt_apply.Enabled = false;
                // Plain playback reads frames in sequence from the current position rather than
                // seeking for each frame.
                capture_movie.SetCaptureProperty(CapProp.PosFrames, frame_nr);
                while (btt_Play.Text.Equals("Stop"))
                {
                    // Playback advances by exactly 1, so equality is enough. On reaching the
                    // count, it rewinds the capture to 0, gives the buttons back as Stop does and
                    // leaves the loop.
                    if (frame_nr == total_frames)
                    {
                        capture_movie.SetCaptureProperty(CapProp.PosFrames, 0);
                        btt_Play.Text = "Play";
                        btt_forward.Enabled = true;
                        btt_backward.Enabled = true;
                        btt_apply.Enabled = true;
                        break;
                    }
                    // images
                    frame = capture_movie.QueryFrame();
                    CvInvoke.Imshow("Movie", frame);
                    grabbed_image = frame.ToImage<Bgr, Byte>();

                    // The box shows the index of the frame just displayed, then frame_nr moves on
                    // to the next one.
                    txt_frame_nr.Text = frame_nr.ToString();
                    frame_nr++;
                    scr_movie.Value = (int)frame_nr;
                    // Waits one frame period, e.g. 1000 / 25 fps = 40 ms, which keeps playback
                    // near real time.
                    CvInvoke.WaitKey((int)(1000 / fps));
                }

            }
            else if (btt_Play.Text.Equals("Play") && rad_framesubtract.Checked == true && movie_loaded)
            {
                btt_Play.Text = "Stop";
                btt_forward.Enabled = false;
                btt_backward.Enabled = false;
                btt_apply.Enabled = false;
                // Each Play run in an analysis mode starts a fresh data set; Apply Stepwise does
                // not clear and keeps appending.
                lst_frame_subtraction.Clear();

                while (btt_Play.Text.Equals("Stop"))
                {
                    // The threshold box is parsed again every step, so a change takes effect
                    // during playback.
                    if (!Abs_Diff_and_Areas_of_Activity(Convert.ToInt32(txt_threshold.Text))) break;
                    // Lets the form take a click on Stop, as WaitKey does in plain playback.
                    CvInvoke.WaitKey(1);
                }
            }
            else if (btt_Play.Text.Equals("Play") && rad_face_detect.Checked == true && movie_loaded)
            {
                btt_Play.Text = "Stop";
                btt_forward.Enabled = false;
                btt_backward.Enabled = false;
                btt_apply.Enabled = false;
                lst_face_detect.Clear();

                while (btt_Play.Text.Equals("Stop"))
                {
                    if (!Face_Detect()) break;
                    // Lets the form take a click on Stop, as WaitKey does in plain playback.
                    CvInvoke.WaitKey(1);
                }
            }
            else if (btt_Play.Text.Equals("Play") && rad_flow_field.Checked == true && movie_loaded)
            {
                btt_Play.Text = "Stop";
                btt_forward.Enabled = false;
                btt_backward.Enabled = false;
                btt_apply.Enabled = false;
                lst_measures_flow.Clear();

                while (btt_Play.Text.Equals("Stop"))
                {
                    if (!Dense_Optical_Flow(OVERALL_STEP_FLOW)) { break; }
                    // Lets the form take a click on Stop, as WaitKey does in plain playback.
                    CvInvoke.WaitKey(1);
                }
            }
        }

        /// <summary>
        /// Does nothing when the step would reach or pass the frame count: with 100 frames at frame
        /// 97, a step of 2 moves to 99 but a step of 3 is ignored.
        /// </summary>
        private void btt_forward_Click(object sender, EventArgs e)
        {
            if (movie_loaded)
            {
                // Allows stepping up to the last frame, total_frames - 1.
                if (frame_nr + Convert.ToInt32(txt_steps.Text) < total_frames)
                {
                    frame_nr = frame_nr + Convert.ToInt32(txt_steps.Text);

                    if (grabbed_image != null)
                    {
                        grabbed_image.Dispose();
                        grabbed_image = new Image<Bgr, Byte>(orig_width, orig_height);
                    }

                    // Seeking before the read makes the window show exactly frame frame_nr.
                    capture_movie.SetCaptureProperty(CapProp.PosFrames, frame_nr);
                    frame = capture_movie.QueryFrame();
                    CvInvoke.Imshow("Movie", frame);
                    grabbed_image = frame.ToImage<Bgr, Byte>();

                    scr_movie.Value = (int)frame_nr;
                    txt_frame_nr.Text = frame_nr.ToString();
                }

            }
        }
        /// <summary>
        /// Steps back only if the result stays at or above 0: at frame 3 with Steps 5 the click is
        /// ignored, while Steps 3 reaches frame 0.
        /// </summary>
        private void btt_backward_Click(object sender, EventArgs e)
        {
            if (movie_loaded)
            {
                if (frame_nr >= Convert.ToInt32(txt_steps.Text))
                {
                    frame_nr = frame_nr - Convert.ToInt32(txt_steps.Text);

                    capture_movie.SetCaptureProperty(CapProp.PosFrames, frame_nr);
                    frame = capture_movie.QueryFrame();
                    CvInvoke.Imshow("Movie", frame);
                    grabbed_image = frame.ToImage<Bgr, Byte>();

                    scr_movie.Value = (int)frame_nr;
                    txt_frame_nr.Text = frame_nr.ToString();
                }

            }
        }
        /// <summary>
        /// The scrollbar drives the position directly: seek, read, show, then frame_nr follows the
        /// bar.
        /// </summary>
        private void scr_movie_Scroll(object sender, ScrollEventArgs e)
        {
            capture_movie.SetCaptureProperty(CapProp.PosFrames, scr_movie.Value);
            frame = capture_movie.QueryFrame();
            CvInvoke.Imshow("Movie", frame);
            grabbed_image = frame.ToImage<Bgr, Byte>();
            frame_nr = scr_movie.Value;

            txt_frame_nr.Text = frame_nr.ToString();
        }

        /// <summary>
        /// The same About instance, created in the constructor, is shown each time without blocking
        /// the form.
        /// </summary>
        private void mnu_info_Click_1(object sender, EventArgs e)
        {
            info_box.Show();
        }

        private void mnu_save_encoded_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Ends a run when the next step would reach the frame count: with 100 frames and Steps 5,
        /// frame 95 stops (100 &gt;= 100), while frame 94 still processes frame 99.
        /// </summary>
        private bool end_of_movie()
        {
            if (frame_nr + Convert.ToInt32(txt_steps.Text) >= total_frames)
            {
                // The box has only an OK button, so after it closes the controls are restored and
                // the text set to "Play", which ends any running Play loop.
                DialogResult dlg_result = MessageBox.Show("End of Movie");
                if (dlg_result == DialogResult.OK)
                {
                    btt_apply.Enabled = true;
                    btt_forward.Enabled = true;
                    btt_backward.Enabled = true;
                    btt_Play.Text = "Play";
                }
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Returns false only when the movie's end is reached, which is the Play loop's signal to
        /// stop; with no movie loaded it does nothing and returns true.
        /// </summary>
        public bool Abs_Diff_and_Areas_of_Activity(int threshold)
        {
            if (movie_loaded)
            {
                if (end_of_movie()) return false;

                // Cleared before each difference so no value from the previous step remains.
                img_abs_diff.SetZero();
                // Keeps the last step's frame as the comparison partner before frame is replaced.
                prev_frame = frame;

                // Advances by Steps, so a Steps value of 5 compares frames five apart.
                frame_nr = frame_nr + Convert.ToInt32(txt_steps.Text);
                capture_movie.SetCaptureProperty(CapProp.PosFrames, frame_nr);
                frame = capture_movie.QueryFrame();

                System.Drawing.Size target_size = new Size(frame.Width / Convert.ToInt32(txt_resize_factor.Text),
                                                            frame.Height / Convert.ToInt32(txt_resize_factor.Text));


                CvInvoke.Resize(frame, frame, target_size);
                // prev_frame is already at target size except on the first step after a load;
                // resizing it again keeps both inputs the same size, as AbsDiff requires.
                CvInvoke.Resize(prev_frame, prev_frame, target_size);
                CvInvoke.Imshow("Movie resized", frame);


                // Converted to one-channel gray so the difference is a single intensity per pixel.
                Image<Gray, Byte> prev = prev_frame.ToImage<Gray, Byte>();
                Image<Gray, Byte> curr = frame.ToImage<Gray, Byte>();

                CvInvoke.AbsDiff(prev, curr, img_abs_diff);

                // Data is indexed [row, column], so img_abs_diff.Data[k, j] is pixel (x = j, y =
                // k), stored in arr_above_threshold[j, k].
                for (int j = 0; j < arr_above_threshold.GetLength(0); j++)
                {
                    for (int k = 0; k < arr_above_threshold.GetLength(1); k++)
                    {
                        // Strictly greater: with threshold 100, a difference of exactly 100 is not
                        // counted.
                        if (img_abs_diff.Data[k, j, 0] > threshold)
                        {
                            arr_above_threshold[j, k]++;
                        }
                    }
                }

                // Receives the counts accumulated over all steps since load, not only this
                // frame's.
                Find_Local_Extremes(arr_above_threshold);
                CvInvoke.Imshow("Frame Subtraction", img_abs_diff);

                curr.Dispose();
                prev.Dispose();

                scr_movie.Value = (int)frame_nr;
                txt_frame_nr.Text = frame_nr.ToString();

            }
            return true;
        }

        /// <summary>
        /// Marks strict local peaks of the count map in red and every cell with a count above 0 in
        /// blue, then records how many such cells lie in each half of the image.
        /// </summary>
        public void Find_Local_Extremes(int[,] arr_above_threshold)
        {
            int active_left = 0;
            int active_right = 0;

            // Border cells are skipped so all four neighbours exist.
            for (int i = 1; i < arr_above_threshold.GetLength(0) - 1; i++)
            {
                for (int j = 1; j < arr_above_threshold.GetLength(1) - 1; j++)
                {
                    // A cell is a peak only if it is strictly higher than its left, right, upper
                    // and lower neighbours; a plateau of equal values yields no peak.
                    if (arr_above_threshold[i - 1, j] < arr_above_threshold[i, j] &&
                        (arr_above_threshold[i + 1, j] < arr_above_threshold[i, j]) &&
                        (arr_above_threshold[i, j - 1] < arr_above_threshold[i, j]) &&
                        (arr_above_threshold[i, j + 1] < arr_above_threshold[i, j]))
                    {
                        CvInvoke.Circle(img_local_max_min, new System.Drawing.Point(i, j), 2, new MCvScalar(0, 0, 255), 1);
                    }

                    if (arr_above_threshold[i, j] > 0)
                    {
                        CvInvoke.Circle(img_local_max_min, new System.Drawing.Point(i, j), 1, new MCvScalar(255, 0, 0), 1);
                        // The middle column counts for neither side: with width 320, columns below
                        // 160 are left, above 160 right, and 160 itself is skipped.
                        if (i < arr_above_threshold.GetLength(0) / 2) { active_left++; }
                        if (i > arr_above_threshold.GetLength(0) / 2) { active_right++; }
                    }
                }
            }
            CvInvoke.Imshow("Local Max and Min", img_local_max_min);

            str_frame_subtract_info = new string[5];
            str_frame_subtract_info[0] = active_left.ToString();
            str_frame_subtract_info[1] = active_right.ToString();
            // frame has been scaled by now, so these are the scaled dimensions, e.g. 320x240.
            str_frame_subtract_info[2] = frame.Width.ToString();
            str_frame_subtract_info[3] = frame.Height.ToString();
            str_frame_subtract_info[4] = frame_nr.ToString();
            lst_frame_subtraction.Add(str_frame_subtract_info);
        }

        /// <summary>
        /// Detects faces on the scaled frame, draws every hit in blue and the largest in green, and
        /// records the largest box; returns false only at the movie's end.
        /// </summary>
        public bool Face_Detect()
        {
            if (movie_loaded)
            {
                if (end_of_movie()) return false;

                double max_val = 0;
                System.Drawing.Rectangle max_srch = new System.Drawing.Rectangle();

                frame_nr = frame_nr + Convert.ToInt32(txt_steps.Text);
                // The cascade file is loaded by relative name on every call, so it must sit in the
                // working directory.
                CascadeClassifier face_cascade = new CascadeClassifier("haarcascade_frontalface_default.xml");
                capture_movie.SetCaptureProperty(CapProp.PosFrames, frame_nr);
                frame = capture_movie.QueryFrame();

                grabbed_image = frame.ToImage<Bgr, Byte>();
                System.Drawing.Size target_size = new Size(grabbed_image.Width / Convert.ToInt32(txt_resize_factor.Text),
                                                           grabbed_image.Height / Convert.ToInt32(txt_resize_factor.Text));

                // Detection runs on the scaled copy, so the recorded coordinates are in scaled
                // pixels.
                CvInvoke.Resize(grabbed_image, grabbed_image, target_size);


                Image<Gray, Byte> grayframe = grabbed_image.Convert<Gray, Byte>();
                // Scale factor 1.1 between detection scales and at least 3 neighbouring hits
                // before a face is kept.
                System.Drawing.Rectangle[] faces = face_cascade.DetectMultiScale(grayframe, 1.1, 3);

                foreach (System.Drawing.Rectangle srch in faces)
                {
                    // Strictly larger area wins, so on equal areas the first face found is kept.
                    if (srch.Width * srch.Height > max_val)
                    {
                        max_val = (srch.Width * srch.Height);
                        max_srch = srch;
                    }

                    grabbed_image.Draw(srch, new Bgr(255, 0, 0), 3);
                }
                // When no face is found max_srch stays the empty rectangle, and the row records
                // "0,0,1" for both corners.
                grabbed_image.Draw(max_srch, new Bgr(0, 225, 0), 3);
                CvInvoke.Imshow("Original Video", grabbed_image);

                grayframe.Dispose();
                face_cascade.Dispose();

                scr_movie.Value = (int)frame_nr;
                txt_frame_nr.Text = frame_nr.ToString();

                str_face_detect_info = new string[5];
                str_face_detect_info[0] = max_srch.Left.ToString() + "," + max_srch.Top.ToString() + ",1";
                str_face_detect_info[1] = max_srch.Right.ToString() + "," + max_srch.Bottom.ToString() + ",1";
                // grabbed_image is already resized here; for example, 640 with factor 2 gives 320.
                str_face_detect_info[2] = grabbed_image.Width.ToString();
                str_face_detect_info[3] = grabbed_image.Height.ToString();
                str_face_detect_info[4] = frame_nr.ToString();
                lst_face_detect.Add(str_face_detect_info);
            }
            return true;
        }
        /// <summary>
        /// Computes Farneback dense flow between the previous and the new scaled frame and hands it
        /// to Draw_Farneback_flow_map, which records the row; returns false only at the movie's
        /// end.
        /// </summary>
        public bool Dense_Optical_Flow(int overall_step = OVERALL_STEP_FLOW)
        {
            if (movie_loaded)
            {
                if (end_of_movie()) return false;

                // The outgoing frame becomes the flow's first image before the new one is read.
                prev_frame = frame;

                frame_nr = frame_nr + Convert.ToInt32(txt_steps.Text);
                capture_movie.SetCaptureProperty(CapProp.PosFrames, frame_nr);
                frame = capture_movie.QueryFrame();
                img_average_vectors = new Image<Bgr, Byte>(frame.Width, frame.Height);


                System.Drawing.Size target_size = new Size(frame.Width / Convert.ToInt32(txt_resize_factor.Text),
                                                            frame.Height / Convert.ToInt32(txt_resize_factor.Text));


                CvInvoke.Resize(frame, frame, target_size);
                CvInvoke.Resize(prev_frame, prev_frame, target_size);


                Image<Gray, Byte> prev = prev_frame.ToImage<Gray, Byte>();
                Image<Gray, Byte> curr = frame.ToImage<Gray, Byte>();
                Image<Gray, float> flow_x = new Image<Gray, float>(frame.Width, frame.Height);
                Image<Gray, float> flow_y = new Image<Gray, float>(frame.Width, frame.Height);


                // Pyramid scale 0.5 with 3 levels, window 15, 3 iterations, neighbourhood 6 with
                // sigma 1.3; flow_x and flow_y receive the per-pixel shift in x and y.
                CvInvoke.CalcOpticalFlowFarneback(prev, curr, flow_x, flow_y,
                                        0.5, 3, OVERALL_STEP_FLOW, 3, 6, 1.3, OpticalflowFarnebackFlag.Default);

                // Arrows are drawn on a colour copy of the scaled frame, so frame itself is left
                // unmarked for the next step.
                Draw_Farneback_flow_map(frame.ToImage<Bgr, Byte>(), flow_x, flow_y, overall_step, 0);

                prev.Dispose();
                curr.Dispose();
                flow_x.Dispose();
                flow_y.Dispose();

                scr_movie.Value = (int)frame_nr;
                txt_frame_nr.Text = frame_nr.ToString();
            }
            return true;
        }

        /// <summary>
        /// Samples the flow every step pixels, splits samples at the vertical centre line into a
        /// left and a right half, sums their vectors and counts moving samples, then records one
        /// row and draws the sum and mean arrows for each half.
        /// </summary>
        private void Draw_Farneback_flow_map(Image<Bgr, byte> img_curr, Image<Gray, float> flow_x, Image<Gray, float> flow_y, int step, int shift_that_counts = 0)
        {
            System.Drawing.Point point = new System.Drawing.Point();
            System.Drawing.Point flowpoint = new System.Drawing.Point();

            // In BGR order this is blue 100, green 255, red 0: a bright green.
            MCvScalar color = new MCvScalar();
            color.V0 = 100;
            color.V1 = 255;
            color.V2 = 0;
            color.V3 = 0;

            System.Drawing.Point[] central_line = new System.Drawing.Point[2];
            // The split is half the scaled width, e.g. 160 for 320 pixels; with step 15 the
            // columns 0..150 fall left and 165..315 right.
            central_line[0].X = img_curr.Width / 2;
            central_line[0].Y = 0;
            central_line[1].X = img_curr.Width / 2;
            central_line[1].Y = orig_height;

            string avg_vector_direction_right = "";
            string avg_vector_direction_left = "";

            System.Drawing.Point vec_sum_right = new System.Drawing.Point();
            System.Drawing.Point avg_vector_left_disp = new System.Drawing.Point();
            System.Drawing.Point avg_vector_right_end = new System.Drawing.Point();
            System.Drawing.Point vec_sum_left = new System.Drawing.Point();
            System.Drawing.Point avg_vector_left_end = new System.Drawing.Point();
            System.Drawing.Point avg_vector_right_disp = new System.Drawing.Point();

            // Anchor positions in the full-size img_average_vectors. For 640x480 with factor 2:
            // 22*2/2 = 22 and 17*2/2 = 17, so the left display point is (180,255) and the right
            // one is (480,255).
            int centre_x = arr_active_units_flow.GetLength(0) * Convert.ToInt32(txt_resize_factor.Text) / 2;
            int centre_y = arr_active_units_flow.GetLength(1) * Convert.ToInt32(txt_resize_factor.Text) / 2;
            avg_vector_right_disp.X = (centre_x + 10) * step;
            avg_vector_right_disp.Y = centre_y * step;
            avg_vector_left_disp.X = (centre_x - 10) * step;
            avg_vector_left_disp.Y = centre_y * step;


            double active_units_left_x = 0;
            double active_units_left_y = 0;
            double active_units_right_x = 0;
            double active_units_right_y = 0;

            // Only every step-th row and column is read: a 320x240 flow with step 15 gives 16 rows
            // by 22 columns.
            for (int i = 0; i < flow_x.Rows; i = i + step)
            {
                for (int j = 0; j < flow_x.Cols; j = j + step)
                {
                    // The cast truncates toward zero, so 0.7 becomes 0 and -1.6 becomes -1; shifts
                    // under one pixel are lost from sums and counts.
                    flowpoint.X = (int)flow_x.Data[i, j, 0];
                    flowpoint.Y = (int)flow_y.Data[i, j, 0];
                    point.X = j;
                    point.Y = i;

                    if (j < central_line[0].X)
                    {
                        // With shift_that_counts 0, a sample counts as moving in x when its
                        // truncated x shift is nonzero; x and y are counted apart.
                        if (Math.Abs(flowpoint.X) > shift_that_counts)
                        {
                            active_units_left_x++;
                        }
                        if (Math.Abs(flowpoint.Y) > shift_that_counts)
                        {
                            active_units_left_y++;
                        }
                        vec_sum_left.Y += flowpoint.Y;
                        vec_sum_left.X += flowpoint.X;
                    }
                    else
                    {
                        if (Math.Abs(flowpoint.X) > shift_that_counts)
                        {
                            active_units_right_x++;
                        }
                        if (Math.Abs(flowpoint.Y) > shift_that_counts)
                        {
                            active_units_right_y++;
                        }
                        vec_sum_right.Y += flowpoint.Y;
                        vec_sum_right.X += flowpoint.X;
                    }
                    flowpoint.X = point.X + flowpoint.X;
                    flowpoint.Y = point.Y + flowpoint.Y;

                    CvInvoke.Line(img_curr, point, flowpoint, color, 2);
                    // The window is refreshed after every single line, so the field is seen being
                    // drawn.
                    CvInvoke.Imshow("Flow field vectors", img_curr);

                }
            }
            // Image y grows downward, so a positive y sum reads as "down"; when both sums are 0 no
            // case matches and the label stays empty.
            if (vec_sum_right.X < 0 && vec_sum_right.Y > 0) avg_vector_direction_right = "down, left";
            if (vec_sum_right.X > 0 && vec_sum_right.Y > 0) avg_vector_direction_right = "down, right";
            if (vec_sum_right.X < 0 && vec_sum_right.Y < 0) avg_vector_direction_right = "up, left";
            if (vec_sum_right.X > 0 && vec_sum_right.Y < 0) avg_vector_direction_right = "up, right";
            if (vec_sum_right.X < 0 && vec_sum_right.Y == 0) avg_vector_direction_right = "left";
            if (vec_sum_right.X > 0 && vec_sum_right.Y == 0) avg_vector_direction_right = "right";
            if (vec_sum_right.X == 0 && vec_sum_right.Y < 0) avg_vector_direction_right = "up";
            if (vec_sum_right.X == 0 && vec_sum_right.Y > 0) avg_vector_direction_right = "down";


            if (vec_sum_left.X < 0 && vec_sum_left.Y > 0) avg_vector_direction_left = "down, left";
            if (vec_sum_left.X > 0 && vec_sum_left.Y > 0) avg_vector_direction_left = "down, right";
            if (vec_sum_left.X < 0 && vec_sum_left.Y < 0) avg_vector_direction_left = "up, left";
            if (vec_sum_left.X > 0 && vec_sum_left.Y < 0) avg_vector_direction_left = "up, right";
            if (vec_sum_left.X < 0 && vec_sum_left.Y == 0) avg_vector_direction_left = "left";
            if (vec_sum_left.X > 0 && vec_sum_left.Y == 0) avg_vector_direction_left = "right";
            if (vec_sum_left.X == 0 && vec_sum_left.Y < 0) avg_vector_direction_left = "up";
            if (vec_sum_left.X == 0 && vec_sum_left.Y > 0) avg_vector_direction_left = "down";


            // Mean per axis from that axis's own count: an x sum of -30 over 10 moving samples
            // gives -3, moving the end from 180 to 177; a count of 0 leaves the end at the anchor.
            if (active_units_left_x == 0) avg_vector_left_end.X = avg_vector_left_disp.X;
            else avg_vector_left_end.X = avg_vector_left_disp.X + (int)(vec_sum_left.X / active_units_left_x);

            if (active_units_left_y == 0) avg_vector_left_end.Y = avg_vector_left_disp.Y;
            else avg_vector_left_end.Y = avg_vector_left_disp.Y + (int)(vec_sum_left.Y / active_units_left_y);

            if (active_units_right_x == 0) avg_vector_right_end.X = avg_vector_right_disp.X;
            else avg_vector_right_end.X = avg_vector_right_disp.X + (int)(vec_sum_right.X / active_units_right_x);

            if (active_units_right_y == 0) avg_vector_right_end.Y = avg_vector_right_disp.Y;
            else avg_vector_right_end.Y = avg_vector_right_disp.Y + (int)(vec_sum_right.Y / active_units_right_y);

            // Columns 2 and 3 hold only the x-direction counts; the y counts are not recorded.
            str_flow_info = new string[7];
            str_flow_info[0] = vec_sum_left.X.ToString() + "," + vec_sum_left.Y.ToString() + ",1";
            str_flow_info[1] = vec_sum_right.X.ToString() + "," + vec_sum_right.Y.ToString() + ",1";
            str_flow_info[2] = active_units_left_x.ToString();
            str_flow_info[3] = active_units_right_x.ToString();
            str_flow_info[4] = img_curr.Width.ToString();
            str_flow_info[5] = img_curr.Height.ToString();
            str_flow_info[6] = frame_nr.ToString();
            lst_measures_flow.Add(str_flow_info);

            // The raw sums become absolute end points from the anchors, so the green arrows show
            // the unscaled sum while the red ones show the mean.
            vec_sum_right.X = avg_vector_right_disp.X + vec_sum_right.X;
            vec_sum_right.Y = avg_vector_right_disp.Y + vec_sum_right.Y;
            vec_sum_left.X = avg_vector_left_disp.X + vec_sum_left.X;
            vec_sum_left.Y = avg_vector_left_disp.Y + vec_sum_left.Y;

            CvInvoke.PutText(img_average_vectors, avg_vector_direction_left, new System.Drawing.Point(20, 50), FontFace.HersheyComplex, 1, new Bgr(0, 255, 0).MCvScalar);
            CvInvoke.PutText(img_average_vectors, avg_vector_direction_right, new System.Drawing.Point(img_average_vectors.Width - 200, 50), FontFace.HersheyComplex, 1, new Bgr(0, 255, 0).MCvScalar);

            // Scales the line from scaled to full-size coordinates, e.g. 160 * 2 = 320 on a
            // 640-wide canvas; the end lies at or below the bottom edge, so the line spans the
            // full height.
            central_line[0].X *= Convert.ToInt32(txt_resize_factor.Text);
            central_line[0].Y *= Convert.ToInt32(txt_resize_factor.Text);
            central_line[1].X *= Convert.ToInt32(txt_resize_factor.Text);
            central_line[1].Y *= Convert.ToInt32(txt_resize_factor.Text);

            CvInvoke.Line(img_average_vectors, central_line[0], central_line[1], new MCvScalar(0, 0, 255), 3);
            CvInvoke.ArrowedLine(img_average_vectors, avg_vector_right_disp, vec_sum_right, color, 3, LineType.EightConnected, 0, 0.1);
            CvInvoke.ArrowedLine(img_average_vectors, avg_vector_right_disp, avg_vector_right_end, new MCvScalar(0, 0, 255), 3, LineType.EightConnected, 0, 0.1);

            CvInvoke.ArrowedLine(img_average_vectors, avg_vector_left_disp, vec_sum_left, color, 3, LineType.EightConnected, 0, 0.1);
            CvInvoke.ArrowedLine(img_average_vectors, avg_vector_left_disp, avg_vector_left_end, new MCvScalar(0, 0, 255), 3, LineType.EightConnected, 0, 0.1);

            CvInvoke.Imshow("Average Vector", img_average_vectors);
        }

        /// <summary>
        /// Advances by Steps, scales the frame and feeds it to the MOG2 model, which writes its
        /// foreground mask into img_background; it does not test movie_loaded or the end of the
        /// movie.
        /// </summary>
        public void Background_Subtraction()
        {
            frame_nr = frame_nr + Convert.ToInt32(txt_steps.Text);
            capture_movie.SetCaptureProperty(CapProp.PosFrames, frame_nr);
            frame = capture_movie.QueryFrame();
            System.Drawing.Size target_size = new Size(frame.Width / Convert.ToInt32(txt_resize_factor.Text),
                                                        frame.Height / Convert.ToInt32(txt_resize_factor.Text));
            // Each call also updates the shared model, so the result depends on every frame
            // applied before.
            CvInvoke.Resize(frame, frame, target_size);

            // Calculate the according background image
            backgr.Apply(frame, img_background);
            CvInvoke.Imshow("Background Subtraction", img_background);
            CvInvoke.Imshow("Original Movie", frame);

        }
        /// <summary>
        /// Joins arr[from] through arr[to] inclusive with sep between them: {4, 5, 6} with 0 and 2
        /// gives "4,5,6"; if from is greater than to only arr[to] is returned.
        /// </summary>
        private string Build_string(int[] arr, int from, int to, string sep = ",")
        {
            string ret_str = "";
            for (int j = from; j < to; j++)
            {
                ret_str = ret_str + arr[j] + sep;
            }
            ret_str = ret_str + arr[to];
            return ret_str;
        }
        /// <summary>
        /// Writes the header followed by one line per row, entries separated by tabs; ".txt" is
        /// added to the name as chosen in the dialog.
        /// </summary>
        private void Write_Lst_measures_flow_to_txtfile(string output_filename)
        {
            string out_str = "";
            out_str = title_str_for_flow_output;

            for (int k = 0; k < lst_measures_flow.Count; k++)
            {
                string[] second_arr = lst_measures_flow.ElementAt<string[]>(k);

                for (int j = 0; j < second_arr.Length - 1; j++)
                {
                    out_str += second_arr[j] + "\t";
                }
                out_str = out_str + second_arr[second_arr.Length - 1] + Environment.NewLine;
            }
            fop.Text_into_file(output_filename + ".txt", out_str, true);
        }

        /// <summary>
        /// Writes two files: the rows under their header, named with the current threshold, and the
        /// accumulated count map.
        /// </summary>
        private void Write_Lst_data_frame_subtraction_to_txtfile(string output_filename)
        {
            int i = 0;
            string out_str = "";

            out_str = title_str_for_frame_subtraction_output;
            for (int k = 0; k < lst_frame_subtraction.Count; k++)
            {
                string[] second_arr = lst_frame_subtraction.ElementAt<string[]>(k);

                for (int j = 0; j < second_arr.Length - 1; j++)
                {
                    out_str += second_arr[j] + "\t";
                }
                out_str = out_str + second_arr[second_arr.Length - 1] + Environment.NewLine;
            }
            // The threshold in the name is read from the box at save time, e.g. "run" with 100
            // gives "run_100.txt".
            fop.Text_into_file(output_filename + "_" + txt_threshold.Text + ".txt", out_str, true);

            out_str = "";
            // Written one image row per line: rows y from 1 and columns x from 1 to the last, so
            // row 0 and column 0 are left out; with width 320, x runs 1..318 with tabs and 319
            // ends the line.
            for (int y = 1; y < arr_above_threshold.GetLength(1); y++)
            {
                for (i = 1; i < arr_above_threshold.GetLength(0) - 1; i++)
                {
                    out_str = out_str + arr_above_threshold[i, y] + "\t";
                }
                out_str = out_str + arr_above_threshold[i, y] + Environment.NewLine;
            }
            fop.Text_into_file(output_filename + "_threshold_arr.txt", out_str, true);

        }

        /// <summary>
        /// Same layout as the flow export: header, then one tab-separated line per recorded face
        /// row.
        /// </summary>
        private void Write_Lst_measures_face_detect_to_txtfile(string output_filename)
        {
            string out_str = "";
            out_str = title_str_for_face_detect_output;

            for (int k = 0; k < lst_face_detect.Count; k++)
            {
                string[] second_arr = lst_face_detect.ElementAt<string[]>(k);

                for (int j = 0; j < second_arr.Length - 1; j++)
                {
                    out_str += second_arr[j] + "\t";
                }
                out_str = out_str + second_arr[second_arr.Length - 1] + Environment.NewLine;
            }
            fop.Text_into_file(output_filename + ".txt", out_str, true);
        }
        /// <summary>
        /// Rewinds the capture and copies frames into an MPEG-4 v2 AVI at the movie's own size; the
        /// capture is left positioned after the last frame copied.
        /// </summary>
        private void writeAVideoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string filePath;
            System.Drawing.Size size = new System.Drawing.Size(orig_width, orig_height);
            VideoWriter writer;
            int i = 0;


            // Save_Dialog is shared with the data exports, so this AVI filter stays set for them
            // afterwards.
            Save_Dialog.Filter = "AVI|*.avi";
            if (Save_Dialog.ShowDialog() == DialogResult.OK)
            {
                filePath = Save_Dialog.FileName;
                // The writer's frame size is the movie's own, read at load, and each frame of the
                // movie is read in turn. The frame count is read from txt_frames.
                writer = new VideoWriter(filePath, VideoWriter.Fourcc('M', 'P', '4', '2'), (int)fps, size, true);

                try
                {
                    // Rewinds to frame 0; frame_nr is not changed, so the next step or plain play
                    // seeks back to it.
                    capture_movie.SetCaptureProperty(CapProp.PosFrames, 0);

                    // The count is parsed from txt_frames on each pass; the fps given to the
                    // writer was truncated, e.g. 29.97 becomes 29.
                    while (i < Convert.ToInt32(txt_frames.Text))
                    {
                        writer.Write(capture_movie.QueryFrame());
                        i++;
                    }
                    writer.Dispose();
                    MessageBox.Show("Video Generated Successfully", "Success");
                }
                catch (Exception excpt)
                {
                    MessageBox.Show(excpt.Message, "Something went wrong.");
                }
            }

        }
        /// <summary>
        /// Runs one step of the selected mode and appends to its list without clearing it; with "No
        /// operation" selected nothing happens.
        /// </summary>
        private void btt_apply_Click(object sender, EventArgs e)
        {

            if (movie_loaded)
            {
                if (rad_face_detect.Checked)
                {
                    Face_Detect();
                }
                else if (rad_flow_field.Checked)
                {
                    Dense_Optical_Flow(OVERALL_STEP_FLOW);
                }
                else if (rad_framesubtract.Checked)
                {
                    Abs_Diff_and_Areas_of_Activity(Convert.ToInt32(txt_threshold.Text));
                }
            }
        }

        /// <summary>
        /// Fires on every edit of the box, one message per keystroke.
        /// </summary>
        private void txt_resize_factor_TextChanged(object sender, EventArgs e)
        {
            MessageBox.Show("Note, that changes made in this box only apply if new movie is loaded.");
        }

        private void mnu_SaveDataFrameSubtraction_Click(object sender, EventArgs e)
        {
            DialogResult res_save = Save_Dialog.ShowDialog();
            if (res_save == DialogResult.OK)
            {
                string output_filename = Save_Dialog.FileName;
                Write_Lst_data_frame_subtraction_to_txtfile(output_filename);
                // The list is cleared once saved; a cancelled save keeps it.
                lst_frame_subtraction.Clear();
            }
        }

        /// <summary>
        /// Saving twice without new steps writes the header alone, since the list is empty after
        /// the first save.
        /// </summary>
        private void mnu_SaveDataFaceDetection_Click(object sender, EventArgs e)
        {
            DialogResult res_save = Save_Dialog.ShowDialog();
            if (res_save == DialogResult.OK)
            {
                string output_filename = Save_Dialog.FileName;
                Write_Lst_measures_face_detect_to_txtfile(output_filename);
                lst_face_detect.Clear();
            }
        }

        /// <summary>
        /// Same pattern as the other saves: write under the flow header, then empty the list.
        /// </summary>
        private void mnu_saveDataOpticalFlow_Click(object sender, EventArgs e)
        {
            DialogResult res_save = Save_Dialog.ShowDialog();
            if (res_save == DialogResult.OK)
            {
                string output_filename = Save_Dialog.FileName;
                Write_Lst_measures_flow_to_txtfile(output_filename);
                lst_measures_flow.Clear();
            }
        }
    }
}
