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
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            string desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            openFileDialog1.InitialDirectory = desktopPath;
            openFileDialog1.Filter = "XML文件 (*.xml)|*.xml";
            openFileDialog1.FilterIndex = 0;
            openFileDialog1.FileName = "revitElementAttConfig.xml";
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Document doc = commandData.Application.ActiveUIDocument.Document;
                AttConfigManager m = new AttConfigManager(doc);
                // Replaces the shared config outright with no validation; a malformed file only
                // fails later, when LoadConfigPath parses it.
                File.Copy(openFileDialog1.FileName, m.strConfigPath, true);
            }
            return Autodesk.Revit.UI.Result.Succeeded;
        }

    }
}
