// Stand-in for Emgu CV: the OpenCV objects the program keeps (capture, cascade, writer, MOG2),
// each holding its native counterpart in the shim.
using System;
using System.Drawing;
using Emgu.CV.CvEnum;

namespace Emgu.CV
{
    public class Capture
    {
        private IntPtr ptr;

        /// <summary>
        /// Throws NullReferenceException when the file can't be opened as a movie: the program
        /// catches exactly that.
        /// </summary>
        public Capture(string file_name)
        {
            ptr = Native.cvs_capture_open(file_name);
            if (ptr == IntPtr.Zero) throw new NullReferenceException("Unable to create capture from " + file_name);
        }
        ~Capture() { Native.cvs_capture_free(ptr); }

        public double GetCaptureProperty(CapProp index)
        {
            return Native.cvs_capture_get(ptr, (int)index);
        }

        public bool SetCaptureProperty(CapProp property, double value)
        {
            return Native.cvs_capture_set(ptr, (int)property, value) != 0;
        }

        /// <summary>
        /// The next frame as a new Mat, or null when there is none.
        /// </summary>
        public Mat QueryFrame()
        {
            Mat frame = new Mat();
            Native.Check(Native.cvs_capture_read(ptr, frame.ptr));
            if (frame.Width > 0) return frame;
            frame.Dispose();
            return null;
        }
    }

    public class CascadeClassifier : IDisposable
    {
        private IntPtr ptr;

        public CascadeClassifier(string file_name)
        {
            ptr = Native.cvs_cascade_new(file_name);
            if (ptr == IntPtr.Zero) Native.Check(-1);
        }

        public Rectangle[] DetectMultiScale(CvArray image, double scale_factor, int min_neighbors)
        {
            using (Mat found = new Mat())
            {
                Native.With(new[] { image, found }, 1, m => Native.cvs_cascade_detect(ptr, m[0], scale_factor, min_neighbors, m[1]));
                int[] xywh = new int[found.Height * 4];
                Native.cvs_mat_copy_to(found.ptr, xywh);
                Rectangle[] rects = new Rectangle[found.Height];
                for (int i = 0; i < rects.Length; i++) rects[i] = new Rectangle(xywh[4 * i], xywh[4 * i + 1], xywh[4 * i + 2], xywh[4 * i + 3]);
                return rects;
            }
        }

        public void Dispose()
        {
            Native.cvs_cascade_free(ptr);
            ptr = IntPtr.Zero;
        }
    }

    public class VideoWriter : IDisposable
    {
        private IntPtr ptr;

        public VideoWriter(string file_name, int fourcc, double fps, Size size, bool is_color)
        {
            ptr = Native.cvs_writer_new(file_name, fourcc, fps, size.Width, size.Height, is_color ? 1 : 0);
        }

        public static int Fourcc(char c1, char c2, char c3, char c4)
        {
            return c1 | (c2 << 8) | (c3 << 16) | (c4 << 24);
        }

        public void Write(Mat frame)
        {
            Native.Check(Native.cvs_writer_write(ptr, frame.ptr));
        }

        /// <summary>
        /// Closes the file.
        /// </summary>
        public void Dispose()
        {
            Native.cvs_writer_free(ptr);
            ptr = IntPtr.Zero;
        }
    }
}

namespace Emgu.CV.VideoSurveillance
{
    public class BackgroundSubtractorMOG2
    {
        private IntPtr ptr;

        public BackgroundSubtractorMOG2(int history, double var_threshold, bool shadow_detection)
        {
            ptr = Native.cvs_mog2_new(history, var_threshold, shadow_detection ? 1 : 0);
        }

        /// <summary>
        /// Updates the background model with image and writes its foreground mask.
        /// </summary>
        public void Apply(CvArray image, CvArray fg_mask)
        {
            Native.With(new[] { image, fg_mask }, 1, m => Native.cvs_mog2_apply(ptr, m[0], m[1]));
        }
    }
}
