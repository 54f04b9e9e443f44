// Stands in for the commercial map control's DevExpress.Map namespace (not served here):
// the coordinate base that the stand-in's GeoPoint builds on. Written from this project's callers.
namespace DevExpress.Map
{
    public abstract class CoordPoint
    {
        internal readonly double Y;
        internal readonly double X;

        protected CoordPoint(double y, double x)
        {
            Y = y;
            X = x;
        }
    }
}
