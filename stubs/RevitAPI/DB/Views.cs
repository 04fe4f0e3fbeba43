// Stand-in for Revit's API (Autodesk.Revit.DB views, Autodesk.Revit.DB.Architecture rooms): just what the add-in calls.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class View : Element
    {
        internal readonly HashSet<ElementId> m_hiddenElements = new HashSet<ElementId>();
        internal readonly HashSet<ElementId> m_hiddenCategories = new HashSet<ElementId>();
        internal readonly HashSet<ElementId> m_tempHidden = new HashSet<ElementId>();

        public int Scale { get; internal set; }
        public XYZ ViewDirection { get; internal set; } = XYZ.BasisZ;
        public XYZ RightDirection { get; internal set; } = XYZ.BasisX;
        public XYZ UpDirection { get; internal set; } = XYZ.BasisY;
        internal XYZ Origin { get; set; } = XYZ.Zero;
        public bool IsTemplate { get; internal set; }
        public Level GenLevel => Document.GetElement(LevelId) as Level;
        public bool CropBoxActive { get; internal set; }

        public bool IsTemporaryHideIsolateActive() => m_tempHidden.Count > 0;

        public bool GetCategoryHidden(ElementId categoryId) => m_hiddenCategories.Contains(categoryId);

        /// <summary>Model elements that are not hidden here, plus the view's own detail elements.</summary>
        internal virtual bool Shows(Element e)
        {
            if (e.OwnerViewId == Id) return true;
            if (e.OwnerViewId != ElementId.InvalidElementId || e is ElementType || e is View || e.m_inSketch) return false;
            if (e.Category == null || e.Category.CategoryType != CategoryType.Model) return false;
            return !m_hiddenElements.Contains(e.Id) && !m_tempHidden.Contains(e.Id) && !m_hiddenCategories.Contains(e.Category.Id);
        }
    }

    public class View3D : View
    {
        public bool IsSectionBoxActive { get; internal set; }
    }

    public class ViewPlan : View
    {
    }

    public class ViewSection : View
    {
    }

    public class ViewSheet : View
    {
        internal override bool Shows(Element e) => e.OwnerViewId == Id;
    }

    public class BoundarySegment
    {
        internal Curve m_curve;
        public ElementId ElementId { get; internal set; } = ElementId.InvalidElementId;
        public Curve GetCurve() => m_curve;
    }

    public class SpatialElementBoundaryOptions
    {
    }
}

namespace Autodesk.Revit.DB.Architecture
{
    public class Room : Element
    {
        internal List<List<BoundarySegment>> m_boundaries = new List<List<BoundarySegment>>();
        public Level Level => Document.GetElement(LevelId) as Level;

        /// <summary>
        /// The options are ignored, so each call gives the same loops, while in Revit they choose
        /// where the boundary lies, such as wall finish or wall center.
        /// </summary>
        public IList<IList<BoundarySegment>> GetBoundarySegments(SpatialElementBoundaryOptions options) =>
            m_boundaries.Select(l => (IList<BoundarySegment>)l.ToList()).ToList();
    }
}

namespace Autodesk.Revit.DB.Structure
{
    // Named by the add-in's using directive; nothing in it is called.
    public enum StructuralType
    {
    }
}
