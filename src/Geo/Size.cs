/*
 * Mutable pair of integer X and Y values, both zero by default.
 */
namespace Geo
{
    public struct Size
    {
        public int X;
        public int Y;
    }
}
