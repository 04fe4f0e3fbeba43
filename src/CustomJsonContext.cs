using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Visual;
using System;
using System.Collections.Generic;
using System.Linq;
using CALDEZAModel;
using Newtonsoft.Json;
using System.IO;

namespace QuavoRia
{
    /// <summary>
    /// Collects a 3D view's elements as meshes into a three.js-style JSON model and writes it,
    /// together with the levels, in Finish.
    /// </summary>
    public class CustomJsonContext : IExportContext
    {
        /// <summary>
        /// Revit internal lengths are feet; 1 ft = 304.8 mm.
        /// </summary>
        private static readonly double s_dFeet2MM = 304.8;
        /// <summary>
        /// The rooms take progress up to 10 before this export, the 2D views start at 70 after it.
        /// </summary>
        private static readonly int s_nProgressStart = 10;
        private static readonly int s_nProgressEnd = 70;

        private Document m_doc;
        private string m_sPath;
        private bool m_bIsRvt;
        private bool m_bInstanceChecked;
        private bool m_bTypeChecked;
        private Action<int, string> m_actionUpdate;

        private Json4ThreeModel m_model;
        /// <summary>
        /// The document and the transform of the link or instance being walked are on top.
        /// </summary>
        private Stack<Document> m_stackDoc;
        private Stack<Transform> m_stackTransform;
        private Dictionary<string, MaterialModel> m_dicMaterial;
        private MaterialModel m_currentMaterial;
        private ObjectModel m_currentObject;
        /// <summary>
        /// The current element's meshes, one geometry per material uuid.
        /// </summary>
        private Dictionary<string, GeometryModel> m_dicGeometry;
        private Autodesk.Revit.DB.ExtensibleStorage.Schema m_schema;
        private int m_nElementCount;
        private int m_nElementAll;
        private int m_nPercent;

        /// <summary>
        /// The files written by Finish; the 2D export adds its files after them.
        /// </summary>
        public List<string> jsonFiles;
        /// <summary>
        /// The texture images copied beside the model.
        /// </summary>
        public List<string> TextureImage;

        public CustomJsonContext(Document doc, string path, bool isrvt, bool instancechecked, bool typechecked, Action<int, string> actionUpdate)
        {
            m_doc = doc;
            m_sPath = path;
            m_bIsRvt = isrvt;
            m_bInstanceChecked = instancechecked;
            m_bTypeChecked = typechecked;
            m_actionUpdate = actionUpdate;
            jsonFiles = new List<string>();
            TextureImage = new List<string>();
        }

        public bool Start()
        {
            Utils.AddTimeToLog("3D_Start");
            if (m_actionUpdate != null)
            {
                m_actionUpdate(s_nProgressStart, "开始导出三维模型...");
            }
            m_model = new Json4ThreeModel()
            {
                metadata = Constant.Metadata,
                geometries = new List<GeometryModel>(),
                obj = new ObjectModel()
                {
                    children = new List<ObjectModel>(),
                },
                materials = new List<MaterialModel>(),
                // The global attributes as they are stored in the document.
                globalParams = new List<GlobalParamModel>()
                {
                    UI.View.BasicAttributeDialog.getGlobalParamtersFromDocument(m_doc),
                    UI.View.ElectricDialog.getGlobalParamtersFromDocument(m_doc)
                }
            };
            m_stackDoc = new Stack<Document>();
            m_stackDoc.Push(m_doc);
            m_stackTransform = new Stack<Transform>();
            m_stackTransform.Push(Transform.Identity);
            m_dicMaterial = new Dictionary<string, MaterialModel>();
            m_currentMaterial = null;
            m_currentObject = null;
            m_schema = Utils.GetCustomSchema();
            m_nElementCount = 0;
            m_nElementAll = 0;
            m_nPercent = s_nProgressStart;

            return true;
        }

        public bool IsCanceled()
        {
            return false;
        }

        public RenderNodeAction OnViewBegin(ViewNode node)
        {
            m_nElementAll = new FilteredElementCollector(m_doc, node.ViewId).ToElements().Count;
            return RenderNodeAction.Proceed;
        }

        public void OnViewEnd(ElementId elementId)
        {
        }

        public RenderNodeAction OnElementBegin(ElementId elementId)
        {
            ++m_nElementCount;
            UpdateProgress();

            m_currentObject = null;
            Element e = m_stackDoc.Peek().GetElement(elementId);
            if (e == null)
            {
                return RenderNodeAction.Skip;
            }
            m_currentObject = GetObjectModel(e);
            m_dicGeometry = new Dictionary<string, GeometryModel>();
            return RenderNodeAction.Proceed;
        }

