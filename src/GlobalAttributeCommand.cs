/*
 * Revit command that opens the global parameter settings dialog for the active document.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using QuavoRia.UI.View;

namespace QuavoRia
{
    /// <summary>
    ///     全局参数设置命令
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    class GlobalAttributeCommand : IExternalCommand
    {
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // The Utils lookup maps are set up first so they are ready before the dialog is built.
            Utils.InitMap();
            GlobalAttributeDialog dialog = new GlobalAttributeDialog(commandData.Application.ActiveUIDocument.Document);
            dialog.ShowDialog();
            return Autodesk.Revit.UI.Result.Succeeded;
        }
    }
}
