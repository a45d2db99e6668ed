// Stand-in for Emgu CV: the image types the program passes to OpenCV. A Mat holds a native cv::Mat;
// an Image keeps its pixels in a managed array, Data[row, column, channel], and is copied to a
// native Mat for each call.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Emgu.CV.Structure;

namespace Emgu.CV
{
    public abstract class CvArray : IDisposable
    {
        /// <summary>
        /// A native Mat with this array's contents, handed back through Return after the call.
        /// </summary>
        internal abstract IntPtr Lend();
        internal abstract void Return(IntPtr mat, bool written);
        /// <summary>
        /// Image inherits this empty Dispose, so disposing one here frees nothing early; Emgu CV's
        /// Image releases its pinned buffer and native header.
        /// </summary>
        public virtual void Dispose() { }
    }

    public class Mat : CvArray
    {
        internal IntPtr ptr;

        public Mat() : this(Native.cvs_mat_new()) { }
        internal Mat(IntPtr ptr) { this.ptr = ptr; }
        ~Mat() { Dispose(); }

        public int Width { get { Native.cvs_mat_info(ptr, out int rows, out int cols, out int type); return cols; } }
        public int Height { get { Native.cvs_mat_info(ptr, out int rows, out int cols, out int type); return rows; } }

        public Image<TColor, TDepth> ToImage<TColor, TDepth>() where TColor : struct, IColor where TDepth : struct
        {
            return Image<TColor, TDepth>.From(this);
        }

        internal override IntPtr Lend() { return ptr; }
        internal override void Return(IntPtr mat, bool written) { }

        public override void Dispose()
        {
            if (ptr != IntPtr.Zero) Native.cvs_mat_free(ptr);
            ptr = IntPtr.Zero;
            GC.SuppressFinalize(this);
        }
    }

    public class Image<TColor, TDepth> : CvArray where TColor : struct, IColor where TDepth : struct
    {
        private static readonly int channels = default(TColor).Dimension;
        // OpenCV's depth codes: CV_32F for float, CV_8U for byte.
        private static readonly int depth = typeof(TDepth) == typeof(float) ? 5 : 0;

        public TDepth[,,] Data { get; private set; }

        public Image(int width, int height)
        {
            Data = new TDepth[height, width, channels];
        }

        public int Width { get { return Data.GetLength(1); } }
        public int Height { get { return Data.GetLength(0); } }
        public int Rows { get { return Height; } }
        public int Cols { get { return Width; } }
        public Mat Mat { get { return new Mat(Lend()); } }

        public void SetValue(MCvScalar value)
        {
            double[] v = value.ToArray();
            // Each value goes through Convert.ChangeType, which rounds half to even and throws
            // OverflowException for byte values outside 0..255; Emgu CV's SetValue saturates them
            // as OpenCV does.
            for (int r = 0; r < Height; r++)
                for (int c = 0; c < Width; c++)
                    for (int k = 0; k < channels; k++)
                        Data[r, c, k] = (TDepth)System.Convert.ChangeType(v[k], typeof(TDepth));
        }

        public void SetZero()
        {
            Array.Clear(Data, 0, Data.Length);
        }

        public Image<TOtherColor, TOtherDepth> Convert<TOtherColor, TOtherDepth>() where TOtherColor : struct, IColor where TOtherDepth : struct
        {
            return Image<TOtherColor, TOtherDepth>.From(this);
        }

        public void Draw(Rectangle rect, Bgr color, int thickness)
        {
            Native.With(new CvArray[] { this }, 0, m => Native.cvs_rectangle(m[0], rect.X, rect.Y, rect.Width, rect.Height, color.MCvScalar.ToArray(), thickness));
        }

        internal static Image<TColor, TDepth> From(CvArray source)
        {
            Image<TColor, TDepth> img = new Image<TColor, TDepth>(0, 0);
            Native.With(new CvArray[] { source, img }, 1, m => Native.cvs_convert(m[0], m[1], channels, depth));
            return img;
        }

        internal override IntPtr Lend()
        {
            GCHandle pin = GCHandle.Alloc(Data, GCHandleType.Pinned);
            try { return Native.cvs_mat_from(Height, Width, depth + ((channels - 1) << 3), pin.AddrOfPinnedObject()); }
            finally { pin.Free(); }
        }

        internal override void Return(IntPtr mat, bool written)
        {
            if (written)
            {
                // The result's size wins, as with OpenCV's output arrays.
                Native.cvs_mat_info(mat, out int rows, out int cols, out int type);
                if (rows != Height || cols != Width) Data = new TDepth[rows, cols, channels];
                GCHandle pin = GCHandle.Alloc(Data, GCHandleType.Pinned);
                try { Native.cvs_mat_copy_to(mat, pin.AddrOfPinnedObject()); }
                finally { pin.Free(); }
            }
            Native.cvs_mat_free(mat);
        }
    }
}
