using System.Collections.Generic;

namespace CALDEZAModel
{
    /// <summary>
    /// A point in millimetres, in the exported frame (see Utils.XYZ2Point).
    /// </summary>
    public class Point
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }

    /// <summary>
    /// An element's location: only one of Point, Curve and Polygon is set.
    /// </summary>
    public class Location
    {
        public LocationPoint Point { get; set; }
        public LocationCurve Curve { get; set; }
        public LocationPolygon Polygon { get; set; }
    }

    public class LocationPoint
    {
        public Point Point { get; set; }
        public double Rotation { get; set; }
    }

    /// <summary>
    /// Either Line or Arc is set.
    /// </summary>
    public class LocationCurve
    {
        public Line Line { get; set; }
        public Arc Arc { get; set; }
    }

    public class LocationPolygon
    {
        public Polygon Polygon { get; set; }
    }

    public class Polygon
    {
        public List<Point> Points { get; set; }
    }

    public class Line
    {
        public Point Start { get; set; }
        public Point End { get; set; }
    }

    public class Arc
    {
        public Point Start { get; set; }
        public Point End { get; set; }
        public Point Middle { get; set; }
    }
}
