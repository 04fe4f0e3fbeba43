/*
 * Revit command that opens the attribute-check dialog on the active UI document.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Windows;
using QuavoRia.Models;

namespace QuavoRia
{
    /// <summary>
    ///    检查图元属性
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    class CheckAttrCommand : IExternalCommand
    {
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            CheckAttributeDialog dialog = new CheckAttributeDialog(commandData.Application.ActiveUIDocument);
            // ShowDialog blocks until the dialog closes, and Succeeded is returned whatever the
            // user did in it.
            dialog.ShowDialog();
            return Autodesk.Revit.UI.Result.Succeeded;
        }

    }
}
