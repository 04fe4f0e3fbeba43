/*
 * Revit command that lets the user pick a save location, starting on the desktop with the config's
 * own file name, and copies the add-in's parameter config there.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.IO;
using System.Windows.Forms;
using QuavoRia.Models;

namespace QuavoRia
{
    /// <summary>
    ///    导出参数配置文件
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    class ExportConfigCommand : IExternalCommand
    {
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            string desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            saveFileDialog.InitialDirectory = desktopPath;
            saveFileDialog.Filter = "XML文件 (*.xml)|*.xml";
            saveFileDialog.FilterIndex = 0;
            saveFileDialog.FileName = "revitElementAttConfig.xml";
            // Cancelling the dialog copies nothing and still reports success.
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Document doc = commandData.Application.ActiveUIDocument.Document;
                AttConfigManager m = new AttConfigManager(doc);
                // Overwrite is true, so an existing file with that name is replaced; File.Copy
                // throws FileNotFoundException if no config has been saved yet.
                File.Copy(m.strConfigPath, saveFileDialog.FileName,true);
            }
            return Autodesk.Revit.UI.Result.Succeeded;
        }
    }
}
