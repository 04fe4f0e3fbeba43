using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace QuavoRia.Tests
{
    public class ConfigAttTests
    {
        [Fact]
        public void AddEditDeleteAttributeAndCategorySaveTheConfig()
        {
            var uiapp = TestModel.Open();
            var config = new AttConfigManager(uiapp.ActiveUIDocument.Document);
            string columns = uiapp.ActiveUIDocument.Document.Settings.Categories[BuiltInCategory.OST_StructuralColumns].Name;
            DialogDriver.Expect<ConfigAttDialog>(f =>
            {
                var search = DialogDriver.Find<TextBox>(f, t => t.Name == "textBoxSearch");
                search.Text = "柱";
                search.Modified = true;
                var list = DialogDriver.Find<ListView>(f);
                DialogDriver.Click(f, "添加属性");
                var saved = Assert.Single(Assert.Single(config.LoadConfigPath()).attList);
                Assert.Equal(columns, config.LoadConfigPath()[0].categoryName);
                Assert.Equal(new object[] { "保温厚度", ParameterType.Length, BuiltInParameterGroup.PG_DATA, true, 1.5 },
                    new object[] { saved.attName, saved.type, saved.groupType, saved.bInstance, saved.defaultValue });

                list.Items[0].Selected = true;
                typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { System.EventArgs.Empty });
                saved = config.LoadConfigPath()[0].attList[0];
                Assert.Equal(new object[] { false, 2.5 }, new object[] { saved.bInstance, saved.defaultValue });

                list.Items[0].Selected = true;
                DialogDriver.Click(f, "删除属性");
                Assert.Empty(config.LoadConfigPath()[0].attList);

                DialogDriver.Find<TabControl>(f).SelectedIndex = 1;
                DialogDriver.Find<ListBox>(f, l => l.Name == "listBoxCategory2").SelectedIndex = 0;
                ((ToolStripMenuItem)typeof(ConfigAttDialog).GetField("toolStripMenuItem1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)).PerformClick();
                Assert.Empty(config.LoadConfigPath());
                f.Close();
            });
            DialogDriver.Expect<AttributeDialog>(f =>
            {
                DialogDriver.Find<TextBox>(f, t => t.Name == "textBoxAttName").Text = "保温厚度";
                DialogDriver.Find<ComboBox>(f, c => c.Name == "comboBoxType").SelectedItem = Utils.typeShowMap[ParameterType.Length];
                DialogDriver.Find<ComboBox>(f, c => c.Name == "comboBoxGroup").SelectedItem = Utils.typeGroupShowMap[BuiltInParameterGroup.PG_DATA];
                DialogDriver.Find<TextBox>(f, t => t.Name == "textBoxDefaultValue").Text = "1.5";
                DialogDriver.Click(f, "确定");
            });
            DialogDriver.Expect<AttributeDialog>(f =>
            {
                DialogDriver.Find<RadioButton>(f, r => r.Name == "radioButtonFamily").Checked = true;
                DialogDriver.Find<TextBox>(f, t => t.Name == "textBoxDefaultValue").Text = "2.5";
                DialogDriver.Click(f, "确定");
            });
            DialogDriver.AnswerMessage(DialogResult.Yes);

            Assert.Equal(Result.Succeeded, TestModel.Run(new ConfigAttCommand(), uiapp));
        }
    }
}
