/*
 * Opens the extended-attribute configuration dialog for the active document. Before that, it fills
 * the shared category map if the map is still null.
 */
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace QuavoRia
{
    /// <summary>
    ///    扩展属性配置
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    class ConfigAttCommand : IExternalCommand
    {
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Document doc = commandData.Application.ActiveUIDocument.Document;
            // ConfigAttDialog lists the categories from categoryMap.
            if (Utils.categoryMap == null)
            {
                // The map is static and is filled only on the first run. Later runs, even in
                // another document, reuse that first document's categories.
                Utils.categoryMap = new Dictionary<BuiltInCategory, string>();
                foreach (Category c in doc.Settings.Categories)
                {
                    // Dictionary.Add throws on a duplicate key. The category id is cast straight
                    // to BuiltInCategory.
                    Utils.categoryMap.Add((BuiltInCategory)c.Id.IntegerValue, c.Name);
                }
            }
            ConfigAttDialog dialog = new ConfigAttDialog(doc);
            // The dialog is modal. Its result is ignored, and the command reports Succeeded in
            // every case.
            dialog.ShowDialog();
            return Autodesk.Revit.UI.Result.Succeeded;
        }
    }
}
