// Stand-in for Emgu CV: the OpenCV functions the program calls, each handed to the shim.
using System.Drawing;
using System.Windows.Forms;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;

namespace Emgu.CV
{
    public static class CvInvoke
    {
        /// <summary>
        /// Shows the image at once: Debian's Qt highgui paints only inside waitKey, so the shim
        /// follows imshow with waitKey(1).
        /// </summary>
        public static void Imshow(string name, CvArray image)
        {
            Native.With(new[] { image }, 1, m => Native.cvs_imshow(name, m[0]));
        }

        /// <summary>
        /// Waits as OpenCV's waitKey does, then lets the form's pending events run, so a click on
        /// Stop is taken during playback.
        /// </summary>
        public static int WaitKey(int delay)
        {
            int key = Native.cvs_wait_key(delay);
            Application.DoEvents();
            return key;
        }

        public static void Resize(CvArray src, CvArray dst, Size dsize)
        {
            Native.With(new[] { src, dst }, 1, m => Native.cvs_resize(m[0], m[1], dsize.Width, dsize.Height));
        }

        public static void AbsDiff(CvArray src1, CvArray src2, CvArray dst)
        {
            Native.With(new[] { src1, src2, dst }, 2, m => Native.cvs_absdiff(m[0], m[1], m[2]));
        }

        public static void Circle(CvArray img, Point center, int radius, MCvScalar color, int thickness)
        {
            Native.With(new[] { img }, 0, m => Native.cvs_circle(m[0], center.X, center.Y, radius, color.ToArray(), thickness));
        }

        public static void Line(CvArray img, Point pt1, Point pt2, MCvScalar color, int thickness)
        {
            Native.With(new[] { img }, 0, m => Native.cvs_line(m[0], pt1.X, pt1.Y, pt2.X, pt2.Y, color.ToArray(), thickness));
        }

        public static void ArrowedLine(CvArray img, Point pt1, Point pt2, MCvScalar color, int thickness, LineType line_type, int shift, double tip_length)
        {
            Native.With(new[] { img }, 0, m => Native.cvs_arrowed_line(m[0], pt1.X, pt1.Y, pt2.X, pt2.Y, color.ToArray(), thickness,
                                                                       (int)line_type, shift, tip_length));
        }

        public static void PutText(CvArray img, string text, Point org, FontFace font_face, double font_scale, MCvScalar color)
        {
            Native.With(new[] { img }, 0, m => Native.cvs_put_text(m[0], text, org.X, org.Y, (int)font_face, font_scale, color.ToArray()));
        }

        /// <summary>
        /// Dense flow from prev0 to next0, its x and y components written into flow_x and flow_y.
        /// </summary>
        public static void CalcOpticalFlowFarneback(CvArray prev0, CvArray next0, CvArray flow_x, CvArray flow_y, double pyr_scale, int levels,
                                                    int win_size, int iterations, int poly_n, double poly_sigma, OpticalflowFarnebackFlag flags)
        {
            Native.With(new[] { prev0, next0, flow_x, flow_y }, 2, m => Native.cvs_farneback(m[0], m[1], m[2], m[3], pyr_scale, levels,
                                                                                             win_size, iterations, poly_n, poly_sigma, (int)flags));
        }
    }
}
