/*
 * Revit command that lets the user pick an XML file, starting on the desktop, and copies it over
 * the add-in's parameter config so that later loads use it.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.IO;
using System.Windows.Forms;

namespace QuavoRia
{
    /// <summary>
    ///    导入参数配置文件
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    class ImportConfigCommand : IExternalCommand
    
    {
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            string desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            openFileDialog.InitialDirectory = desktopPath;
            openFileDialog.Filter = "XML文件 (*.xml)|*.xml";
            openFileDialog.FilterIndex = 0;
            openFileDialog.FileName = "revitElementAttConfig.xml";
            // Nothing is copied if the dialog is cancelled, and Succeeded is returned either way.
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Document doc = commandData.Application.ActiveUIDocument.Document;
                // The manager is built only to get the target path, which comes from the active
                // document's application.
                AttConfigManager m = new AttConfigManager(doc);
                // Replaces the shared config outright with no validation; a malformed file only
                // fails later, when LoadConfig parses it.
                File.Copy(openFileDialog.FileName, m.strConfigPath, true);
            }
            return Autodesk.Revit.UI.Result.Succeeded;
        }

    }
}
