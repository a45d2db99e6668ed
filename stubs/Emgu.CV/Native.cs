// Stand-in for Emgu CV: the calls into the OpenCV shim (cvshim.cpp, built as libcvshim.so beside the
// program), and the helper that lends the program's arrays to it.
using System;
using System.Runtime.InteropServices;

namespace Emgu.CV
{
    internal static class Native
    {
        private const string LIB = "cvshim";

        [DllImport(LIB)] private static extern IntPtr cvs_last_error();
        [DllImport(LIB)] internal static extern IntPtr cvs_mat_new();
        [DllImport(LIB)] internal static extern void cvs_mat_free(IntPtr mat);
        [DllImport(LIB)] internal static extern void cvs_mat_info(IntPtr mat, out int rows, out int cols, out int type);
        [DllImport(LIB)] internal static extern IntPtr cvs_mat_from(int rows, int cols, int type, IntPtr data);
        [DllImport(LIB)] internal static extern void cvs_mat_copy_to(IntPtr mat, IntPtr data);
        [DllImport(LIB, EntryPoint = "cvs_mat_copy_to")] internal static extern void cvs_mat_copy_to(IntPtr mat, [Out] int[] data);
        [DllImport(LIB)] internal static extern int cvs_convert(IntPtr src, IntPtr dst, int channels, int depth);
        [DllImport(LIB)] internal static extern IntPtr cvs_capture_open(string file);
        [DllImport(LIB)] internal static extern void cvs_capture_free(IntPtr capture);
        [DllImport(LIB)] internal static extern double cvs_capture_get(IntPtr capture, int prop);
        [DllImport(LIB)] internal static extern int cvs_capture_set(IntPtr capture, int prop, double value);
        [DllImport(LIB)] internal static extern int cvs_capture_read(IntPtr capture, IntPtr frame);
        [DllImport(LIB)] internal static extern int cvs_imshow(string name, IntPtr img);
        [DllImport(LIB)] internal static extern int cvs_wait_key(int delay);
        [DllImport(LIB)] internal static extern int cvs_resize(IntPtr src, IntPtr dst, int width, int height);
        [DllImport(LIB)] internal static extern int cvs_absdiff(IntPtr a, IntPtr b, IntPtr dst);
        [DllImport(LIB)] internal static extern int cvs_circle(IntPtr img, int x, int y, int radius, double[] color, int thickness);
        [DllImport(LIB)] internal static extern int cvs_line(IntPtr img, int x1, int y1, int x2, int y2, double[] color, int thickness);
        [DllImport(LIB)] internal static extern int cvs_arrowed_line(IntPtr img, int x1, int y1, int x2, int y2, double[] color, int thickness,
                                                                     int line_type, int shift, double tip_length);
        [DllImport(LIB)] internal static extern int cvs_rectangle(IntPtr img, int x, int y, int width, int height, double[] color, int thickness);
        [DllImport(LIB)] internal static extern int cvs_put_text(IntPtr img, string text, int x, int y, int font, double scale, double[] color);
        [DllImport(LIB)] internal static extern int cvs_farneback(IntPtr prev, IntPtr next, IntPtr flow_x, IntPtr flow_y, double pyr_scale, int levels,
                                                                  int win_size, int iterations, int poly_n, double poly_sigma, int flags);
        [DllImport(LIB)] internal static extern IntPtr cvs_cascade_new(string file);
        [DllImport(LIB)] internal static extern void cvs_cascade_free(IntPtr cascade);
        [DllImport(LIB)] internal static extern int cvs_cascade_detect(IntPtr cascade, IntPtr img, double scale_factor, int min_neighbors, IntPtr rects);
        [DllImport(LIB)] internal static extern IntPtr cvs_writer_new(string file, int fourcc, double fps, int width, int height, int is_color);
        [DllImport(LIB)] internal static extern int cvs_writer_write(IntPtr writer, IntPtr frame);
        [DllImport(LIB)] internal static extern void cvs_writer_free(IntPtr writer);
        [DllImport(LIB)] internal static extern IntPtr cvs_mog2_new(int history, double var_threshold, int detect_shadows);
        [DllImport(LIB)] internal static extern int cvs_mog2_apply(IntPtr mog2, IntPtr img, IntPtr mask);

        /// <summary>
        /// Turns an error reported by the shim into an exception carrying OpenCV's message.
        /// </summary>
        internal static void Check(int result)
        {
            // Errors surface as InvalidOperationException here, where Emgu CV raises its own
            // CvException carrying OpenCV's message.
            if (result < 0) throw new InvalidOperationException(Marshal.PtrToStringAnsi(cvs_last_error()));
        }

        /// <summary>
        /// Lends each array to the shim as a native Mat for one call; the arrays from first_output on
        /// take back what the call wrote into them.
        /// </summary>
        internal static void With(CvArray[] arrays, int first_output, Func<IntPtr[], int> call)
        {
            IntPtr[] mats = new IntPtr[arrays.Length];
            for (int i = 0; i < arrays.Length; i++) mats[i] = arrays[i].Lend();
            try
            {
                Check(call(mats));
            }
            finally
            {
                // An Image sees what OpenCV wrote only through this copy back, which runs even
                // when the call throws; Emgu CV's Image instead shares its pinned buffer with
                // OpenCV, so changes show at once.
                for (int i = 0; i < arrays.Length; i++) arrays[i].Return(mats[i], i >= first_output);
            }
        }
    }
}
