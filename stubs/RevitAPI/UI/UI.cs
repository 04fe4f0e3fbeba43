// Stand-in for Revit's API (Autodesk.Revit.UI, Autodesk.Revit.UI.Selection): just what the add-in and the example host call.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;
using Autodesk.Revit.DB;
using Application = Autodesk.Revit.ApplicationServices.Application;

namespace Autodesk.Revit.DB
{
    public class ElementSet
    {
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

        public void ShowElements(ICollection<ElementId> elementIds)
        {
            // Nothing is drawn by the stand-in, so there is no view to zoom.
        }
        public void RefreshActiveView()
        {
            // Nothing is drawn by the stand-in.
        }
    }

    public static class TaskDialog
    {
        /// <summary>
        /// This returns nothing and uses a Windows Forms message box, while Revit's TaskDialog.Show
        /// returns the TaskDialogResult of the pressed button.
        /// </summary>
        public static void Show(string title, string mainInstruction)
        {
            System.Windows.Forms.MessageBox.Show(mainInstruction, title);
        }
    }

    public class UIControlledApplication
    {
        public UIControlledApplication(Application application)
        {
        }
        /// <summary>The panels OnStartup made, in order, for the host to show.</summary>
        public IList<RibbonPanel> Panels { get; } = new List<RibbonPanel>();

        /// <summary>
        /// A repeated tab name is accepted here, while Revit throws.
        /// </summary>
        public void CreateRibbonTab(string tabName)
        {
            // The host shows the panels' buttons only.
        }
        /// <summary>
        /// Both names are ignored, so no tab needs to exist, while Revit throws for an unknown tab.
        /// </summary>
        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            var panel = new RibbonPanel();
            Panels.Add(panel);
            return panel;
        }
    }

    public class RibbonPanel
    {
        internal RibbonPanel()
        {
        }
        public IList<PushButton> Items { get; } = new List<PushButton>();

        public PushButton AddItem(PushButtonData itemData)
        {
            var button = new PushButton(itemData);
            Items.Add(button);
            return button;
        }
    }

    public class PushButtonData
    {
        /// <summary>
        /// The name is dropped, so duplicate button names pass, while Revit requires them to be
        /// unique within a panel.
        /// </summary>
        public PushButtonData(string name, string text, string assemblyName, string className)
        {
            Text = text; AssemblyName = assemblyName; ClassName = className;
        }
        internal string Text { get; }
        internal string AssemblyName { get; }
        internal string ClassName { get; }
    }

    public class PushButton
    {
        internal PushButton(PushButtonData data)
        {
            ItemText = data.Text; AssemblyName = data.AssemblyName; ClassName = data.ClassName;
        }
        public string ItemText { get; }
        public string AssemblyName { get; }
        public string ClassName { get; }
        public BitmapImage LargeImage { get; set; }
    }
}
