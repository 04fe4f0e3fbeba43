// Stand-in for Revit's API (Autodesk.Revit.DB elements, categories, collectors): just what the add-in calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Autodesk.Revit.DB
{
    public class ElementId : IEquatable<ElementId>
    {
        public ElementId(int id)
        {
            IntegerValue = id;
        }
        public ElementId(BuiltInCategory category) : this((int)category) { }
        public int IntegerValue { get; }
        public static ElementId InvalidElementId => new ElementId(-1);
        public bool Equals(ElementId other) => !ReferenceEquals(other, null) && other.IntegerValue == IntegerValue;
        public override bool Equals(object obj) => Equals(obj as ElementId);
        public override int GetHashCode() => IntegerValue;
        public override string ToString() => IntegerValue.ToString();
        public static bool operator ==(ElementId a, ElementId b) => ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        public static bool operator !=(ElementId a, ElementId b) => !(a == b);
    }

    public class Element
    {
        internal readonly List<Parameter> m_params = new List<Parameter>();
        internal readonly Dictionary<Guid, Entity> m_entities = new Dictionary<Guid, Entity>();
        internal ElementId m_typeId = ElementId.InvalidElementId;
        internal ElementId m_materialId = ElementId.InvalidElementId;
        // The element this one belongs to (a door's wall, a sketch line's ramp): deleted with it.
        internal ElementId m_ownerId = ElementId.InvalidElementId;
        internal bool m_inSketch;
        // The entry of the model file the element was read from; Save writes it back.
        internal Newtonsoft.Json.Linq.JObject m_source;
        // Geometry as the loader or DirectShape.SetShape built it; profiles kept for the image export.
        internal List<GeometryObject> Shape = new List<GeometryObject>();
        internal List<List<XYZ>> m_profiles = new List<List<XYZ>>();

        public ElementId Id { get; internal set; } = ElementId.InvalidElementId;
        public string UniqueId { get; internal set; }
        public string Name { get; internal set; } = "";
        public Category Category { get; internal set; }
        public Document Document { get; internal set; }
        public ElementId LevelId { get; internal set; } = ElementId.InvalidElementId;
        public Location Location { get; internal set; }
        /// <summary>
        /// Always invalid here, so no element belongs to a group, unlike Revit, which gives the id
        /// of the containing group.
        /// </summary>
        public ElementId GroupId => ElementId.InvalidElementId;
        public ElementId OwnerViewId { get; internal set; } = ElementId.InvalidElementId;

        public ElementId GetTypeId() => m_typeId;

        /// <summary>The types of the same class and category as this element's type.</summary>
        public ICollection<ElementId> GetValidTypes()
        {
            Element type = Document.GetElement(m_typeId);
            if (type == null) return new List<ElementId>();
            return Document.Elements.Where(e => e.GetType() == type.GetType() && e.Category == type.Category).Select(e => e.Id).ToList();
        }

        /// <summary>
        /// Revit returns a ParameterSet here; this stub gives a new list of the element's
        /// parameters.
        /// </summary>
        public IList<Parameter> Parameters => m_params.ToList();
        public ParameterMap ParametersMap => new ParameterMap(m_params);

        public Parameter LookupParameter(string name) => m_params.FirstOrDefault(p => p.Definition.Name == name);

        public Parameter get_Parameter(Definition definition)
        {
            var ext = definition as ExternalDefinition;
            if (ext != null)
            {
                return m_params.FirstOrDefault(p => p.Definition is ExternalDefinition d && d.GUID == ext.GUID);
            }
            // Falls back to a lookup by name, which Revit's get_Parameter does not do.
            return m_params.FirstOrDefault(p => p.Definition == definition) ?? LookupParameter(definition.Name);
        }

        public bool IsHidden(View view) => view.m_hiddenElements.Contains(Id);

        /// <summary>
        /// The Options are ignored, unlike Revit, where detail level and view change the geometry
        /// returned.
        /// </summary>
        public GeometryElement get_Geometry(Options options) => Shape.Count == 0 ? null : new GeometryElement(Shape);

        public void SetEntity(Entity entity)
        {
            Guid g = entity.Schema.GUID;
            Entity old;
            bool had = m_entities.TryGetValue(g, out old);
            m_entities[g] = entity;
            Document?.Record(() => { if (had) m_entities[g] = old; else m_entities.Remove(g); });
        }

        public Entity GetEntity(Schema schema)
        {
            Entity e;
            return m_entities.TryGetValue(schema.GUID, out e) ? e : new Entity();
        }

        internal Parameter AddParameter(Definition definition, StorageType storage, object value = null, bool readOnly = false)
        {
            var p = new Parameter(this, definition, storage) { m_value = value, IsReadOnly = readOnly };
            m_params.Add(p);
            return p;
        }
    }

    public class ElementType : Element
    {
    }

    public class FamilySymbol : ElementType
    {
    }

    /// <summary>
    /// FindInserts ignores all four flags and returns only the family instances owned by this host,
    /// unlike Revit, where the flags add rectangular openings, shadows and embedded walls.
    /// </summary>
    public class HostObject : Element
    {
        /// <summary>The elements hosted by this one (doors and windows in a wall).</summary>
        public IList<ElementId> FindInserts(bool addRectOpenings, bool includeShadows, bool includeEmbeddedWalls, bool includeSharedEmbeddedInserts) =>
            Document.Elements.Where(e => e is FamilyInstance && e.m_ownerId == Id).Select(e => e.Id).ToList();
    }

    public class Wall : HostObject
    {
    }

    public class Floor : HostObject
    {
    }

    public class FamilyInstance : Element
    {
        public FamilySymbol Symbol => Document.GetElement(m_typeId) as FamilySymbol;
    }

    public class Level : Element
    {
        public double Elevation { get; internal set; }
    }

    public class Material : Element
    {
        /// <summary>
        /// Color and Transparency are internal here, unlike Revit, where both are public on
        /// Material.
        /// </summary>
        internal Color Color { get; set; } = new Color(128, 128, 128);
        internal int Transparency { get; set; }
        public ElementId AppearanceAssetId { get; internal set; } = ElementId.InvalidElementId;
    }

    public class CurveElement : Element
    {
        internal ElementId m_lineStyleId = ElementId.InvalidElementId;
    }

    public class ModelLine : CurveElement
    {
    }

    public class DetailLine : CurveElement
    {
    }

    /// <summary>A text in a view at its location point, its baseline along the x axis.</summary>
    public class TextNote : Element
    {
        internal string m_text;
        internal double m_width;
        internal double m_height;
        internal HorizontalTextAlignment m_alignment;
    }

    public class TextNoteType : ElementType
    {
    }

    /// <summary>A line style: its own category carries colour and pattern.</summary>
    public class GraphicsStyle : Element
    {
        internal Category m_category;
    }

    public class FilledRegion : Element
    {
        internal List<CurveLoop> m_boundaries = new List<CurveLoop>();
        public IList<CurveLoop> GetBoundaries() => m_boundaries;
    }

    public class DirectShape : Element
    {
        public static DirectShape CreateElement(Document document, ElementId categoryId)
        {
            var ds = new DirectShape { Category = document.Settings.Categories.Find(categoryId) };
            document.AddElement(ds);
            return ds;
        }

        public void SetShape(IList<GeometryObject> shape)
        {
            Shape = shape.ToList();
        }
    }

    public class SketchPlane : Element
    {
        /// <summary>
        /// The plane is ignored, so the sketch plane carries no geometry, unlike Revit's, which
        /// keeps its plane.
        /// </summary>
        public static SketchPlane Create(Document document, Plane plane)
        {
            var sp = new SketchPlane();
            document.AddElement(sp);
            return sp;
        }
    }

    public class Family : Element
    {
    }

    public abstract class Location
    {
    }

    public class LocationPoint : Location
    {
        public XYZ Point { get; internal set; }
        public double Rotation { get; internal set; }
    }

    public class LocationCurve : Location
    {
        public Curve Curve { get; internal set; }
    }

    public class Category
    {
        internal Category(int id, string name, CategoryType type)
        {
            Id = new ElementId(id);
            Name = name;
            CategoryType = type;
        }
        public ElementId Id { get; }
        public string Name { get; }
        public CategoryType CategoryType { get; }
        internal Color m_lineColor = new Color(0, 0, 0);
        internal ElementId m_linePatternId = ElementId.InvalidElementId;
    }

    public class CategoryNameMap : IEnumerable<Category>
    {
        internal readonly List<Category> m_items = new List<Category>();
        public Category this[string name] => m_items.FirstOrDefault(c => c.Name == name);
        public IEnumerator<Category> GetEnumerator() => m_items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => m_items.GetEnumerator();
    }

    /// <summary>One category per BuiltInCategory the add-in names or casts, with Chinese names.</summary>
    public class Categories : CategoryNameMap
    {
        /// <summary>
        /// Only these categories exist, so a built-in category missing here gives null, while
        /// Revit's Categories holds all of the document's top-level categories.
        /// </summary>
        internal Categories()
        {
            Add(-2000011, "墙"); Add(-2000014, "窗"); Add(-2000023, "门"); Add(-2000032, "楼板");
            Add(-2000051, "线", CategoryType.Annotation); Add(-2000120, "楼梯"); Add(-2000126, "栏杆扶手"); Add(-2000151, "常规模型");
            Add(-2000160, "房间"); Add(-2000180, "坡道"); Add(-2000240, "标高", CategoryType.Annotation);
            Add(-2000300, "文字注释", CategoryType.Annotation); Add(-2001330, "结构柱"); Add(-2001350, "专用设备");
            Add(-2002000, "详图项目", CategoryType.Annotation); Add(-2008044, "管道"); Add(-2008055, "管道附件"); Add(-2001160, "卫浴装置");
            Add(-2001140, "机械设备"); Add(-2008099, "喷头"); Add(-2008013, "风道末端"); Add(-2001120, "照明设备");
            Add(-2001060, "电气装置"); Add(-2008085, "火警设备"); Add(-2001040, "电气设备");
        }

        private void Add(int id, string name, CategoryType type = CategoryType.Model) => m_items.Add(new Category(id, name, type));

        public Category this[BuiltInCategory category] => Find(new ElementId(category));

        public Category get_Item(string name) => this[name];

        internal Category Find(ElementId id) => m_items.FirstOrDefault(c => c.Id == id);
    }

    public class Settings
    {
        public Categories Categories { get; } = new Categories();
    }

    public class ElementCategoryFilter
    {
        internal readonly ElementId m_id;
        public ElementCategoryFilter(BuiltInCategory category)
        {
            m_id = new ElementId(category);
        }
    }

    public class FilteredElementCollector : IEnumerable<Element>
    {
        private IEnumerable<Element> m_items;

        public FilteredElementCollector(Document document)
        {
            m_items = document.Elements.ToList();
        }

        /// <summary>The elements visible in the view: model elements not hidden, plus the view's own.</summary>
        public FilteredElementCollector(Document document, ElementId viewId)
        {
            View view = (View)document.GetElement(viewId);
            m_items = document.Elements.Where(e => view.Shows(e)).ToList();
        }

        public FilteredElementCollector OfCategory(BuiltInCategory category) => WherePasses(new ElementCategoryFilter(category));
        public FilteredElementCollector OfClass(Type type) => Where(type.IsInstanceOfType);
        public FilteredElementCollector WherePasses(ElementCategoryFilter filter) => Where(e => e.Category != null && e.Category.Id == filter.m_id);
        public FilteredElementCollector WhereElementIsNotElementType() => Where(e => !(e is ElementType));

        private FilteredElementCollector Where(Func<Element, bool> passes)
        {
            m_items = m_items.Where(passes).ToList();
            return this;
        }

        public IList<Element> ToElements() => m_items.ToList();
        public IEnumerator<Element> GetEnumerator() => m_items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => m_items.GetEnumerator();
    }
}
