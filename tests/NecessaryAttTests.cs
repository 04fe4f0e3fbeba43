/*
 * Checks that the required-attribute dialog saves the chosen attribute for the chosen category to
 * ParameterManager's config file. The file path comes from the private strConfigPath field. Any
 * existing file is held in memory and deleted so the test starts empty, then written back in
 * finally, even if an assertion fails.
 */
using System.IO;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Xunit;

namespace QuavoRia.Tests
{
    public class NecessaryAttTests
    {
        [Fact]
        public void ChosenRequiredAttributesAreSavedPerCategory()
        {
            var uiapp = TestModel.Open();
            string doors = uiapp.ActiveUIDocument.Document.Settings.Categories[BuiltInCategory.OST_Doors].Name;
            string file = (string)typeof(ParameterManager).GetField("strConfigPath", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(new ParameterManager());
            byte[] kept = File.Exists(file) ? File.ReadAllBytes(file) : null;
            File.Delete(file);
            try
            {
                DialogDriver.Expect<ConfigNeccesoryAttDialog>(f =>
                {
                    DialogDriver.Find<ListBox>(f, l => l.Name == "listBoxCategory").SelectedItem = doors;
                    DialogDriver.Find<ListBox>(f, l => l.Name == "listBoxAttList").SelectedItem = "防火等级";
                    // The attribute is moved across with >> before 确定, so only the moved one is
                    // saved for doors.
                    DialogDriver.Click(f, ">>");
                    DialogDriver.Click(f, "确定");
                });
                DialogDriver.Run(() => new ConfigNeccesoryAttDialog(uiapp.ActiveUIDocument).ShowDialog());

                Assert.Equal(new[] { "防火等级" }, new ParameterManager().LoadConfig()[doors]);
            }
            finally
            {
                File.Delete(file);
                if (kept != null)
                {
                    File.WriteAllBytes(file, kept);
                }
            }
        }
    }
}
