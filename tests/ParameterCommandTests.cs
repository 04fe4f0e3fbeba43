/*
 * Tests the add and delete parameter commands on the sample model. AddParameter reads the
 * per-category attribute lists saved through AttConfigManager, writes them to a shared parameter
 * file, binds them to their categories and fills in defaults. The test checks those defaults on a
 * reopened copy of the saved file. DeleteParameter is run on a model given one extra binding that
 * carries a GUID.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DialogResult = System.Windows.Forms.DialogResult;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Newtonsoft.Json.Linq;
using QuavoRia.Models;
using Xunit;

namespace QuavoRia.Tests
{
    public class ParameterCommandTests
    {
        [Fact]
        public void AddParameterBindsConfiguredParametersSetsDefaultsAndSaves()
        {
            var uiapp = TestModel.Open();
            Document doc = uiapp.ActiveUIDocument.Document;
            Category walls = doc.Settings.Categories[BuiltInCategory.OST_Walls], doors = doc.Settings.Categories[BuiltInCategory.OST_Doors];
            // bInstance picks the binding kind: true gives an instance binding, and when it is
            // left unset the rating becomes a type binding.
            var thickness = new ParamterModel { attName = "保温厚度", type = ParameterType.Length, bInstance = true, defaultValue = 50.0 };
            var rating = new ParamterModel { attName = "耐火时限", type = ParameterType.Integer, defaultValue = 2 };
            var config = new AttConfigManager(doc);
            config.SaveConfig(new List<ElementConfigModel>
            {
                new ElementConfigModel { categoryName = walls.Name, attList = { thickness } },
                new ElementConfigModel { categoryName = doors.Name, attList = { rating } },
            });
            DialogDriver.AnswerMessage(DialogResult.OK);

            Assert.Equal(Result.Succeeded, TestModel.Run(new AddParameter(), uiapp));

            // The shared parameter file line is tab separated and holds the model's uuid, its name
            // and the INTEGER type.
            Assert.Contains("PARAM\t" + rating.uuid + "\t耐火时限\tINTEGER", File.ReadAllText(config.strSharedParamFile));
            var bindings = Bindings(doc);
            Assert.True(bindings["保温厚度"] is InstanceBinding b1 && b1.Categories.Contains(walls));
            Assert.True(bindings["耐火时限"] is TypeBinding b2 && b2.Categories.Contains(doors));
            // Reopening from the saved path shows the values reached the file and were not only
            // held in memory; the 50 mm default is stored in feet as 50 / 304.8.
            Document saved = uiapp.Application.OpenDocumentFile(doc.PathName);
            Assert.All(new FilteredElementCollector(saved).OfCategory(BuiltInCategory.OST_Walls).WhereElementIsNotElementType(),
                w => Assert.Equal(50 / 304.8, w.LookupParameter("保温厚度").AsDouble(), 9));
            // The type parameter is read from each door's type element, not from the door itself.
            Assert.All(new FilteredElementCollector(saved).OfCategory(BuiltInCategory.OST_Doors).WhereElementIsNotElementType(),
                d => Assert.Equal(2, saved.GetElement(d.GetTypeId()).LookupParameter("耐火时限").AsInteger()));
        }

        [Fact]
        public void DeleteParameterRemovesOnlyNonSharedBindings()
        {
            // The added binding carries a guid. After the command it must be the only binding
            // left, and walls must lose 防火分区 but keep 编码.
            var uiapp = TestModel.Open(m => ((JArray)m["bindings"]).Add(new JObject { ["guid"] = Guid.NewGuid().ToString(), ["name"] = "编码",
                ["type"] = "Text", ["typeBinding"] = false, ["categories"] = new JArray("OST_Walls") }));
            Document doc = uiapp.ActiveUIDocument.Document;

            Assert.Equal(Result.Succeeded, TestModel.Run(new DeleteParameter(), uiapp));

            Assert.Equal(new[] { "编码" }, Bindings(doc).Keys);
            Assert.All(new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_Walls).WhereElementIsNotElementType(), w =>
            {
                Assert.Null(w.LookupParameter("防火分区"));
                Assert.NotNull(w.LookupParameter("编码"));
            });
        }

        /// <summary>
        /// Collects every binding in the document keyed by its definition name; two definitions
        /// with the same name would make Add throw.
        /// </summary>
        static Dictionary<string, Binding> Bindings(Document doc)
        {
            var result = new Dictionary<string, Binding>();
            for (var it = doc.ParameterBindings.ForwardIterator(); it.MoveNext();)
            {
                result.Add(it.Key.Name, (Binding)it.Current);
            }
            return result;
        }
    }
}
