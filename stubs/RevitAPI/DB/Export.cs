// Stand-in for Revit's API (Autodesk.Revit.DB custom export: CustomExporter, export contexts, render nodes): just what the add-in calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum RenderNodeAction
    {
        Proceed = 0,
        Skip = 1
    }

    public enum HorizontalTextAlignment
    {
        Left = 0,
        Center = 1,
        Right = 2
    }

    public enum VerticalTextAlignment
    {
        Top = 0,
        Middle = 1,
        Bottom = 2
    }

    public enum DistributionOfNormals
    {
        AtEachPoint = 0,
        OnEachFacet = 2
    }

    /// <summary>
    /// Revit's own IExportContext also declares OnInstanceBegin/End, OnLinkBegin/End, OnRPC and
    /// OnLight; this one lacks them, so a context built against it is never told of instances,
    /// links, RPC content or lights.
    /// </summary>
    public interface IExportContext
    {
        bool Start();
        void Finish();
        bool IsCanceled();
        RenderNodeAction OnViewBegin(ViewNode node);
        void OnViewEnd(ElementId elementId);
        RenderNodeAction OnElementBegin(ElementId elementId);
        void OnElementEnd(ElementId elementId);
        RenderNodeAction OnFaceBegin(FaceNode node);
        void OnFaceEnd(FaceNode node);
        void OnMaterial(MaterialNode node);
        void OnPolymesh(PolymeshTopology node);
    }

    /// <summary>
    /// Revit's 2D context also receives face silhouettes through OnFaceSilhouette2D; this stub
    /// declares no such call, and solids reach the context only as face edges.
    /// </summary>
    public interface IExportContext2D : IExportContext
    {
        RenderNodeAction OnElementBegin2D(ElementNode node);
        void OnElementEnd2D(ElementNode node);
        RenderNodeAction OnFaceEdge2D(FaceEdgeNode node);
        RenderNodeAction OnCurve(CurveNode node);
        void OnPolylineSegments(PolylineSegments segments);
        void OnText(TextNode node);
    }

    public abstract class RenderNode
    {
        public string NodeName { get; internal set; } = "";
    }

    public class ViewNode : RenderNode
    {
        internal ViewNode(View view)
        {
            ViewId = view.Id;
            NodeName = view.Name;
        }
        public ElementId ViewId { get; }
    }

    public class ElementNode : RenderNode
    {
        internal ElementNode(Element element)
        {
            ElementId = element.Id;
            NodeName = element.Name;
        }
        public ElementId ElementId { get; }
    }

    /// <summary>Never handed out: the stand-in's elements hold their geometry in place and its documents no links.</summary>
    public class InstanceNode : RenderNode
    {
        public Transform GetTransform() => null;
    }

    public class LinkNode : InstanceNode
    {
        public Document GetDocument() => null;
    }

    public class FaceNode : RenderNode
    {
    }

    /// <summary>Never handed out: the stand-in's models hold no render content or lights.</summary>
    public class RPCNode : RenderNode
    {
    }

    public class LightNode : RenderNode
    {
    }

    public class MaterialNode : RenderNode
    {
        internal MaterialNode(ElementId materialId, Material material)
        {
            MaterialId = materialId;
            if (material != null)
            {
                NodeName = material.Name;
                Color = material.Color;
                Transparency = material.Transparency / 100.0;
            }
        }
        public ElementId MaterialId { get; }
        /// <summary>Default grey when the face has no material.</summary>
        public Color Color { get; } = new Color(127, 127, 127);
        public double Transparency { get; }
    }

    public class PolymeshFacet
    {
        internal PolymeshFacet(int v1, int v2, int v3)
        {
            V1 = v1; V2 = v2; V3 = v3;
        }
        public int V1 { get; }
        public int V2 { get; }
        public int V3 { get; }
    }

    /// <summary>A face's triangles: points and normals (one per point) and UVs in the face's own frame.</summary>
    public class PolymeshTopology
    {
        private readonly IList<XYZ> m_points;
        private readonly IList<XYZ> m_normals;
        private readonly IList<UV> m_uvs;
        private readonly IList<PolymeshFacet> m_facets;

        internal PolymeshTopology(Face face)
        {
            m_points = face.m_pts;
            m_normals = face.m_normals;
            m_facets = Enumerable.Range(0, face.m_tris.Count / 3)
                .Select(i => new PolymeshFacet(face.m_tris[3 * i], face.m_tris[3 * i + 1], face.m_tris[3 * i + 2])).ToList();
            // UVs on a plane through the first point, across its normal.
            XYZ n = m_normals.Count > 0 ? m_normals[0] : XYZ.BasisZ;
            XYZ u = (Math.Abs(n.Z) < 0.9 ? XYZ.BasisZ : XYZ.BasisY).CrossProduct(n).Normalize();
            XYZ v = n.CrossProduct(u);
            m_uvs = m_points.Select(p => new UV((p - m_points[0]).DotProduct(u), (p - m_points[0]).DotProduct(v))).ToList();
        }

        /// <summary>
        /// Fixed to AtEachPoint, one normal per point; Revit reports one normal per face or per
        /// facet for some meshes, so those cases never occur here.
        /// </summary>
        public DistributionOfNormals DistributionOfNormals => DistributionOfNormals.AtEachPoint;
        public IList<XYZ> GetPoints() => m_points;
        public IList<XYZ> GetNormals() => m_normals;
        public IList<UV> GetUVs() => m_uvs;
        public IList<PolymeshFacet> GetFacets() => m_facets;
    }

    public class LineProperties
    {
        internal LineProperties(Color color, ElementId patternId)
        {
            Color = color; PatternId = patternId;
        }
        public Color Color { get; }
        public ElementId PatternId { get; }
    }

    public class CurveNode : RenderNode
    {
        private readonly Curve m_curve;
        internal CurveNode(Curve curve) { m_curve = curve; }
        public Curve GetCurve() => m_curve;
    }

    public class ModelCurveNode : CurveNode
    {
        internal ModelCurveNode(Curve curve, LineProperties properties) : base(curve)
        {
            LineProperties = properties;
        }
        public LineProperties LineProperties { get; }
    }

    /// <summary>Never handed out: the stand-in gives all linework as PolylineSegments.</summary>
    public class PolylineNode : RenderNode
    {
    }

    public class LineSegment
    {
    }

    public class PolylineSegments
    {
        private readonly IList<XYZ> m_vertices;
        internal PolylineSegments(IList<XYZ> vertices, LineProperties properties)
        {
            m_vertices = vertices;
            LineProperties = properties;
        }
        public LineProperties LineProperties { get; }
        public IList<XYZ> GetVertices() => m_vertices;
    }

    public class FaceEdgeNode : RenderNode
    {
    }

    /// <summary>Never handed out: the stand-in draws a solid's edges, not its silhouettes.</summary>
    public class FaceSilhouetteNode : RenderNode
    {
    }

    /// <summary>A text as the 2D export hands it on: position at the alignment point, directions, size in model units.</summary>
    public class TextNode : RenderNode
    {
        public string Text { get; internal set; }
        public XYZ Position { get; internal set; }
        public XYZ BaseDirection { get; internal set; }
        public XYZ UpDirection { get; internal set; }
        public HorizontalTextAlignment HorizontalAlignment { get; internal set; }
        public VerticalTextAlignment VerticalAlignment { get; internal set; }
        public Color Color { get; internal set; }
        public string FontName { get; internal set; }
        public double FontHeight { get; internal set; }
        public double WidthScale { get; internal set; }
        public double Width { get; internal set; }
        public double Height { get; internal set; }
    }

    public class CustomExporter
    {
        private readonly Document m_doc;
        private readonly IExportContext m_context;
        private readonly IExportContext2D m_context2D;

        public CustomExporter(Document document, IExportContext context)
        {
            m_doc = document;
            m_context = context;
            m_context2D = context as IExportContext2D;
        }

        public bool ShouldStopOnError { get; set; }
        public bool Export2DIncludingAnnotationObjects { get; set; }
        /// <summary>
        /// Stored but never read by this stub, so pattern lines are never exported whatever it is
        /// set to; in Revit, true makes the 2D export include pattern lines of geometric objects.
        /// </summary>
        public bool Export2DGeometricObjectsIncludingPatternLines { get; set; }

        /// <summary>Walks the elements visible in the view and hands them to the context.</summary>
        public void Export(View view)
        {
            if (!m_context.Start())
            {
                return;
            }
            if (m_context.OnViewBegin(new ViewNode(view)) == RenderNodeAction.Proceed)
            {
                foreach (Element e in new FilteredElementCollector(m_doc, view.Id).ToElements())
                {
                    if (m_context.IsCanceled()) break;
                    try
                    {
                        if (m_context2D != null)
                        {
                            Export2D(view, e);
                        }
                        else
                        {
                            Export3D(e);
                        }
                    }
                    catch (Exception) when (!ShouldStopOnError)
                    {
                    }
                }
            }
            m_context.OnViewEnd(view.Id);
            m_context.Finish();
        }

        private void Export3D(Element e)
        {
            var ge = GeometryOf(e);
            if (ge == null) return;
            if (m_context.OnElementBegin(e.Id) == RenderNodeAction.Proceed)
            {
                foreach (Face face in ge.OfType<Solid>().SelectMany(solid => solid.Faces))
                {
                    var node = new FaceNode();
                    if (m_context.OnFaceBegin(node) == RenderNodeAction.Proceed && face.m_tris.Count > 0)
                    {
                        // Sent before every face, even when the material repeats; Revit calls
                        // OnMaterial only when the material changes, so a context here sees more
                        // calls than it would in Revit.
                        m_context.OnMaterial(new MaterialNode(face.m_materialId, m_doc.GetElement(face.m_materialId) as Material));
                        m_context.OnPolymesh(new PolymeshTopology(face));
                    }
                    m_context.OnFaceEnd(node);
                }
            }
            m_context.OnElementEnd(e.Id);
        }

        private static GeometryElement GeometryOf(Element e)
        {
            var ge = e.get_Geometry(new Options());
            return ge != null && ge.Any() ? ge : null;
        }

        private void Export2D(View view, Element e)
        {
            bool annotation = e.Category != null && e.Category.CategoryType == CategoryType.Annotation;
            if (annotation && !Export2DIncludingAnnotationObjects) return;
            var node = new ElementNode(e);
            if (m_context2D.OnElementBegin2D(node) != RenderNodeAction.Proceed)
            {
                m_context2D.OnElementEnd2D(node);
                return;
            }
            var properties = LinePropertiesOf(e);
            if (e is TextNote text)
            {
                m_context2D.OnText(TextNodeOf(text));
            }
            else if (e is CurveElement ce)
            {
                ExportCurve((ce.Location as LocationCurve)?.Curve, properties);
            }
            else if (e is FilledRegion region)
            {
                foreach (var curve in region.GetBoundaries().SelectMany(loop => loop)) ExportCurve(curve, properties);
            }
            else
            {
                // Model geometry is drawn flat on the view plane; an edge is given once.
                var seen = new HashSet<string>();
                foreach (var o in GeometryOf(e) ?? Enumerable.Empty<GeometryObject>())
                {
                    if (o is Curve curve)
                    {
                        ExportCurve(curve, properties);
                    }
                    else if (o is Solid solid)
                    {
                        foreach (var edge in solid.m_edges)
                        {
                            var pts = edge.Select(p => Project(view, p)).ToList();
                            double length = 0;
                            for (int i = 1; i < pts.Count; i++) length += pts[i].DistanceTo(pts[i - 1]);
                            if (length < 1e-6) continue;
                            string key = string.Join(";", pts.Select(Key));
                            string keyReversed = string.Join(";", Enumerable.Reverse(pts).Select(Key));
                            if (seen.Contains(key) || seen.Contains(keyReversed)) continue;
                            seen.Add(key);
                            if (m_context2D.OnFaceEdge2D(new FaceEdgeNode()) == RenderNodeAction.Proceed)
                            {
                                m_context2D.OnPolylineSegments(new PolylineSegments(pts, properties));
                            }
                        }
                    }
                }
            }
            m_context2D.OnElementEnd2D(node);
        }

        private void ExportCurve(Curve curve, LineProperties properties)
        {
            if (curve == null) return;
            if (m_context2D.OnCurve(new ModelCurveNode(curve, properties)) == RenderNodeAction.Proceed)
            {
                // Linework goes out as polyline segments, a straight line as one segment of two points.
                m_context2D.OnPolylineSegments(new PolylineSegments(curve.Tessellate(), properties));
            }
        }

        private static string Key(XYZ p) => string.Format("{0:F5},{1:F5},{2:F5}", p.X, p.Y, p.Z);

        /// <summary>The point moved along the view direction onto the plane through the view origin.</summary>
        private static XYZ Project(View view, XYZ p)
        {
            XYZ n = view.ViewDirection.Normalize();
            return p - n * (p - view.Origin).DotProduct(n);
        }

        /// <summary>Line colour and pattern: the line style's for a curve element, else the category's projection lines.</summary>
        private LineProperties LinePropertiesOf(Element e)
        {
            Category category = e.Category;
            if (e is CurveElement ce && m_doc.GetElement(ce.m_lineStyleId) is GraphicsStyle style)
            {
                category = style.m_category;
            }
            if (category == null)
            {
                return new LineProperties(new Color(0, 0, 0), ElementId.InvalidElementId);
            }
            return new LineProperties(category.m_lineColor, category.m_linePatternId);
        }

        /// <summary>The text with the font of its type, read from the type's parameters by their names in a Chinese Revit.</summary>
        private TextNode TextNodeOf(TextNote note)
        {
            Element type = m_doc.GetElement(note.GetTypeId());
            // Directions stay on the X and Y axes and vertical alignment on Top whatever the
            // note's rotation, while Revit's TextNode reports the note's real orientation; the
            // font is read by these parameter names only, so where a type's parameters are named
            // otherwise the defaults apply: black, no font name, zero height and width scale 1.
            return new TextNode
            {
                NodeName = note.Name,
                Text = note.m_text,
                Position = ((LocationPoint)note.Location).Point,
                BaseDirection = XYZ.BasisX,
                UpDirection = XYZ.BasisY,
                HorizontalAlignment = note.m_alignment,
                VerticalAlignment = VerticalTextAlignment.Top,
                Color = ColorOf(type?.LookupParameter("颜色")?.AsInteger() ?? 0),
                FontName = type?.LookupParameter("文字字体")?.AsString() ?? "",
                FontHeight = type?.LookupParameter("文字大小")?.AsDouble() ?? 0,
                WidthScale = type?.LookupParameter("宽度系数")?.AsDouble() ?? 1,
                Width = note.m_width,
                Height = note.m_height
            };
        }

        /// <summary>A colour parameter holds red in the low byte.</summary>
        private static Color ColorOf(int value) => new Color((byte)(value & 0xFF), (byte)((value >> 8) & 0xFF), (byte)((value >> 16) & 0xFF));
    }
}
