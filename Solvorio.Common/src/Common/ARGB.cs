// An opaque colour given by its red, green and blue parts, free of any UI library.
namespace Solvorio.Common
{
    public class ARGB
    {
        public ARGB(int r, int g, int b)
        {
            R = r;
            G = g;
            B = b;
        }

        public int A => 255;
        public int R { get; }
        public int G { get; }
        public int B { get; }
    }
}
