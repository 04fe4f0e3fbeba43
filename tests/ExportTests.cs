/*
 * Runs ExportCommand end to end on the sample model, then opens the written package as a zip and
 * checks its entries. The whole dialog sequence is scripted before the run: an OK message, the 2D
 * view picker with items 0 and 2 ticked, the save path, and a final OK. Entries ending in .xl are
 * zips themselves and are unpacked in memory by ReadXl, while the level list is plain JSON.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json.Linq;
using Xunit;

namespace QuavoRia.Tests
{
    public class ExportTests
    {
        /// <summary>
        /// Reads the whole stream as text and disposes the stream together with the reader.
        /// </summary>
        static string Read(Stream stream)
        {
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        // A .xl entry is itself a zip holding the one JSON file.
        static JToken ReadXl(ZipFile package, string name)
        {
            // The outer entry is copied into memory first so the inner ZipFile gets a seekable
            // stream; xl[0] then takes its first entry.
            var inner = new MemoryStream();
            package.GetInputStream(package.GetEntry(name)).CopyTo(inner);
            using (var xl = new ZipFile(inner))
            {
                return JToken.Parse(Read(xl.GetInputStream(xl[0])));
            }
        }

        [Fact]
        public void ExportWritesPackageWithModelLevelsAndTickedViews()
        {
            var uiapp = TestModel.Open();
            Document doc = uiapp.ActiveUIDocument.Document;
            string path = Path.Combine(Path.GetDirectoryName(doc.PathName), "Out.xlbim");
            var ticked = new List<string>();
            DialogDriver.AnswerMessage(DialogResult.OK);
            DialogDriver.Expect<UI.Select2DViewDialog>(f =>
            {
                var list = DialogDriver.Find<CheckedListBox>(f);
                // The labels of the ticked items are recorded so the file names can be checked
                // against them in order.
                foreach (int i in new[] { 0, 2 })
                {
                    list.SetItemChecked(i, true);
                    ticked.Add((string)list.Items[i]);
                }
                DialogDriver.Click(f, "确定");
            });
            DialogDriver.AnswerFile(path);
            DialogDriver.AnswerMessage(DialogResult.OK);

            Assert.Equal(Result.Succeeded, TestModel.Run(new ExportCommand(), uiapp));
            Assert.Equal("导出已完成", DialogDriver.Messages.Last());

            using (var package = new ZipFile(path))
            {
                var names = package.Cast<ZipEntry>().Select(e => e.Name).ToList();
                Assert.Contains("Out_thumbnail.jpg", names);
                // View files are numbered in tick order from 001, so the second ticked view
                // becomes 002_<label>_view2D.xl.
                Assert.Equal(ticked.Select((v, i) => (i + 1).ToString("D3") + "_" + v + "_view2D.xl"), names.Where(n => n.EndsWith("_view2D.xl")));

                JToken model = ReadXl(package, "Out.xl");
                var children = model["object"]["children"];
                var walls = new FilteredElementCollector(doc).OfClass(typeof(Wall)).Select(w => w.UniqueId).ToList();
                Assert.NotEmpty(walls);
                // Every wall's UniqueId must be among the top-level object uuids; other objects
                // may be present as well.
                Assert.Subset(new HashSet<string>(children.Select(c => (string)c["uuid"])), new HashSet<string>(walls));
                var meshes = children.SelectMany(c => c["children"]).ToList();
                // Every mesh must point at a geometry and a material that exist in the same file.
                Assert.All(meshes, m => Assert.Contains(model["geometries"], g => (string)g["uuid"] == (string)m["geometry"]));
                Assert.All(meshes, m => Assert.Contains(model["materials"], g => (string)g["uuid"] == (string)m["material"]));

                var floors = JArray.Parse(Read(package.GetInputStream(package.GetEntry("Out_floor.json"))));
                var levels = new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>().OrderBy(l => l.Elevation).ToList();
                Assert.Equal(levels.Select(l => l.Name), floors.Select(f => (string)f["name"]));
                // Levels are listed by rising elevation, converted from feet to millimetres by
                // 304.8, so 10 ft becomes 3048.
                Assert.Equal(levels.Select(l => l.Elevation * 304.8), floors.Select(f => (double)f["elevation"]));
            }
        }
    }
}