        public void OnElementEnd(ElementId elementId)
        {
            // Null after a skipped element, and for a link instance whose linked elements ended
            // inside it.
            if (m_currentObject == null) return;
            foreach (var pair in m_dicGeometry)
            {
                m_model.geometries.Add(pair.Value);
                m_currentObject.children.Add(new ObjectModel()
                {
                    uuid = Guid.NewGuid().ToString(),
                    type = "Mesh",
                    geometry = pair.Value.uuid,
                    material = pair.Key
                });
            }
            // Elements with no exported mesh are left out of the scene tree.
            if (m_currentObject.children.Count > 0)
            {
                m_model.obj.children.Add(m_currentObject);
            }
            m_currentObject = null;
        }

        public RenderNodeAction OnFaceBegin(FaceNode node)
        {
            return RenderNodeAction.Proceed;
        }

        public void OnFaceEnd(FaceNode node)
        {
        }

        public RenderNodeAction OnInstanceBegin(InstanceNode node)
        {
            m_stackTransform.Push(m_stackTransform.Peek().Multiply(node.GetTransform()));
            return RenderNodeAction.Proceed;
        }

        public void OnInstanceEnd(InstanceNode node)
        {
            m_stackTransform.Pop();
        }

        public RenderNodeAction OnLinkBegin(LinkNode node)
        {
            // Element and material ids inside a link belong to the linked document.
            m_stackDoc.Push(node.GetDocument());
            m_stackTransform.Push(m_stackTransform.Peek().Multiply(node.GetTransform()));
            return RenderNodeAction.Proceed;
        }

        public void OnLinkEnd(LinkNode node)
        {
            m_stackDoc.Pop();
            m_stackTransform.Pop();
        }

        public void OnRPC(RPCNode node)
        {
        }

        public void OnLight(LightNode node)
        {
        }

        public void OnMaterial(MaterialNode node)
        {
            int nColor = Utils.ColorToInt(node.Color);
            // One material per document material and colour.
            var key = string.Format("{0}-{1}-{2}", m_stackDoc.Peek().Title, node.MaterialId, nColor);
            if (m_dicMaterial.TryGetValue(key, out m_currentMaterial))
            {
                return;
            }
            Material material = m_stackDoc.Peek().GetElement(node.MaterialId) as Material;
            double opacity = 1 - node.Transparency;
            m_currentMaterial = new MaterialModel()
            {
                uuid = Guid.NewGuid().ToString(),
                name = material != null ? material.Name : node.NodeName,
                type = "MeshPhongMaterial",
                color = nColor,
                opacity = opacity,
                transparent = opacity < 1,
                map = GetTexture(material)
            };
            m_model.materials.Add(m_currentMaterial);
            m_dicMaterial.Add(key, m_currentMaterial);
        }

        public void OnPolymesh(PolymeshTopology node)
        {
            GeometryModel geometry;
            if (!m_dicGeometry.TryGetValue(m_currentMaterial.uuid, out geometry))
            {
                geometry = new GeometryModel()
                {
                    uuid = Guid.NewGuid().ToString(),
                    type = "BufferGeometry",
                    data = new GeometryDataModel()
                    {
                        attributes = new AttributeModel()
                        {
                            position = NewAttribute(3, "Float32Array"),
                            normal = NewAttribute(3, "Float32Array"),
                            uv = NewAttribute(2, "Float32Array")
                        },
                        index = NewAttribute(1, "Uint32Array")
                    }
                };
                m_dicGeometry.Add(m_currentMaterial.uuid, geometry);
            }
            var attributes = geometry.data.attributes;
            var index = geometry.data.index.array;
            Transform transform = m_stackTransform.Peek();
            int nBase = attributes.position.array.Count / 3;

            IList<XYZ> pts = node.GetPoints();
            IList<XYZ> normals = node.GetNormals();
            IList<UV> uvs = node.GetUVs();
            IList<PolymeshFacet> facets = node.GetFacets();

            // Normals come one per point, one for the whole face or one per facet; a facet's
            // normal is given to its three points.
            XYZ[] ptNormals = new XYZ[pts.Count];
            for (int i = 0; i < pts.Count; ++i)
            {
                ptNormals[i] = normals[node.DistributionOfNormals == DistributionOfNormals.AtEachPoint ? i : 0];
            }
            if (node.DistributionOfNormals == DistributionOfNormals.OnEachFacet)
            {
                for (int i = 0; i < facets.Count; ++i)
                {
                    ptNormals[facets[i].V1] = ptNormals[facets[i].V2] = ptNormals[facets[i].V3] = normals[i];
                }
            }

            for (int i = 0; i < pts.Count; ++i)
            {
                AddPoint(attributes.position.array, Utils.XYZ2Point(transform.OfPoint(pts[i])));
                AddPoint(attributes.normal.array, Utils.XYZ2Point(transform.OfVector(ptNormals[i]).Normalize() / s_dFeet2MM));
                attributes.uv.array.Add(uvs[i].U);
                attributes.uv.array.Add(uvs[i].V);
            }

            // A mirroring transform turns the facets inside out, so their order is reversed.
            bool bMirror = transform.Determinant < 0;
            foreach (var facet in facets)
            {
                index.Add(nBase + facet.V1);
                index.Add(nBase + (bMirror ? facet.V3 : facet.V2));
                index.Add(nBase + (bMirror ? facet.V2 : facet.V3));
            }
        }

