// Stand-in for Emgu CV: the colour and scalar types the program uses.
namespace Emgu.CV.Structure
{
    public interface IColor
    {
        int Dimension { get; }
    }

    public struct Bgr : IColor
    {
        public double Blue, Green, Red;

        public Bgr(double blue, double green, double red)
        {
            Blue = blue;
            Green = green;
            Red = red;
        }

        public int Dimension { get { return 3; } }
        public MCvScalar MCvScalar { get { return new MCvScalar(Blue, Green, Red); } }
    }

    public struct Gray : IColor
    {
        public int Dimension { get { return 1; } }
    }

    public struct MCvScalar
    {
        public double V0, V1, V2, V3;

        public MCvScalar(double v0, double v1, double v2)
        {
            V0 = v0;
            V1 = v1;
            V2 = v2;
            V3 = 0;
        }

        internal double[] ToArray() { return new[] { V0, V1, V2, V3 }; }
    }
}

namespace Emgu.CV.CvEnum
{
    // OpenCV's own numbers.
    public enum CapProp { PosFrames = 1, Fps = 5, FrameCount = 7 }
    /// <summary>
    /// These enums hold only the members the program uses, with OpenCV's values; Emgu CV defines
    /// many more.
    /// </summary>
    public enum FontFace { HersheyComplex = 3 }
    public enum LineType { EightConnected = 8 }
    public enum OpticalflowFarnebackFlag { Default = 0 }
}
