/*
 * Checks export rules on the sample model loaded by TestModel. These cover the warning that lists
 * why elements are hidden in the active view, the numbering and content of 2D view JSON files,
 * dash materials split per colour, and the zip helpers. Tests edit the model JSON before opening
 * it, then either call the export entry points directly or run ExportCommand under DialogDriver,
 * and read back the written JSON or zip entries with Newtonsoft and SharpZipLib.
 * CustomJsonContext2D.ResetFileIndex is called before each 2D export, so numbering starts at 001
 * whatever order the tests run in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Newtonsoft.Json.Linq;
using Xunit;
using View = Autodesk.Revit.DB.View;

namespace QuavoRia.Tests
{
    public class ExportRulesTests
    {
        [Fact]
        public void HiddenElementsAreListedByCauseAndCancelStopsTheExport()
        {
            // The active view becomes element 306, its section box is turned off and two ids, 170
            // and 100, are marked hidden, so the warning must list four causes, the last being a
            // count of 2.
            var uiapp = TestModel.Open(m =>
            {
                m["activeView"] = 306;
                var view = m["elements"].Single(e => (int)e["id"] == 306);
                view["sectionBoxActive"] = false;
                view["hiddenElements"] = new JArray(170, 100);
            });
            // The expected category name is read from element 210 instead of being written out, so
            // the assertion follows whatever name the model gives that category.
            string windows = uiapp.ActiveUIDocument.Document.GetElement(new ElementId(210)).Category.Name;
            // Both answers are set up before the run, in the order the two boxes appear: OK to the
            // first, Cancel to the second, which makes the command return Cancelled.
            DialogDriver.AnswerMessage(DialogResult.OK);
            DialogDriver.AnswerMessage(DialogResult.Cancel);
            Assert.Equal(Result.Cancelled, TestModel.Run(new ExportCommand(), uiapp));
            // The category list ends with a 、 separator before its line break, and the expected
            // text keeps it.
            Assert.Contains("\n1.裁剪视图\n2.临时隐藏/隔离\n3.以下图元类别被隐藏：" + windows + "、\n4.有2个图元被隐藏\n", DialogDriver.Messages.Last());
        }

        [Fact]
        public void TwoDViewsGetNumberedFilesAndDashMaterialsAtViewScale()
        {
            Document doc = TestModel.Open().ActiveUIDocument.Document;
            string dir = Path.GetDirectoryName(doc.PathName);
            CustomJsonContext2D.ResetFileIndex();
            // View 305 yields an empty string and uses up no number, so the next view written gets
            // 002: numbering counts only files actually written.
            var files = new[] { 300, 305, 302, 303 }.Select(id => Utils.Export2DModle(doc, (View)doc.GetElement(new ElementId(id)), dir)).ToList();
            Assert.Equal(new[] { "001_标高 1_view2D.json", "", "002_剖面 1_view2D.json", "003_首层平面图_view2D.json" }, files.Select(Path.GetFileName));
            // Only non-empty results are checked on disk.
            Assert.All(files.Where(f => f != ""), f => Assert.True(File.Exists(f)));

            JObject plan = JObject.Parse(File.ReadAllText(files[0]));
            // Each ShaderMaterial is keyed by name and reduced to its rounded ten-slot vecDashSize
            // list plus its diffuse colour. For example, 600,150,100,150 padded with zeros is a
            // 1000 cycle, and 300,150 is a 450 cycle.
            var dashes = plan["materials"].Where(m => (string)m["type"] == "ShaderMaterial")
                .ToDictionary(m => (string)m["name"], m => string.Join(",", m["uniforms"]["vecDashSize"]["value"].Select(v => Math.Round((double)v))) + " " + string.Join(",", m["uniforms"]["diffuse"]["value"]));
            Assert.Equal(new Dictionary<string, string> { { "点划线", "600,150,100,150,0,0,0,0,0,0 0,0,255" }, { "划线", "300,150,0,0,0,0,0,0,0,0 255,255,255" } }, dashes);
            // Dash phase centred: 12000 mm line with a 1000 cycle starts half a dash in; 8000 mm with a 450 cycle starts mid-gap.
            Assert.Equal(new[] { 300.0, 12300, 200, 8200 }, new[] { 400, 401 }.SelectMany(id => LineDistance(plan, doc.GetElement(new ElementId(id)).UniqueId)));
            // A left, top aligned text: its centre lies half the width right of and half the height below its point.
            var text = (JObject)plan["texts"].Single()["point"];
            Assert.Equal(new[] { 5015.24, -1501.75 }, new[] { Math.Round((double)text["X"], 2), Math.Round((double)text["Y"], 2) });
        }

        [Fact]
        public void LinesOfOneDashPatternInTwoColoursKeepTheirOwnColour()
        {
            Document doc = TestModel.Open(m =>
            {
                var elements = (JArray)m["elements"];
                elements.Add(JObject.Parse("{'id': 27, 'class': 'GraphicsStyle', 'name': '<红色划线>', 'lineColor': [255, 0, 0], 'linePattern': 20}"));
                elements.Add(JObject.Parse("{'id': 408, 'class': 'DetailLine', 'category': 'OST_Lines', 'view': 300, 'lineStyle': 27, 'curve': [[0, 2, 0], [30, 2, 0]]}"));
            }).ActiveUIDocument.Document;
            CustomJsonContext2D.ResetFileIndex();
            JObject plan = JObject.Parse(File.ReadAllText(Utils.Export2DModle(doc, (View)doc.GetElement(new ElementId(300)), Path.GetDirectoryName(doc.PathName))));
            var colours = new[] { 401, 408 }.Select(id =>
            {
                // Each element's object has exactly one child mesh; that mesh's material uuid is
                // looked up in the materials list to reach its diffuse colour.
                string material = (string)plan["object"]["children"].Single(o => (string)o["uuid"] == doc.GetElement(new ElementId(id)).UniqueId)["children"].Single()["material"];
                return string.Join(",", plan["materials"].Single(m => (string)m["uuid"] == material)["uniforms"]["diffuse"]["value"]);
            });
            Assert.Equal(new[] { "255,255,255", "255,0,0" }, colours);
        }

        /// <summary>
        /// Returns the rounded lineDistance values of the single geometry under an element's
        /// object. For example, 300 and 12300 are the start and end of a 12000 line shifted by 300.
        /// </summary>
        static IEnumerable<double> LineDistance(JObject json, string uniqueId)
        {
            string geometry = (string)json["object"]["children"].Single(o => (string)o["uuid"] == uniqueId)["children"].Single()["geometry"];
            return json["geometries"].Single(g => (string)g["uuid"] == geometry)["data"]["attributes"]["lineDistance"]["array"].Select(v => Math.Round((double)v));
        }

        [Fact]
        public void ZipFileKeepsTheBytesAndZipFilesPacksByName()
        {
            // Each zip test works in its own GUID-named temp folder, so runs share no files.
            string dir = Path.Combine(Path.GetTempPath(), "QuavoRiaTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // 500 repetitions of a Chinese word plus its index give several kilobytes of
            // multi-byte UTF-8, enough for compression to change the bytes; the byte-for-byte
            // compare then shows the entry comes back unchanged.
            byte[] data = Encoding.UTF8.GetBytes(string.Concat(Enumerable.Range(0, 500).Select(i => "模型" + i)));
            string json = Path.Combine(dir, "模型.json"), other = Path.Combine(dir, "b.txt");
            File.WriteAllBytes(json, data);
            File.WriteAllText(other, "b");
            // ZipFile stores one file under its bare name; ZipFiles takes a list, and the test
            // expects entries in the list's order.
            ZipUtil.ZipFile(json, Path.Combine(dir, "模型.xl"));
            ZipUtil.ZipFiles(Path.Combine(dir, "all.zip"), new[] { json, other });

            Assert.Equal(data, Assert.Single(Read(Path.Combine(dir, "模型.xl")), e => e.Key == "模型.json").Value);
            var all = Read(Path.Combine(dir, "all.zip"));
            Assert.Equal(new[] { "模型.json", "b.txt" }, all.Keys);
            Assert.Equal("b", Encoding.UTF8.GetString(all["b.txt"]));
        }

        [Fact]
        public void ZipFolderPacksAFolderWhoseFilesSitTwoFoldersDown()
        {
            string dir = Path.Combine(Path.GetTempPath(), "QuavoRiaTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "src", "a", "b"));
            File.WriteAllText(Path.Combine(dir, "src", "a", "b", "模型.json"), "{}");
            string zip = Path.Combine(dir, "out.zip");
            // An empty return string is expected here, and the one file two folders deep must come
            // back as the archive's only entry with its content intact.
            Assert.Equal("", ZipUtil.ZipFolder(Path.Combine(dir, "src"), zip));
            Assert.Equal("{}", Encoding.UTF8.GetString(Assert.Single(Read(zip)).Value));
        }

        /// <summary>
        /// Loads every entry into a name-to-bytes map inside the using block, since the entry
        /// streams cannot be read once the archive is disposed. A repeated entry name would make
        /// ToDictionary throw.
        /// </summary>
        static Dictionary<string, byte[]> Read(string zip)
        {
            using (var file = new ICSharpCode.SharpZipLib.Zip.ZipFile(zip))
            {
                return file.Cast<ICSharpCode.SharpZipLib.Zip.ZipEntry>().ToDictionary(e => e.Name, e =>
                {
                    var ms = new MemoryStream();
                    file.GetInputStream(e).CopyTo(ms);
                    return ms.ToArray();
                });
            }
        }
    }
}
