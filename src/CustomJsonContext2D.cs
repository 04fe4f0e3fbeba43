/*
 * Implements Revit's 2D export context to turn one view's annotation lines, polylines and text
 * into a three.js-style JSON scene. Revit calls Start, then OnViewBegin, which records the view,
 * its scale and the file name. For each element, OnElementBegin2D opens an ObjectModel that
 * OnCurve and OnPolylineSegments fill through AddPolyline, and OnElementEnd2D keeps that object
 * only if it got children. Each polyline gets a BufferGeometry holding positions and running
 * distances in millimetres, plus a material shared per pattern and colour, with dashed patterns
 * using the embedded shaders. Finish serializes the scene into the output folder.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using CALDEZAModel;
using Newtonsoft.Json;
using System.IO;

namespace QuavoRia
{
    public class CustomJsonContext2D : IExportContext2D
    {
        /// <summary>
        /// Resets the counter shared by all instances, so the next constructed context gets index 1
        /// and a default file name like "001_&lt;view name&gt;_view2D.json".
        /// </summary>
        public static void ResetFileIndex()
        {
            s_nFileIndex = 0;
        }

        private static int s_nFileIndex = 0;
        private static readonly double[] s_MatrixIdentity = { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };
        /// <summary>
        /// Millimetres per foot; Revit's internal lengths are in feet.
        /// </summary>
        private static readonly double s_dFeet2MM = 304.8;
        /// <summary>
        /// Passes the per-vertex lineDistance attribute to the fragment shader, where it drives the
        /// dash pattern; position and the two matrices are the ones three.js supplies to a
        /// ShaderMaterial.
        /// </summary>
        private static readonly string s_sVertexShader =
@"
attribute float lineDistance;
varying float vLineDistance;
  
void main() {
    vLineDistance = lineDistance;
    vec4 mvPosition = modelViewMatrix * vec4( position, 1.0 );
    gl_Position = projectionMatrix * mvPosition;
}
";
        /// <summary>
        /// Treats the ten vecDashSize entries as one repeating cycle along vLineDistance. A
        /// fragment whose place in the cycle falls in an odd-indexed entry is discarded, so even
        /// entries are drawn dashes and odd entries are gaps. Zero entries add nothing to the
        /// cycle. For sizes 10 and 5, a distance of 22 has remainder 7, which lies in entry 0 and
        /// is drawn; a distance of 12 lies in entry 1 and is dropped.
        /// </summary>
        private static readonly string s_sfragmentShader =
@"
uniform vec3 diffuse;
uniform float opacity;
uniform float vecDashSize[10];
varying float vLineDistance;
  
void main() {
    float totalSize = .0;
    int i = 0;
    for (int i = 0; i < 10; i++) {
        totalSize += vecDashSize[i];
    }
    float modulo = mod(vLineDistance, totalSize );
    for (int i = 0; i < 10; i++) {
        modulo -= vecDashSize[i];
        if (modulo < .0) {
            if ((i / 2) * 2 != i) {
                discard;
            }else{
                break;
            }
        }
    }
    gl_FragColor = vec4( diffuse, opacity );    
}
";

        /// <summary>
        /// AddLog writes nothing unless this is true, and the constructor sets it false.
        /// </summary>
        private bool m_bLog;
        private int m_nLogSpace;
        private Document m_doc;
        private bool m_bFeet2MM;
        private string m_sOutPath;
        private string m_sFileName;

        private string m_sJsonFile;
        private Json4ThreeModel m_model2D;
        private ObjectModel m_currentObject;
        /// <summary>
        /// Materials already created by this context, keyed by line pattern id and colour, so lines
        /// with the same style share one material.
        /// </summary>
        private Dictionary<string, MaterialModel> m_dicColor2Material;
        private View m_currentView;
        private Element m_currentElement;
        private string m_sLogFile = "C:\\CaldeZaExport2D.log";
        /// <summary>
        /// Scale of the current view; dash sizes are multiplied by it when a dashed material is
        /// created.
        /// </summary>
        private double m_dViewScale = 1.0;

        /// <summary>
        /// Each construction advances the shared file index, so contexts created in sequence get
        /// numbered default file names. Lengths are converted from feet to millimetres.
        /// </summary>
        public CustomJsonContext2D(Document doc,   string outPath, string fileName = "")
        {
            m_doc = doc;
            m_bFeet2MM = true;
            m_sOutPath = outPath;
            m_sFileName = fileName;
            ++s_nFileIndex;
            m_bLog = false;
            m_nLogSpace = 0;
            if (m_bLog)
            {
                File.WriteAllText(m_sLogFile, "");
            }
        }
        public string GetOutFile()
        {
            // Stays null until Finish has written a file.
            return m_sJsonFile;
        }
        private void AddLog(string message)
        {
            if (!m_bLog) return;
            // Indentation follows Begin/End pairs: a message containing "End" is written one level
            // shallower, and one containing "Begin" indents the messages after it, so everything
            // between OnElementBegin2D and OnElementEnd2D is nested.
            if (message.Contains("End") && m_nLogSpace > 0)
            {
                --m_nLogSpace;
            }
            var spaces = Enumerable.Repeat("  ", m_nLogSpace).ToArray();
            string space = String.Join("", spaces);
            File.AppendAllText(m_sLogFile, "\n" + space + message);

            if (message.Contains("Begin")) ++m_nLogSpace;
        }

        private string XYZ2String(XYZ pt)
        {
            // Converts to millimetres and prints six decimals; the point (1,0,0) becomes
            // "304.800000,0.000000,0.000000".
            var _pt = m_bFeet2MM ? pt * s_dFeet2MM : pt;
            return _pt.X.ToString("F6") + "," + _pt.Y.ToString("F6") + "," + _pt.Z.ToString("F6");
        }

        private string XYZ2String(List<XYZ> pts)
        {
            string s = "";
            foreach (var pt in pts)
            {
                s += XYZ2String(pt);
                // Every point, including the last, is followed by a comma.
                s += ",";
            }
            return s;
        }

        private List<double> XYZ2List(List<XYZ> pts, bool bSetZ0 = false)
        {
            // Flattens the points into x,y,z triples, matching a position attribute with item size
            // 3; bSetZ0 writes 0 for every z.
            List<double> vecCoords = new List<double>();
            foreach (var pt in pts)
            {
                var _pt = m_bFeet2MM ? pt * s_dFeet2MM : pt;
                vecCoords.Add(_pt.X);
                vecCoords.Add(_pt.Y);
                vecCoords.Add(bSetZ0 ? 0 : _pt.Z);
            }
            return vecCoords;
        }

        private List<double> XYZ2Dis(List<XYZ> pts, bool bSetZ0 = false)
        {
            // Builds the running length from the first point, one value per point: points (0,0,0),
            // (1,0,0) and (1,1,0) in feet give 0, 304.8 and 609.6. With bSetZ0 the z difference is
            // ignored.
            List<double> vecDs = new List<double>();
            double d = 0;
            vecDs.Add(d);
            for (int i = 1; i < pts.Count; ++i)
            {
                XYZ _p = pts[i] - pts[i - 1];
                if (bSetZ0)
                {
                    _p = new XYZ(_p.X, _p.Y, 0);
                }
                var dis = m_bFeet2MM ? s_dFeet2MM : 1;
                d += _p.GetLength() * dis;
                vecDs.Add(d);
            }

            return vecDs;
        }

        /// <summary>
        /// Returns the pattern's segment lengths in millimetres, each raised to at least 1 and
        /// padded with zeros up to ten entries for the shader's fixed-size array. A null element,
        /// or any exception while reading the pattern, gives an empty list, which AddPolyline
        /// treats as a solid line.
        /// </summary>
        private List<double> GetLinePatten(LinePatternElement patternElement)
        {
            if (patternElement == null) return new List<double>();
            try
            {
                var dis = m_bFeet2MM ? s_dFeet2MM : 1;
                var dMinSegLen = 1; //REVIT 的显示限制
                List<double> lst = new List<double>();
                var vec = patternElement.GetLinePattern().GetSegments();

                foreach (var seg in vec)
                {
                    var v = seg.Length * dis;
                    v = Math.Max(v, dMinSegLen);
                    lst.Add(v);
                }
                for (int i = 0; lst.Count < 10 && i < 10; ++i)
                {
                    lst.Add(0);
                }
                return lst;
            }
            catch (Exception)
            {
                return new List<double>();
            }
        }

        /// <summary>
        /// Shifts every distance so the pattern sits symmetrically on the line. With a 10 mm dash,
        /// a 5 mm gap (a cycle of 15) and a 40 mm line, the remainder 10 is not below the dash, so
        /// the shift is 10 + 2.5 - 5 = 7.5, and both ends fall 2.5 mm into a dash. A 35 mm line has
        /// remainder 5 and a shift of (10 - 5) / 2 = 2.5, which leaves 7.5 mm of dash at each end.
        /// Any exception is swallowed.
        /// </summary>
        private void AdjustDashStart(ref GeometryModel geometry, MaterialModel material)
        {
            try
            {
                if (material.type != "ShaderMaterial") return; //  Meterial.LineDashMeterial无需调整

                List<double> lineDistance = geometry.data.attributes.lineDistance.array;
                List<double> vecDashSize = material.uniforms.vecDashSize.value;
                if (lineDistance.Count < 2 || vecDashSize.Count < 2) return;
                var dLength = lineDistance.Last();
                var dLengthCycle = 0.0;
                vecDashSize.ForEach(x => dLengthCycle += x);
                var dRealLength = dLength % dLengthCycle;
                var dStart = vecDashSize.First();
                double dFixLength = 0.0;
                if (dRealLength < dStart)
                {
                    dFixLength = dStart * 0.5 - dRealLength * 0.5;
                }
                else
                {
                    var left = dLengthCycle - dStart;
                    dFixLength = dStart + left * 0.5 - dRealLength * 0.5;
                }
                for (int i = 0; i < lineDistance.Count; ++i)
                {
                    lineDistance[i] += dFixLength;
                }
                geometry.data.attributes.lineDistance.array = lineDistance;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Creates the empty scene and the material cache; every callback that adds geometry or
        /// text relies on these, so Start must run first.
        /// </summary>
        public bool Start()
        {
            AddLog("Start");
            Utils.AddTimeToLog("2D_Start");
            m_model2D = new Json4ThreeModel()
            {
                metadata = Constant.Metadata,
                geometries = new List<GeometryModel>(),
                obj = new ObjectModel()
                {
                    children = new List<ObjectModel>(),
                },
                materials = new List<MaterialModel>(),
                texts = new List<TextModel>()
            };
            m_dicColor2Material = new Dictionary<string, MaterialModel>();
            m_currentView = null;
            m_currentElement = null;

            return true;
        }

        /// <summary>
        /// Always returns false, so the export is never stopped early.
        /// </summary>
        public bool IsCanceled()
        {
            return false;
        }

        public RenderNodeAction OnViewBegin(ViewNode node)
        {
            AddLog("OnViewBegin:" + node.NodeName);

            // A view that cannot be found, or has no positive scale, is not recorded; if no view
            // is recorded, Finish writes nothing.
            var vo = m_doc.GetElement(node.ViewId) as View;
            if (vo != null && vo.Scale > 0)
            {

                m_dViewScale = vo.Scale;

                m_currentView = vo;

                m_model2D.view = new ViewModel()
                {
                    right = Utils.XYZ2Point(vo.RightDirection / s_dFeet2MM, false),
                    up = Utils.XYZ2Point(vo.UpDirection / s_dFeet2MM, false),
                    viewDirection = Utils.XYZ2Point(vo.ViewDirection / s_dFeet2MM, false)
                };
                // A name passed to the constructor is kept; otherwise the name is built from the
                // instance index and the view name, so index 3 gives "003_<view
                // name>_view2D.json".
                if (m_sFileName == "")
                {
                    m_sFileName = s_nFileIndex.ToString("D3") + "_"+ m_currentView.Name + "_view2D.json";
                }

            }

            return RenderNodeAction.Proceed;
        }

        public RenderNodeAction OnCurve(CurveNode node)
        {
            AddLog("OnCurve:" + node.NodeName);
            // Only annotation elements contribute curves; an element without a category yields a
            // null type and is skipped as well.
            var type = m_currentElement.Category?.CategoryType;
            if (type != CategoryType.Annotation)
            {
                return RenderNodeAction.Skip;
            }

            // The curve is tessellated to a point list and drawn with the line properties of its
            // model curve node.
            var pts = node.GetCurve().Tessellate().ToList();

            AddPolyline(pts, ((ModelCurveNode)node).LineProperties);
            return RenderNodeAction.Skip;
        }

        public RenderNodeAction OnElementBegin(ElementId elementId)
        {
            AddLog("OnElementBegin:" + elementId);
            return RenderNodeAction.Proceed;
        }

        public RenderNodeAction OnElementBegin2D(ElementNode node)
        {
            AddLog("OnElementBegin2D:" + node.ElementId);
            // Each element starts a fresh ObjectModel that the line callbacks fill; elements that
            // cannot be found are skipped.
            var e = m_doc.GetElement(node.ElementId);
            if (e == null)
            {
                return RenderNodeAction.Skip;
            }
            m_currentObject = new ObjectModel()
            {
                uuid = e.UniqueId,
                name = e.Name,
                type = "RevitElement",
                children = new List<ObjectModel>(),
                userData = new Dictionary<string, string> { { "IsRevitElement", "true" } }
            };
            m_currentElement = e;
            return RenderNodeAction.Proceed;
        }

        public void OnElementEnd(ElementId elementId)
        {
            AddLog("OnElementEnd:" + elementId);
        }

        public void OnElementEnd2D(ElementNode node)
        {
            AddLog("OnElementEnd2D:" + node.ElementId);
            // An element that produced no lines is dropped from the scene. Its texts are still
            // kept, because OnText adds them to the scene's own text list with the element's id.
            if (m_currentObject.children.Count == 0) return;
            m_model2D.obj.children.Add(m_currentObject);
        }

        public RenderNodeAction OnFaceBegin(FaceNode node)
        {
            AddLog("OnFaceBegin:" + node.NodeName);
            return RenderNodeAction.Proceed;
        }

        public RenderNodeAction OnFaceEdge2D(FaceEdgeNode node)
        {
            AddLog("OnFaceEdge2D:" + node.NodeName);
            return RenderNodeAction.Proceed;
        }

        public void OnFaceEnd(FaceNode node)
        {
            AddLog("OnFaceEnd:" + node.NodeName);
        }

        public RenderNodeAction OnFaceSilhouette2D(FaceSilhouetteNode node)
        {
            AddLog("OnFaceSilhouette2D:" + node.NodeName);
            return RenderNodeAction.Proceed;
        }

        public RenderNodeAction OnInstanceBegin(InstanceNode node)
        {
            AddLog("OnInstanceBegin:" + node.NodeName);
            return RenderNodeAction.Proceed;
        }

        public void OnInstanceEnd(InstanceNode node)
        {
            AddLog("OnInstanceEnd:" + node.NodeName);
        }

        public void OnLight(LightNode node)
        {
            AddLog("OnLight:" + node.NodeName);
        }

        public void OnLineSegment(LineSegment segment)
        {
            AddLog("OnLineSegment:" + segment);
        }

        public RenderNodeAction OnLinkBegin(LinkNode node)
        {
            AddLog("OnLinkBegin:" + node.NodeName);
            return RenderNodeAction.Proceed;
        }

        public void OnLinkEnd(LinkNode node)
        {
            AddLog("OnLinkEnd:" + node.NodeName);
        }

        public void OnMaterial(MaterialNode node)
        {
            AddLog("OnMaterial:" + node.NodeName);
        }

        public RenderNodeAction OnPolyline(PolylineNode node)
        {
            AddLog("OnPolyline:" + node.NodeName);
            return RenderNodeAction.Proceed;
        }

        public void OnPolylineSegments(PolylineSegments segments)
        {
            AddLog("OnPolylineSegments:" + segments);


            // Polyline vertices go through the same AddPolyline path as curves, without the
            // annotation check that OnCurve makes.
            var pts = segments.GetVertices().ToList();

            AddPolyline(pts, segments.LineProperties);
        }

        public void OnPolymesh(PolymeshTopology node)
        {
            AddLog("OnPolymesh:" + node);
        }

        public void OnRPC(RPCNode node)
        {
            AddLog("OnRPC:" + node.NodeName);
        }

        public void OnText(TextNode node)
        {
            AddLog("OnText:" + node.NodeName);


            var text = node.Text;
            // Carriage returns become line feeds so line breaks survive in the output.
            text = text.Replace("\r", "\n");

            double rotation = 0;
            if (m_currentView != null)
            {
               // Rotation is the angle from the text's base direction to the view's right
               // direction, measured in the view plane; text running along the view's right axis
               // gets 0.
               rotation = node.BaseDirection.AngleOnPlaneTo(m_currentView.RightDirection, -m_currentView.ViewDirection);
            }
            var color = node.Color;
            
             // A colour for which Utils.ColorToInt gives 0 is replaced with white; AddPolyline
             // does the same for lines.
             if (Utils.ColorToInt(color) == 0)
            {
                color = new Color(255, 255, 255);
            }

            var vecCenter = Utils.GetTextCenter(node);
            
            // The font height is converted to millimetres regardless of m_bFeet2MM.
            TextModel textModel = new TextModel()
            {
                uuid = "",
                hostId = m_currentElement.UniqueId,
                type = "CSS2DObject",
                content = text,
                color = Utils.ColorToHex(color),
                fontName = node.FontName,
                height = node.FontHeight * s_dFeet2MM,
                point = Utils.XYZ2Point(vecCenter, false),
                rotation = rotation,
                widthFactor = node.WidthScale
            };

            m_model2D.texts.Add(textModel);
        }

        public void OnViewEnd(ElementId elementId)
        {
            AddLog("OnViewEnd:" + elementId);
        }

        public void Finish()
        {
            AddLog("Finish");
            // Without a recorded view, no file is written and GetOutFile keeps returning null.
            if (m_currentView == null)
            {
                Utils.AddTimeToLog("2D_Finish");
                return;
            }
            m_sJsonFile = Path.Combine( m_sOutPath, m_sFileName);
            string s = JsonConvert.SerializeObject(m_model2D, Utils.s_JsonSetting);

            File.WriteAllText( m_sJsonFile, s);
            Utils.AddTimeToLog("2D_View_Finish:" + m_currentView.Name);
        }

        /// <summary>
        /// Adds one Line object to the current element. Its geometry holds positions and running
        /// distances in millimetres, and its material comes from the cache or is created once per
        /// pattern and colour.
        /// </summary>
        private void AddPolyline(List<XYZ> pts, LineProperties properties)
        {
            var strPts = XYZ2String(pts);
            AddLog("  pts:"+ strPts);
            GeometryModel geometry = new GeometryModel()
            {
                uuid = Guid.NewGuid().ToString(),
                type = "BufferGeometry",
                data = new GeometryDataModel()
                {
                    attributes = new AttributeModel()
                    {
                        position = new GeometryBasicModel()
                        {
                            itemSize = 3,
                            type = "Float32Array",
                            normalized = false
                        },
                        lineDistance = new GeometryBasicModel()
                        {
                            itemSize = 1,
                            type = "Float32Array",
                            normalized = false
                        }
                    }
                }
            };
            geometry.data.attributes.position.array = XYZ2List(pts);
            geometry.data.attributes.lineDistance.array = XYZ2Dis(pts);

            m_model2D.geometries.Add(geometry);

            var color = properties.Color;
            int nColor = Utils.ColorToInt(color);
            var vecColor = Utils.ColorToListInt(color);

            if (nColor == 0)
            {
                nColor = Utils.ColorToInt(new Color(255, 255, 255));
                vecColor = Utils.ColorToListInt(new Color(255, 255, 255));
            }
            // Lines with the same pattern id and colour map to one key and share one material,
            // including its scaled dash sizes.
            var key = string.Format("{0}-{1}", properties.PatternId, nColor);
            MaterialModel material = null;
            if (m_dicColor2Material.ContainsKey(key))
            {
                material = m_dicColor2Material[key];
            }
            else
            {
                var e = m_doc.GetElement(properties.PatternId);

                var vecDashSize = GetLinePatten(e as LinePatternElement);
                // An empty dash list means there is no pattern or it could not be read, so the
                // line gets a plain solid material.
                if (vecDashSize == null || vecDashSize.Count == 0)
                {

                    material = new MaterialModel()
                    {
                        uuid = Guid.NewGuid().ToString(),
                        type = "LineBasicMaterial",
                        color = nColor
                    };
                }
                else
                {
                    // Dash sizes are multiplied by the view scale, so at scale 100 a 3 mm segment
                    // becomes 300 mm.
                    for (int i = 0; i < vecDashSize.Count; ++i)
                    {
                        vecDashSize[i] *= m_dViewScale;
                    }
                    Uniforms uniforms = new Uniforms()
                    {
                        diffuse = new UniformValue<List<int>>() { value = vecColor },
                        opacity = new UniformValue<double>() { value = 1 },
                        vecDashSize = new UniformValue<List<double>>() { value = vecDashSize }
                    };

                    material = new MaterialModel()
                    {
                        uuid = Guid.NewGuid().ToString(),
                        name = e.Name,
                        type = "ShaderMaterial",
                        uniforms = uniforms,
                        vertexShader = s_sVertexShader,
                        fragmentShader = s_sfragmentShader
                    };
                }

                m_model2D.materials.Add(material);
                m_dicColor2Material.Add(key, material);
            }

            // Runs once the material is known, because the shift depends on its dash sizes; solid
            // materials are left unchanged.
            AdjustDashStart(ref geometry, material);

            var obj = new ObjectModel()
            {
                uuid = Guid.NewGuid().ToString(),
                type = "Line",
                geometry = geometry.uuid,
                material = material.uuid
            };
            // Relies on OnElementBegin2D having set m_currentObject for the element being
            // exported.
            m_currentObject.children.Add(obj);
        }
    }
}
