// Stand-in for Revit's API (Autodesk.Revit.UI, Autodesk.Revit.UI.Selection): just what the add-in and the example host call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;
using Autodesk.Revit.DB;
using Application = Autodesk.Revit.ApplicationServices.Application;

namespace Autodesk.Revit.DB
{
    public class ElementSet : IEnumerable<Element>
    {
        private readonly List<Element> m_elements = new List<Element>();
        public int Size => m_elements.Count;
        public bool IsEmpty => m_elements.Count == 0;
        public bool Insert(Element element)
        {
            if (m_elements.Contains(element)) return false;
            m_elements.Add(element);
            return true;
        }
        public IEnumerator<Element> GetEnumerator() => m_elements.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => m_elements.GetEnumerator();
    }
}

namespace Autodesk.Revit.UI.Selection
{
    public class Selection
    {
        private List<ElementId> m_ids = new List<ElementId>();
        public ICollection<ElementId> GetElementIds() => new List<ElementId>(m_ids);
        public void SetElementIds(ICollection<ElementId> elementIds)
        {
            m_ids = elementIds.ToList();
        }
    }
}

namespace Autodesk.Revit.UI
{
    public enum Result
    {
        Failed = -1,
        Succeeded = 0,
        Cancelled = 1
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application)
        {
            Application = application;
        }
        public UIApplication Application { get; }
    }

    public class UIApplication
    {
        public UIApplication(Application application)
        {
            Application = application;
        }
        public Application Application { get; }
        public UIDocument ActiveUIDocument { get; set; }
    }

    public class UIDocument
    {
        public UIDocument(Document document)
        {
            Document = document;
        }
        public Document Document { get; }
        public Selection.Selection Selection { get; } = new Selection.Selection();
        /// <summary>The elements last zoomed to, for the host.</summary>
        internal ICollection<ElementId> ShownElementIds { get; private set; } = new List<ElementId>();

        public void ShowElements(ICollection<ElementId> elementIds)
        {
            ShownElementIds = elementIds.ToList();
        }
        public void ShowElements(ElementId elementId)
        {
            ShowElements(new List<ElementId> { elementId });
        }
        public void RefreshActiveView()
        {
            // Nothing is drawn by the stand-in.
        }
    }

    public static class TaskDialog
    {
        public static void Show(string title, string mainInstruction)
        {
            System.Windows.Forms.MessageBox.Show(mainInstruction, title);
        }
    }

    public class UIControlledApplication
    {
        private readonly List<string> m_tabs = new List<string>();

        public UIControlledApplication(Application application)
        {
        }
        /// <summary>The panels OnStartup made, in order, for the host to show.</summary>
        public IList<RibbonPanel> Panels { get; } = new List<RibbonPanel>();

        public void CreateRibbonTab(string tabName)
        {
            if (m_tabs.Contains(tabName))
            {
                throw new Autodesk.Revit.Exceptions.ArgumentException("Tab " + tabName + " already exists.");
            }
            m_tabs.Add(tabName);
        }
        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            if (!m_tabs.Contains(tabName))
            {
                throw new Autodesk.Revit.Exceptions.ArgumentException("Tab " + tabName + " does not exist.");
            }
            var panel = new RibbonPanel(panelName);
            Panels.Add(panel);
            return panel;
        }
    }

    public class RibbonPanel
    {
        internal RibbonPanel(string name)
        {
            Name = name;
        }
        public string Name { get; }
        public IList<RibbonItem> Items { get; } = new List<RibbonItem>();

        public RibbonItem AddItem(PushButtonData itemData)
        {
            var button = new PushButton(itemData);
            Items.Add(button);
            return button;
        }
    }

    public class PushButtonData
    {
        public PushButtonData(string name, string text, string assemblyName, string className)
        {
            Name = name; Text = text; AssemblyName = assemblyName; ClassName = className;
        }
        public string Name { get; }
        public string Text { get; set; }
        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
    }

    public class RibbonItem
    {
        public string Name { get; internal set; }
        public string ItemText { get; set; }
    }

    public class PushButton : RibbonItem
    {
        internal PushButton(PushButtonData data)
        {
            Name = data.Name; ItemText = data.Text;
            AssemblyName = data.AssemblyName; ClassName = data.ClassName;
        }
        public string AssemblyName { get; }
        public string ClassName { get; }
        public BitmapImage LargeImage { get; set; }
    }
}
