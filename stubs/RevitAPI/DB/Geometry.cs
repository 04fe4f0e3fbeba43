// Stand-in for Revit's API (Autodesk.Revit.DB geometry: points, transforms, curves, planes): just what the add-in calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class XYZ
    {
        public static readonly XYZ Zero = new XYZ(0, 0, 0);
        internal static readonly XYZ BasisX = new XYZ(1, 0, 0);
        internal static readonly XYZ BasisY = new XYZ(0, 1, 0);
        public static readonly XYZ BasisZ = new XYZ(0, 0, 1);
        internal const double Tolerance = 1e-9;

        public XYZ() { }
        public XYZ(double x, double y, double z)
        {
            X = x; Y = y; Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public static XYZ operator +(XYZ a, XYZ b) => new XYZ(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static XYZ operator -(XYZ a, XYZ b) => new XYZ(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static XYZ operator -(XYZ a) => new XYZ(-a.X, -a.Y, -a.Z);
        public static XYZ operator *(XYZ a, double d) => new XYZ(a.X * d, a.Y * d, a.Z * d);
        public static XYZ operator /(XYZ a, double d) => new XYZ(a.X / d, a.Y / d, a.Z / d);

        public double GetLength() => Math.Sqrt(X * X + Y * Y + Z * Z);
        public XYZ Normalize()
        {
            double l = GetLength();
            return l < Tolerance ? Zero : this / l;
        }
        internal double DotProduct(XYZ b) => X * b.X + Y * b.Y + Z * b.Z;
        internal XYZ CrossProduct(XYZ b) => new XYZ(Y * b.Z - Z * b.Y, Z * b.X - X * b.Z, X * b.Y - Y * b.X);
        public double DistanceTo(XYZ b) => (this - b).GetLength();
        public bool IsAlmostEqualTo(XYZ b, double tolerance = 1e-6) => DistanceTo(b) <= tolerance;

        /// <summary>Angle from this vector to the other one, counter-clockwise about the normal, in [0, 2π).</summary>
        public double AngleOnPlaneTo(XYZ right, XYZ normal)
        {
            XYZ n = normal.Normalize();
            XYZ a = this - n * DotProduct(n);
            XYZ b = right - n * right.DotProduct(n);
            double angle = Math.Atan2(n.DotProduct(a.CrossProduct(b)), a.DotProduct(b));
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }
    }

    public class UV
    {
        public UV(double u, double v)
        {
            U = u; V = v;
        }
        public double U { get; }
        public double V { get; }
    }

    public class Transform
    {
        private Transform() { }

        public static Transform Identity => new Transform { Origin = XYZ.Zero, BasisX = XYZ.BasisX, BasisY = XYZ.BasisY, BasisZ = XYZ.BasisZ };

        private XYZ Origin { get; set; }
        private XYZ BasisX { get; set; }
        private XYZ BasisY { get; set; }
        private XYZ BasisZ { get; set; }
        public double Determinant => BasisX.DotProduct(BasisY.CrossProduct(BasisZ));

        public XYZ OfVector(XYZ v) => BasisX * v.X + BasisY * v.Y + BasisZ * v.Z;
        public XYZ OfPoint(XYZ p) => Origin + OfVector(p);

        /// <summary>This transform applied after the other one.</summary>
        public Transform Multiply(Transform right) => new Transform
        {
            Origin = OfPoint(right.Origin),
            BasisX = OfVector(right.BasisX),
            BasisY = OfVector(right.BasisY),
            BasisZ = OfVector(right.BasisZ)
        };
    }

    // Only handed to SketchPlane.Create, which keeps nothing of it.
    public class Plane
    {
        /// <summary>
        /// Both arguments are dropped and the plane holds no data, whereas Revit's Plane keeps its
        /// origin and normal.
        /// </summary>
        public static Plane CreateByNormalAndOrigin(XYZ normal, XYZ origin) => new Plane();
    }

    public class Color
    {
        public Color(byte red, byte green, byte blue)
        {
            Red = red; Green = green; Blue = blue;
        }
        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }
    }

    /// <summary>Bound curve: a parameter range [start, end] over the raw parameter.</summary>
    public abstract class Curve : GeometryObject
    {
        internal double m_start;
        internal double m_end;

        internal abstract XYZ At(double t);
        internal virtual int TessellationCount => 1;

        /// <summary>
        /// Any index other than 0 gives the end point here, where Revit throws for an index that is
        /// not 0 or 1.
        /// </summary>
        public XYZ GetEndPoint(int index) => At(index == 0 ? m_start : m_end);
        public XYZ Evaluate(double parameter, bool normalized) => At(normalized ? m_start + (m_end - m_start) * parameter : parameter);
        public IList<XYZ> Tessellate()
        {
            int n = TessellationCount;
            var pts = new List<XYZ>();
            for (int i = 0; i <= n; i++) pts.Add(At(m_start + (m_end - m_start) * i / n));
            return pts;
        }
        internal Curve CreateReversed()
        {
            if (this is Arc)
            {
                return Arc.Create(GetEndPoint(1), GetEndPoint(0), Evaluate(0.5, true));
            }
            return Line.CreateBound(GetEndPoint(1), GetEndPoint(0));
        }
    }

    public class Line : Curve
    {
        private XYZ m_origin;
        private XYZ m_dir;

        private Line(XYZ origin, XYZ dir, double start, double end)
        {
            m_origin = origin; m_dir = dir; m_start = start; m_end = end;
        }
        public static Line CreateBound(XYZ endpoint1, XYZ endpoint2)
        {
            double l = endpoint1.DistanceTo(endpoint2);
            // Shorter than a millimetre is too short.
            if (l < 1 / 304.8)
            {
                throw new Autodesk.Revit.Exceptions.ArgumentException("Curve length is too small for Revit's tolerance.");
            }
            return new Line(endpoint1, (endpoint2 - endpoint1) / l, 0, l);
        }
        internal override XYZ At(double t) => m_origin + m_dir * t;
    }

    public class Arc : Curve
    {
        private XYZ m_center;
        private XYZ m_x;
        private XYZ m_y;
        private double m_radius;

        private Arc(XYZ center, double radius, XYZ x, XYZ y, double start, double end)
        {
            m_center = center; m_radius = radius; m_x = x; m_y = y; m_start = start; m_end = end;
        }
        /// <summary>Arc through three points: the two ends and a point on the arc.</summary>
        public static Arc Create(XYZ end0, XYZ end1, XYZ pointOnArc)
        {
            XYZ a = end0, b = pointOnArc, c = end1;
            XYZ ab = b - a, ac = c - a;
            XYZ n = ab.CrossProduct(ac);
            if (n.GetLength() < XYZ.Tolerance)
            {
                throw new Autodesk.Revit.Exceptions.ArgumentException("The points are collinear.");
            }
            // Circumcentre of the triangle a, b, c.
            XYZ center = a + (n.CrossProduct(ab) * ac.DotProduct(ac) + ac.CrossProduct(n) * ab.DotProduct(ab)) / (2 * n.DotProduct(n));
            double r = center.DistanceTo(a);
            XYZ x = (a - center).Normalize();
            XYZ nz = n.Normalize();
            XYZ y = nz.CrossProduct(x);
            Func<XYZ, double> ang = p =>
            {
                double t = Math.Atan2((p - center).DotProduct(y), (p - center).DotProduct(x));
                return t < 0 ? t + 2 * Math.PI : t;
            };
            return new Arc(center, r, x, y, 0, ang(c));
        }

        /// <summary>
        /// Arcs are cut into steps of at most π/24, never fewer than two: a half circle gives 24
        /// segments (25 points) and a 10° arc gives 2; Revit chooses points from its display
        /// tolerance instead, so point counts differ.
        /// </summary>
        internal override int TessellationCount => Math.Max(2, (int)Math.Ceiling((m_end - m_start) / (Math.PI / 24)));
        internal override XYZ At(double t) => m_center + m_x * (m_radius * Math.Cos(t)) + m_y * (m_radius * Math.Sin(t));
    }

    public class CurveLoop : IEnumerable<Curve>
    {
        private readonly List<Curve> m_curves = new List<Curve>();

        public CurveLoop() { }
        public static CurveLoop Create(IList<Curve> curves)
        {
            var loop = new CurveLoop();
            foreach (var c in curves) loop.Append(c);
            return loop;
        }

        public void Append(Curve curve)
        {
            if (m_curves.Count > 0 && !m_curves.Last().GetEndPoint(1).IsAlmostEqualTo(curve.GetEndPoint(0), 1e-4))
            {
                throw new Autodesk.Revit.Exceptions.ArgumentException("The curve is not contiguous with the loop.");
            }
            m_curves.Add(curve);
        }
        internal bool IsOpen() => m_curves.Count == 0 || !m_curves.Last().GetEndPoint(1).IsAlmostEqualTo(m_curves[0].GetEndPoint(0), 1e-4);

        public IEnumerator<Curve> GetEnumerator() => m_curves.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => m_curves.GetEnumerator();
    }
}