        public void Finish()
        {
            string strFolder = Path.GetDirectoryName(m_sPath);
            string strName = Path.GetFileNameWithoutExtension(m_sPath);

            string strModelFile = Path.Combine(strFolder, strName + ".json");
            File.WriteAllText(strModelFile, JsonConvert.SerializeObject(m_model, Utils.s_JsonSetting));
            jsonFiles.Add(strModelFile);

            // The levels from the lowest up, elevations in millimetres.
            var levels = new FilteredElementCollector(m_doc).OfClass(typeof(Level)).Cast<Level>()
                .OrderBy(e => e.Elevation)
                .Select(e => new { uuid = e.UniqueId, name = e.Name, elevation = e.Elevation * s_dFeet2MM })
                .ToList();
            string strFloorFile = Path.Combine(strFolder, strName + "_floor.json");
            File.WriteAllText(strFloorFile, JsonConvert.SerializeObject(levels, Utils.s_JsonSetting));
            jsonFiles.Add(strFloorFile);

            Utils.AddTimeToLog("3D_Finish");
        }

        /// <summary>
        /// Element data: the object that ExportRoomLikeInfo stored on its solids, else one built
        /// from the element, with the location that AddRampLocation stored if there is one.
        /// </summary>
        private ObjectModel GetObjectModel(Element e)
        {
            ObjectModel obj = null;
            string strLocation = "";
            Entity entity = e.GetEntity(m_schema);
            if (entity.IsValid())
            {
                string strObject = entity.Get<string>("dataObjectModel");
                if (!string.IsNullOrEmpty(strObject))
                {
                    obj = JsonConvert.DeserializeObject<ObjectModel>(strObject, Utils.s_JsonSetting);
                }
                strLocation = entity.Get<string>("dataLocation");
            }
            if (obj == null)
            {
                obj = new ObjectModel()
                {
                    name = Utils.GetDescription4Element(e, m_bIsRvt),
                    userData = Utils.GetUserData(m_bIsRvt, m_bInstanceChecked, m_bTypeChecked, e),
                    location = string.IsNullOrEmpty(strLocation) ? Utils.GetElementLocation(e)
                        : JsonConvert.DeserializeObject<CALDEZAModel.Location>(strLocation, Utils.s_JsonSetting),
                    releatedObj = Utils.GetReleatedObj(e, m_stackDoc.Peek())
                };
            }
            obj.uuid = e.UniqueId;
            obj.type = "RevitElement";
            obj.children = new List<ObjectModel>();
            return obj;
        }

        /// <summary>
        /// Copies the bitmap of the material's appearance into the output folder and returns its
        /// file name; null when there is none or the file is not found.
        /// </summary>
        private string GetTexture(Material material)
        {
            if (material == null || material.AppearanceAssetId == ElementId.InvalidElementId) return null;
            var appearance = m_stackDoc.Peek().GetElement(material.AppearanceAssetId) as AppearanceAssetElement;
            if (appearance == null) return null;
            Asset asset = appearance.GetRenderingAsset();
            // The path may list several files separated by '|'.
            string strBitmap = Utils.GetAssetValueByKey(asset, "unifiedbitmap_Bitmap");
            if (strBitmap == string.Empty) return null;
            List<string> files = Utils.GetTexturePath(strBitmap.Split('|').ToList());
            if (files.Count == 0) return null;
            TextureImage.AddRange(Utils.CopyTextureImage(files, Path.GetDirectoryName(m_sPath)));
            // CopyTextureImage names the copy without spaces.
            return Path.GetFileName(files[0]).Replace(" ", "");
        }

        private void UpdateProgress()
        {
            if (m_actionUpdate == null || m_nElementAll == 0) return;
            // Elements of linked documents are counted too, so the count is held to the total.
            int nCount = Math.Min(m_nElementCount, m_nElementAll);
            int nPercent = (s_nProgressEnd - s_nProgressStart) * nCount / m_nElementAll + s_nProgressStart;
            // Reported only when the percentage moves, so the dialog is not repainted per element.
            if (nPercent == m_nPercent) return;
            m_nPercent = nPercent;
            m_actionUpdate(nPercent, string.Format("导出三维模型:（{0}/{1}）", nCount, m_nElementAll));
            System.Windows.Forms.Application.DoEvents();
        }

        private static GeometryBasicModel NewAttribute(int itemSize, string type)
        {
            return new GeometryBasicModel()
            {
                itemSize = itemSize,
                type = type,
                normalized = false,
                array = new List<double>()
            };
        }

        private static void AddPoint(List<double> array, CALDEZAModel.Point pt)
        {
            array.Add(pt.X);
            array.Add(pt.Y);
            array.Add(pt.Z);
        }
    }
}
