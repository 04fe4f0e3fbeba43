/*
 * Checks that the export and import commands copy the stored config file to or from a path chosen
 * in a file dialog. AnswerFile types a path beside the model file into that dialog, and the result
 * is compared with config.strConfigPath, by bytes for export and by text for import.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using QuavoRia.Models;
using Xunit;

namespace QuavoRia.Tests
{
    public class ConfigFileCommandTests
    {
        [Fact]
        public void ExportCopiesTheConfigToTheChosenFile()
        {
            var uiapp = TestModel.Open();
            var config = new AttConfigManager(uiapp.ActiveUIDocument.Document);
            // The collection initializer adds to the attList that ElementConfigModel already
            // holds, so the config has one 墙 attribute to export.
            config.SaveConfig(new List<ElementConfigModel> { new ElementConfigModel { categoryName = "墙", attList = { new ParamterModel { attName = "编码" } } } });
            string target = Path.Combine(Path.GetDirectoryName(uiapp.ActiveUIDocument.Document.PathName), "导出.xml");
            DialogDriver.AnswerFile(target);

            Assert.Equal(Result.Succeeded, TestModel.Run(new ExportConfigCommand(), uiapp));

            Assert.Equal(File.ReadAllBytes(config.strConfigPath), File.ReadAllBytes(target));
        }

        [Fact]
        public void ImportCopiesTheChosenFileOverTheConfig()
        {
            var uiapp = TestModel.Open();
            var config = new AttConfigManager(uiapp.ActiveUIDocument.Document);
            // Saving an empty config first gives the import a file to overwrite.
            config.SaveConfig(new List<ElementConfigModel>());
            string source = Path.Combine(Path.GetDirectoryName(uiapp.ActiveUIDocument.Document.PathName), "导入.xml");
            File.WriteAllText(source, "<root><element name=\"门\"><param uuid=\"1\" attname=\"编码\" type=\"Text\" grouptype=\"PG_DATA\" instance=\"1\" necessary=\"0\" defaultvalue=\"A\" /></element></root>");
            DialogDriver.AnswerFile(source);

            Assert.Equal(Result.Succeeded, TestModel.Run(new ImportConfigCommand(), uiapp));

            // The imported XML must arrive unchanged, not parsed and written out again.
            Assert.Equal(File.ReadAllText(source), File.ReadAllText(config.strConfigPath));
        }
    }
}
