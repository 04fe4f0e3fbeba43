// Stand-in for Revit's API (Autodesk.Revit.DB geometry: solids, faces, meshes, extrusions): just what the add-in calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum ViewDetailLevel
    {
        Fine = 3
    }

    public class Options
    {
        public ViewDetailLevel DetailLevel { get; set; }
    }

    public abstract class GeometryObject
    {
    }

    public class GeometryElement : IEnumerable<GeometryObject>
    {
        private readonly List<GeometryObject> m_objects;

        internal GeometryElement(IEnumerable<GeometryObject> objects)
        {
            m_objects = objects.ToList();
        }

        public IEnumerator<GeometryObject> GetEnumerator() => m_objects.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => m_objects.GetEnumerator();
    }

    /// <summary>Never handed out: the stand-in's elements hold their geometry in place.</summary>
    public class GeometryInstance : GeometryObject
    {
        /// <summary>
        /// Gives null in this stub, unlike Revit, where GetInstanceGeometry returns the geometry of
        /// the instance's symbol transformed into the model.
        /// </summary>
        public GeometryElement GetInstanceGeometry() => null;
    }

    public class Solid : GeometryObject
    {
        // The edges as points, for the 2D export.
        internal readonly List<IList<XYZ>> m_edges;

        internal Solid(List<Face> faces, List<IList<XYZ>> edges)
        {
            Faces = new FaceArray(faces);
            m_edges = edges;
        }

        public FaceArray Faces { get; }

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
    }

    public class FaceArray : IEnumerable<Face>
    {
        private readonly List<Face> m_list;
        internal FaceArray(List<Face> list) { m_list = list; }
        public int Size => m_list.Count;
        public IEnumerator<Face> GetEnumerator() => m_list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => m_list.GetEnumerator();
    }

    /// <summary>A face kept as its triangles: points, per-point normals and index triples.</summary>
    public class Face
    {
        internal List<XYZ> m_pts;
        internal List<XYZ> m_normals;
        internal List<int> m_tris;
        internal ElementId m_materialId;
    }

    public class SolidOptions
    {
        /// <summary>
        /// The graphicsStyleId argument is dropped in this stub. Revit's SolidOptions keeps it as
        /// the graphics style applied to the created geometry.
        /// </summary>
        public SolidOptions(ElementId materialId, ElementId graphicsStyleId)
        {
            MaterialId = materialId;
        }
        internal ElementId MaterialId { get; }
    }

    public static class GeometryCreationUtilities
    {
        /// <summary>
        /// Closed prism: bottom face on the profile, top face moved by the extrusion, one side face per
        /// profile curve. The profile is the first loop (the callers give one; holes are not made).
        /// </summary>
        public static Solid CreateExtrusionGeometry(IList<CurveLoop> profileLoops, XYZ extrusionDir, double extrusionDist, SolidOptions options = null)
        {
            if (profileLoops == null || profileLoops.Count == 0 || profileLoops.Any(l => l.IsOpen()))
            {
                throw new Autodesk.Revit.Exceptions.ArgumentException("The profile loops must be closed.");
            }
            if (extrusionDist <= 0)
            {
                throw new Autodesk.Revit.Exceptions.ArgumentException("The extrusion distance must be positive.");
            }
            XYZ d = extrusionDir.Normalize();
            XYZ v = d * extrusionDist;
            ElementId material = options?.MaterialId ?? ElementId.InvalidElementId;

            // The loop turned counter-clockwise about d, so that (b - a) x d points out of the solid.
            var loop = profileLoops[0].ToList();
            if (SignedArea(Polygon(loop), d) <= 0)
            {
                loop = loop.Select(c => c.CreateReversed()).Reverse().ToList();
            }
            var pts = Polygon(loop);
            if (Math.Abs(SignedArea(pts, d)) < 1e-12)
            {
                throw new Autodesk.Revit.Exceptions.ArgumentException("The profile is not planar to the extrusion or has no area.");
            }

            var faces = new List<Face>();
            var edges = new List<IList<XYZ>>();
            var tris = Triangulate(pts, d);

            // Bottom: normal -d, so triangles reversed.
            var bottomTris = new List<int>();
            for (int i = 0; i < tris.Count; i += 3)
            {
                bottomTris.Add(tris[i]); bottomTris.Add(tris[i + 2]); bottomTris.Add(tris[i + 1]);
            }
            faces.Add(new Face { m_pts = pts, m_normals = pts.Select(p => -d).ToList(), m_tris = bottomTris, m_materialId = material });
            faces.Add(new Face { m_pts = pts.Select(p => p + v).ToList(), m_normals = pts.Select(p => d).ToList(), m_tris = tris, m_materialId = material });

            // One side face per profile curve; its bottom, top and first vertical line are edges.
            foreach (var t in loop.Select(c => c.Tessellate()))
            {
                var top = t.Select(p => p + v).ToList();
                edges.Add(t);
                edges.Add(top);
                edges.Add(new List<XYZ> { t[0], top[0] });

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
                faces.Add(new Face { m_pts = t.Concat(top).ToList(), m_normals = normals.Concat(normals).ToList(), m_tris = sideTris, m_materialId = material });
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

        /// <summary>Ear clipping of the polygon; index triples into its points, counter-clockwise about d.</summary>
        private static List<int> Triangulate(List<XYZ> poly, XYZ d)
        {
            XYZ ax = (Math.Abs(d.Z) < 0.9 ? XYZ.BasisZ : XYZ.BasisY).CrossProduct(d).Normalize();
            XYZ ay = d.CrossProduct(ax);
            var xy = poly.Select(p => new[] { p.DotProduct(ax), p.DotProduct(ay) }).ToList();
            var ring = Enumerable.Range(0, poly.Count).ToList();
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
            // Drop degenerate triangles.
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

        private static bool Same(double[] a, double[] b) => Math.Abs(a[0] - b[0]) < 1e-12 && Math.Abs(a[1] - b[1]) < 1e-12;
        private static double Orient(double[] a, double[] b, double[] c) => (b[0] - a[0]) * (c[1] - a[1]) - (b[1] - a[1]) * (c[0] - a[0]);
    }
}
