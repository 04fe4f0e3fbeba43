// Stand-in for Revit's API (Autodesk.Revit.DB geometry: solids, faces, meshes, extrusions): just what the add-in calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum ViewDetailLevel
    {
        Undefined = 0,
        Coarse = 1,
        Medium = 2,
        Fine = 3
    }

    public class Options
    {
        public ViewDetailLevel DetailLevel { get; set; } = ViewDetailLevel.Medium;
        public View View { get; set; }
    }

    public abstract class GeometryObject
    {
        internal virtual GeometryObject Transformed(Transform t) => this;
    }

    public class GeometryElement : GeometryObject, IEnumerable<GeometryObject>
    {
        private readonly List<GeometryObject> m_objects;

        internal GeometryElement(IEnumerable<GeometryObject> objects)
        {
            m_objects = objects.ToList();
        }

        public GeometryElement GetTransformed(Transform transform) => new GeometryElement(m_objects.Select(o => o.Transformed(transform)));
        internal override GeometryObject Transformed(Transform t) => GetTransformed(t);
        public IEnumerator<GeometryObject> GetEnumerator() => m_objects.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => m_objects.GetEnumerator();
    }

    public class GeometryInstance : GeometryObject
    {
        private readonly GeometryElement m_symbol;

        internal GeometryInstance(GeometryElement symbolGeometry, Transform transform)
        {
            m_symbol = symbolGeometry;
            Transform = transform;
        }

        public Transform Transform { get; private set; }
        public GeometryElement GetSymbolGeometry() => m_symbol;
        public GeometryElement GetInstanceGeometry() => m_symbol.GetTransformed(Transform);
        internal override GeometryObject Transformed(Transform t) => new GeometryInstance(m_symbol, t.Multiply(Transform));
    }

    public class Solid : GeometryObject
    {
        internal Solid(List<Face> faces, List<Edge> edges)
        {
            Faces = new FaceArray(faces);
            Edges = new EdgeArray(edges);
        }

        public FaceArray Faces { get; }
        public EdgeArray Edges { get; }
        public double SurfaceArea => Faces.Sum(f => f.Area);

        /// <summary>Signed volume of the closed triangle surface (divergence theorem).</summary>
        public double Volume
        {
            get
            {
                double v = 0;
                foreach (Face f in Faces)
                {
                    for (int i = 0; i < f.m_tris.Count; i += 3)
                    {
                        XYZ a = f.m_pts[f.m_tris[i]], b = f.m_pts[f.m_tris[i + 1]], c = f.m_pts[f.m_tris[i + 2]];
                        v += a.DotProduct(b.CrossProduct(c)) / 6;
                    }
                }
                return Math.Abs(v);
            }
        }

        internal override GeometryObject Transformed(Transform t) =>
            new Solid(Faces.Select(f => f.Transformed(t)).ToList(), Edges.Select(e => new Edge(e.AsCurve().CreateTransformed(t))).ToList());
    }

    public class FaceArray : IEnumerable<Face>
    {
        private readonly List<Face> m_list;
        internal FaceArray(List<Face> list) { m_list = list; }
        public int Size => m_list.Count;
        public IEnumerator<Face> GetEnumerator() => m_list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => m_list.GetEnumerator();
    }

    public class EdgeArray : IEnumerable<Edge>
    {
        private readonly List<Edge> m_list;
        internal EdgeArray(List<Edge> list) { m_list = list; }
        public int Size => m_list.Count;
        public IEnumerator<Edge> GetEnumerator() => m_list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => m_list.GetEnumerator();
    }

    public class Edge : GeometryObject
    {
        private readonly Curve m_curve;
        internal Edge(Curve curve) { m_curve = curve; }
        public Curve AsCurve() => m_curve;
        public IList<XYZ> Tessellate() => m_curve.Tessellate();
    }

    /// <summary>A face kept as its triangles (points, per-point normals) and its boundary loops.</summary>
    public abstract class Face : GeometryObject
    {
        internal List<XYZ> m_pts;
        internal List<XYZ> m_normals;
        internal List<int> m_tris;

        public ElementId MaterialElementId { get; internal set; } = ElementId.InvalidElementId;

        public double Area
        {
            get
            {
                double a = 0;
                for (int i = 0; i < m_tris.Count; i += 3)
                {
                    a += (m_pts[m_tris[i + 1]] - m_pts[m_tris[i]]).CrossProduct(m_pts[m_tris[i + 2]] - m_pts[m_tris[i]]).GetLength() / 2;
                }
                return a;
            }
        }

        public Mesh Triangulate() => new Mesh(m_pts, m_normals, m_tris) { MaterialElementId = MaterialElementId };

        internal Face Transformed(Transform t)
        {
            var f = (Face)MemberwiseClone();
            f.m_pts = m_pts.Select(t.OfPoint).ToList();
            f.m_normals = m_normals.Select(n => t.OfVector(n).Normalize()).ToList();
            if (f is PlanarFace pf)
            {
                pf.FaceNormal = t.OfVector(pf.FaceNormal).Normalize();
            }
            return f;
        }
    }

    public class PlanarFace : Face
    {
        internal PlanarFace(XYZ normal)
        {
            FaceNormal = normal;
        }
        public XYZ FaceNormal { get; internal set; }
    }

    /// <summary>Side face swept from a curved profile edge.</summary>
    internal class SweptFace : Face
    {
    }

    public class Mesh : GeometryObject
    {
        private readonly List<XYZ> m_pts;
        internal readonly List<XYZ> m_normals;
        private readonly List<int> m_tris;

        internal Mesh(List<XYZ> pts, List<XYZ> normals, List<int> tris)
        {
            m_pts = pts; m_normals = normals; m_tris = tris;
        }

        public IList<XYZ> Vertices => m_pts;
        public int NumTriangles => m_tris.Count / 3;
        public ElementId MaterialElementId { get; internal set; } = ElementId.InvalidElementId;
        public MeshTriangle get_Triangle(int index) => new MeshTriangle(m_tris[3 * index], m_tris[3 * index + 1], m_tris[3 * index + 2]);
        internal override GeometryObject Transformed(Transform t) =>
            new Mesh(m_pts.Select(t.OfPoint).ToList(), m_normals.Select(n => t.OfVector(n).Normalize()).ToList(), m_tris) { MaterialElementId = MaterialElementId };
    }

    public class MeshTriangle
    {
        private readonly int[] m_idx;
        internal MeshTriangle(int a, int b, int c)
        {
            m_idx = new[] { a, b, c };
        }
        public int get_Index(int i) => m_idx[i];
    }

    public class SolidOptions
    {
        public SolidOptions(ElementId materialId, ElementId graphicsStyleId)
        {
            MaterialId = materialId;
        }
        public ElementId MaterialId { get; }
    }

    public static class GeometryCreationUtilities
    {
        public static Solid CreateExtrusionGeometry(IList<CurveLoop> profileLoops, XYZ extrusionDir, double extrusionDist) =>
            CreateExtrusionGeometry(profileLoops, extrusionDir, extrusionDist, null);

        /// <summary>
        /// Closed prism: bottom face on the profile, top face moved by the extrusion, one side face per
        /// profile curve. The loop with the largest area is the outline, the others are holes.
        /// </summary>
        public static Solid CreateExtrusionGeometry(IList<CurveLoop> profileLoops, XYZ extrusionDir, double extrusionDist, SolidOptions options)
        {
            if (profileLoops == null || profileLoops.Count == 0 || profileLoops.Any(l => l.IsOpen()))
            {
                throw new Autodesk.Revit.Exceptions.ArgumentException("The profile loops must be closed.");
            }
            if (extrusionDist <= 0)
            {
                throw new Autodesk.Revit.Exceptions.ArgumentOutOfRangeException("extrusionDist");
            }
            XYZ d = extrusionDir.Normalize();
            XYZ v = d * extrusionDist;
            ElementId material = options?.MaterialId ?? ElementId.InvalidElementId;

            // Each loop as curves and polygon, oriented counter-clockwise about d for the outline and
            // clockwise for holes, so that (b - a) x d points out of the solid.
            var loops = profileLoops.Select(l => l.ToList()).ToList();
            var areas = loops.Select(l => SignedArea(Polygon(l), d)).ToList();
            int outer = areas.Select(Math.Abs).ToList().IndexOf(areas.Max(a => Math.Abs(a)));
            for (int i = 0; i < loops.Count; i++)
            {
                if ((i == outer) != (areas[i] > 0))
                {
                    var rev = loops[i].Select(c => c.CreateReversed()).ToList();
                    rev.Reverse();
                    loops[i] = rev;
                }
            }
            if (outer != 0)
            {
                var o = loops[outer];
                loops.RemoveAt(outer);
                loops.Insert(0, o);
            }
            var polys = loops.Select(Polygon).ToList();
            if (Math.Abs(SignedArea(polys[0], d)) < 1e-12)
            {
                throw new Autodesk.Revit.Exceptions.ArgumentException("The profile is not planar to the extrusion or has no area.");
            }

            var faces = new List<Face>();
            var edges = new List<Edge>();
            var pts = polys.SelectMany(p => p).ToList();
            var tris = Triangulate(polys, d);

            // Bottom: normal -d, so triangles reversed.
            var bottomTris = new List<int>();
            for (int i = 0; i < tris.Count; i += 3)
            {
                bottomTris.Add(tris[i]); bottomTris.Add(tris[i + 2]); bottomTris.Add(tris[i + 1]);
            }
            faces.Add(new PlanarFace(-d)
            {
                m_pts = pts, m_normals = pts.Select(p => -d).ToList(), m_tris = bottomTris,
                MaterialElementId = material
            });
            var translate = Transform.CreateTranslation(v);
            faces.Add(new PlanarFace(d)
            {
                m_pts = pts.Select(p => p + v).ToList(), m_normals = pts.Select(p => d).ToList(), m_tris = tris,
                MaterialElementId = material
            });

            for (int li = 0; li < loops.Count; li++)
            {
                for (int ci = 0; ci < loops[li].Count; ci++)
                {
                    Curve c = loops[li][ci];
                    XYZ a = c.GetEndPoint(0);
                    var vertical0 = Line.CreateBound(a, a + v);
                    edges.Add(new Edge(c));
                    edges.Add(new Edge(c.CreateTransformed(translate)));
                    edges.Add(new Edge(vertical0));

                    var t = c.Tessellate();
                    var sidePts = t.Concat(t.Select(p => p + v)).ToList();
                    int n = t.Count;
                    var sideTris = new List<int>();
                    var normals = new XYZ[n];
                    for (int i = 0; i < n - 1; i++)
                    {
                        sideTris.AddRange(new[] { i, i + 1, n + i + 1, i, n + i + 1, n + i });
                        XYZ sn = (t[i + 1] - t[i]).CrossProduct(d).Normalize();
                        normals[i] = normals[i] == null ? sn : (normals[i] + sn).Normalize();
                        normals[i + 1] = sn;
                    }
                    var sideNormals = normals.Concat(normals).ToList();
                    Face f;
                    if (c is Line)
                    {
                        f = new PlanarFace(normals[0]);
                    }
                    else
                    {
                        f = new SweptFace();
                    }
                    f.m_pts = sidePts; f.m_normals = sideNormals; f.m_tris = sideTris;
                    f.MaterialElementId = material;
                    faces.Add(f);
                }
            }
            return new Solid(faces, edges);
        }

        private static List<XYZ> Polygon(List<Curve> loop)
        {
            var pts = new List<XYZ>();
            foreach (var c in loop)
            {
                var t = c.Tessellate();
                for (int i = 0; i < t.Count - 1; i++) pts.Add(t[i]);
            }
            return pts;
        }

        /// <summary>The polygon's area seen along d, positive when counter-clockwise.</summary>
        private static double SignedArea(List<XYZ> poly, XYZ d)
        {
            XYZ sum = XYZ.Zero;
            for (int i = 0; i < poly.Count; i++) sum += poly[i].CrossProduct(poly[(i + 1) % poly.Count]);
            return sum.DotProduct(d) / 2;
        }

        /// <summary>
        /// Ear clipping of the outline with its holes (each hole bridged to the outline first).
        /// Returns index triples into the concatenated polygon points, counter-clockwise about d.
        /// </summary>
        private static List<int> Triangulate(List<List<XYZ>> polys, XYZ d)
        {
            XYZ ax = (Math.Abs(d.Z) < 0.9 ? XYZ.BasisZ : XYZ.BasisY).CrossProduct(d).Normalize();
            XYZ ay = d.CrossProduct(ax);
            var all = polys.SelectMany(p => p).ToList();
            var xy = all.Select(p => new[] { p.DotProduct(ax), p.DotProduct(ay) }).ToList();
            var offsets = new List<int>();
            int off = 0;
            foreach (var p in polys)
            {
                offsets.Add(off);
                off += p.Count;
            }

            var ring = Enumerable.Range(0, polys[0].Count).ToList();
            var holes = Enumerable.Range(1, polys.Count - 1)
                .Select(h => Enumerable.Range(offsets[h], polys[h].Count).ToList())
                .OrderByDescending(h => h.Max(i => xy[i][0])).ToList();
            for (int hi = 0; hi < holes.Count; hi++)
            {
                var hole = holes[hi];
                int mPos = hole.IndexOf(hole.OrderByDescending(i => xy[i][0]).First());
                int m = hole[mPos];
                int best = -1;
                double bestDist = double.MaxValue;
                for (int r = 0; r < ring.Count; r++)
                {
                    int p = ring[r];
                    double dist = Sq(xy[p][0] - xy[m][0]) + Sq(xy[p][1] - xy[m][1]);
                    if (dist >= bestDist) continue;
                    bool blocked = false;
                    foreach (var edges in new[] { ring }.Concat(holes.Skip(hi)))
                    {
                        for (int k = 0; k < edges.Count && !blocked; k++)
                        {
                            int e0 = edges[k], e1 = edges[(k + 1) % edges.Count];
                            if (e0 == p || e1 == p || e0 == m || e1 == m) continue;
                            blocked = Cross(xy[p], xy[m], xy[e0], xy[e1]);
                        }
                    }
                    if (!blocked)
                    {
                        best = r;
                        bestDist = dist;
                    }
                }
                var spliced = new List<int>();
                spliced.AddRange(ring.Take(best + 1));
                for (int k = 0; k <= hole.Count; k++) spliced.Add(hole[(mPos + k) % hole.Count]);
                spliced.AddRange(ring.Skip(best));
                ring = spliced;
            }

            var tris = new List<int>();
            while (ring.Count > 3)
            {
                int n = ring.Count;
                int ear = -1;
                for (int i = 0; i < n && ear < 0; i++)
                {
                    int a = ring[(i + n - 1) % n], b = ring[i], c = ring[(i + 1) % n];
                    if (Orient(xy[a], xy[b], xy[c]) <= 1e-14) continue;
                    bool inside = false;
                    foreach (int q in ring)
                    {
                        if (Same(xy[q], xy[a]) || Same(xy[q], xy[b]) || Same(xy[q], xy[c])) continue;
                        if (Orient(xy[a], xy[b], xy[q]) >= 0 && Orient(xy[b], xy[c], xy[q]) >= 0 && Orient(xy[c], xy[a], xy[q]) >= 0)
                        {
                            inside = true;
                            break;
                        }
                    }
                    if (!inside) ear = i;
                }
                if (ear < 0) ear = 0;
                tris.Add(ring[(ear + n - 1) % n]); tris.Add(ring[ear]); tris.Add(ring[(ear + 1) % n]);
                ring.RemoveAt(ear);
            }
            tris.AddRange(ring);
            // Drop degenerate triangles left by the bridges.
            var result = new List<int>();
            for (int i = 0; i < tris.Count; i += 3)
            {
                if (Math.Abs(Orient(xy[tris[i]], xy[tris[i + 1]], xy[tris[i + 2]])) > 1e-14)
                {
                    result.AddRange(new[] { tris[i], tris[i + 1], tris[i + 2] });
                }
            }
            return result;
        }

        private static double Sq(double x) => x * x;
        private static bool Same(double[] a, double[] b) => Math.Abs(a[0] - b[0]) < 1e-12 && Math.Abs(a[1] - b[1]) < 1e-12;
        private static double Orient(double[] a, double[] b, double[] c) => (b[0] - a[0]) * (c[1] - a[1]) - (b[1] - a[1]) * (c[0] - a[0]);
        /// <summary>Whether the segments p-q and a-b cross properly.</summary>
        private static bool Cross(double[] p, double[] q, double[] a, double[] b) =>
            Orient(p, q, a) * Orient(p, q, b) < 0 && Orient(a, b, p) * Orient(a, b, q) < 0;
    }
}
