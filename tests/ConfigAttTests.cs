/*
 * Drives ConfigAttCommand's dialog, with the add and edit dialogs it opens answered by handlers
 * queued after the outer one, in the order they appear. Several checks read the config through
 * AttConfigManager while the dialog is still open, so each add, edit and delete must already be
 * saved by then. Defaults typed as text are checked in the list's SubItems[5] and, in the first
 * test, as the typed values stored.
 */
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace QuavoRia.Tests
{
    public class ConfigAttTests
    {
        // Answers the next 添加属性 dialog: name, type, group 数据 (else the preselected group) and default value, then 确定.
        static void ExpectAdd(string name, ParameterType type, string defaultValue, bool pickGroup = true)
        {
            DialogDriver.Expect<AttributeDialog>(f =>
            {
                DialogDriver.Find<TextBox>(f, t => t.Name == "textBoxAttName").Text = name;
                // Types and groups are picked by their display strings from Utils.typeShowMap and
                // Utils.typeGroupShowMap, since those strings are what the combo boxes list.
                DialogDriver.Find<ComboBox>(f, c => c.Name == "comboBoxType").SelectedItem = Utils.typeShowMap[type];
                // With pickGroup false the dialog's preselected group stays;
                // EditedNumberDefaultIsStoredAsANumber expects it to be 数据.
                if (pickGroup)
                    DialogDriver.Find<ComboBox>(f, c => c.Name == "comboBoxGroup").SelectedItem = Utils.typeGroupShowMap[BuiltInParameterGroup.PG_DATA];
                DialogDriver.Find<TextBox>(f, t => t.Name == "textBoxDefaultValue").Text = defaultValue;
                DialogDriver.Click(f, "确定");
            });
        }

        [Fact]
        public void AddEditDeleteAttributeAndCategorySaveTheConfig()
        {
            var uiapp = TestModel.Open();
            var config = new AttConfigManager(uiapp.ActiveUIDocument.Document);
            // The category name is read from the document, so it matches whatever name the model
            // gives structural columns.
            string columns = uiapp.ActiveUIDocument.Document.Settings.Categories[BuiltInCategory.OST_StructuralColumns].Name;
            DialogDriver.Expect<ConfigAttDialog>(f =>
            {
                var search = DialogDriver.Find<TextBox>(f, t => t.Name == "textBoxSearch");
                search.Text = "柱";
                // Assigning Text in code resets Modified to false, so it is set after Text to make
                // the search text count as user input.
                search.Modified = true;
                var list = DialogDriver.Find<ListView>(f);
                DialogDriver.Click(f, "添加属性");
                // One category holding one attribute after the add; Assert.Single returns that
                // item for the field checks.
                var saved = Assert.Single(Assert.Single(config.LoadConfig()).attList);
                Assert.Equal(columns, config.LoadConfig()[0].categoryName);
                // The default typed as "1.5" is stored as the double 1.5, and bInstance is true
                // although ExpectAdd touched no radio button.
                Assert.Equal(new object[] { "保温厚度", ParameterType.Length, BuiltInParameterGroup.PG_DATA, true, 1.5 },
                    new object[] { saved.attName, saved.type, saved.groupType, saved.bInstance, saved.defaultValue });

                list.Items[0].Selected = true;
                // OnDoubleClick is protected on Control, so it is invoked by reflection; it opens
                // the edit dialog answered by the second AttributeDialog handler.
                typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { System.EventArgs.Empty });
                saved = config.LoadConfig()[0].attList[0];
                // That handler chose radioButtonFamily and typed 2.5, stored as bInstance false
                // and the double 2.5.
                Assert.Equal(new object[] { false, 2.5 }, new object[] { saved.bInstance, saved.defaultValue });

                list.Items[0].Selected = true;
                DialogDriver.Click(f, "删除属性");
                // Deleting the attribute keeps its category, with an empty list.
                Assert.Empty(config.LoadConfig()[0].attList);

                DialogDriver.Find<TabControl>(f).SelectedIndex = 1;
                DialogDriver.Find<ListBox>(f, l => l.Name == "listBoxCategory2").SelectedIndex = 0;
                ((ToolStripMenuItem)typeof(ConfigAttDialog).GetField("toolStripMenuItem1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)).PerformClick();
                Assert.Empty(config.LoadConfig());
                f.Close();
            });
            ExpectAdd("保温厚度", ParameterType.Length, "1.5");
            DialogDriver.Expect<AttributeDialog>(f =>
            {
                DialogDriver.Find<RadioButton>(f, r => r.Name == "radioButtonFamily").Checked = true;
                DialogDriver.Find<TextBox>(f, t => t.Name == "textBoxDefaultValue").Text = "2.5";
                DialogDriver.Click(f, "确定");
            });
            // One message box, answered Yes, is expected after the edit dialog, since Expect
            // handlers are used in queue order.
            DialogDriver.AnswerMessage(DialogResult.Yes);

            Assert.Equal(Result.Succeeded, TestModel.Run(new ConfigAttCommand(), uiapp));
        }

        [Fact]
        public void YesNoDefaultIsListedAndEditedWhetherAddedEditedOrLoaded()
        {
            var uiapp = TestModel.Open();
            string doors = uiapp.ActiveUIDocument.Document.Settings.Categories[BuiltInCategory.OST_Doors].Name;
            // Selecting the door category again before each read makes the list show that
            // category's current attributes.
            System.Func<Form, ListView> select = f =>
            {
                DialogDriver.Find<ListBox>(f, l => l.Name == "listBoxCategory").SelectedItem = doors;
                return DialogDriver.Find<ListView>(f);
            };
            DialogDriver.Expect<ConfigAttDialog>(f =>
            {
                select(f);
                DialogDriver.Click(f, "添加属性");
                // The default "1" from ExpectAdd is listed as 是 in SubItems[5].
                Assert.Equal("是", select(f).Items[0].SubItems[5].Text);
                foreach (string shown in new[] { "否", "是" })
                {
                    select(f).Items[0].Selected = true;
                    DialogDriver.Click(f, "编辑属性");
                    Assert.Equal(shown, select(f).Items[0].SubItems[5].Text);
                }
                f.Close();
            });
            ExpectAdd("防火门", ParameterType.YesNo, "1");
            // Each edit dialog opens with the stored default as "1" or "0": the first turns 1 into
            // 0 (listed 否), the second turns 0 back into 1 (listed 是).
            foreach (string[] opensAndSets in new[] { new[] { "1", "0" }, new[] { "0", "1" } })
            {
                DialogDriver.Expect<AttributeDialog>(f =>
                {
                    var box = DialogDriver.Find<TextBox>(f, t => t.Name == "textBoxDefaultValue");
                    Assert.Equal(opensAndSets[0], box.Text);
                    box.Text = opensAndSets[1];
                    DialogDriver.Click(f, "确定");
                });
            }
            TestModel.Run(new ConfigAttCommand(), uiapp);

            // A second run of the command reloads the saved config, and the loaded yes/no default
            // must still list as 是.
            DialogDriver.Expect<ConfigAttDialog>(f =>
            {
                Assert.Equal("是", select(f).Items[0].SubItems[5].Text);
                f.Close();
            });
            TestModel.Run(new ConfigAttCommand(), uiapp);
        }

        [Fact]
        public void EditedNumberDefaultIsStoredAsANumber()
        {
            var uiapp = TestModel.Open();
            string doors = uiapp.ActiveUIDocument.Document.Settings.Categories[BuiltInCategory.OST_Doors].Name;
            DialogDriver.Expect<ConfigAttDialog>(f =>
            {
                DialogDriver.Find<ListBox>(f, l => l.Name == "listBoxCategory").SelectedItem = doors;
                var list = DialogDriver.Find<ListView>(f);
                DialogDriver.Click(f, "添加属性");
                // The group column shows 数据 though ExpectAdd left the group unpicked.
                Assert.Equal("数据", list.Items[0].SubItems[2].Text);
                foreach (string shown in new[] { "7", "0" })
                {
                    list.Items[0].Selected = true;
                    DialogDriver.Click(f, "编辑属性");
                    // "007" is listed as 7 and an empty entry as 0, so the default is kept as a
                    // number, not as the typed text.
                    Assert.Equal(shown, list.Items[0].SubItems[5].Text);
                }
                f.Close();
            });
            ExpectAdd("樘数", ParameterType.Integer, "5", false);
            foreach (string typed in new[] { "007", "" })
            {
                DialogDriver.Expect<AttributeDialog>(f =>
                {
                    DialogDriver.Find<TextBox>(f, t => t.Name == "textBoxDefaultValue").Text = typed;
                    DialogDriver.Click(f, "确定");
                });
            }

            Assert.Equal(Result.Succeeded, TestModel.Run(new ConfigAttCommand(), uiapp));
        }
    }
}
