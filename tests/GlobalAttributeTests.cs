/*
 * Drives GlobalAttributeDialog through GlobalAttributeCommand and checks what it writes to the
 * document's global parameters. Values are read back two ways: raw values through
 * Utils.getGlobalParameterByName, and the trees the basic and electric dialogs build, flattened to
 * their leaves by getChildList. The first test shows that 确定 stores values, that a reopened dialog
 * shows them, and that 取消 stores nothing. The second shows that number boxes which do not parse
 * are left out.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using CALDEZAModel;
using QuavoRia.UI.View;
using Xunit;

namespace QuavoRia.Tests
{
    public class GlobalAttributeTests
    {
        /// <summary>
        /// Finds a control on the form by its designer name.
        /// </summary>
        static T Get<T>(Form f, string name) where T : Control
        {
            return DialogDriver.Find<T>(f, c => c.Name == name);
        }

        /// <summary>
        /// Flattens the tree to its leaves and returns the value of the one leaf with the given
        /// name; Single throws if that name is missing or repeated.
        /// </summary>
        static object Leaf(GlobalParamModel root, string name)
        {
            var list = new List<GlobalParamModel>();
            root.getChildList(ref list);
            return list.Single(l => l.name == name).Val;
        }

        [Fact]
        public void OkSavesBothTabsAndReopeningShowsThemWhileCancelWritesNothing()
        {
            var uiapp = TestModel.Open();
            Document doc = uiapp.ActiveUIDocument.Document;
            const string alarm = "再确认火灾后启动建筑内的所有火灾声光报警器";
            DialogDriver.Expect<GlobalAttributeDialog>(f =>
            {
                // 气候分区 defaults to its third item, so its first item shows whether it is read back.
                Get<ComboBox>(f, "comboBoxClimateZone").SelectedIndex = 0;
                Get<CheckBox>(f, "ckbMajorStru").Checked = true;
                Get<TextBox>(f, "textBoxBuildingHeight").Text = "12.5";
                Get<CheckBox>(f, "checkBoxShengguangBaoJing").Checked = true;
                Get<TextBox>(f, "textBoxClearHeight1").Text = "3.5";
                Get<TextBox>(f, "textBoxSelfPowerDuration").Text = "1.5";
                DialogDriver.Click(f, "确定");
            });
            TestModel.Run(new GlobalAttributeCommand(), uiapp);

            // The ticked checkbox is stored as the integer 1, and the combo box's first item is
            // stored as its text.
            Assert.Equal(1, ((IntegerParameterValue)Utils.getGlobalParameterByName(doc, "结构专业").GetValue()).Value);
            Assert.Equal("热带地区", ((StringParameterValue)Utils.getGlobalParameterByName(doc, "气候分区").GetValue()).Value);
            var basic = BasicAttributeDialog.getGlobalParamtersFromDocument(doc);
            var electric = ElectricDialog.getGlobalParamtersFromDocument(doc);
            Assert.Equal("热带地区", Leaf(basic, "气候分区"));
            Assert.Equal(true, Leaf(basic, "结构专业"));
            Assert.Equal(12.5, (double)Leaf(basic, "建筑高度"), 6);
            Assert.Equal(true, Leaf(electric, alarm));
            Assert.Equal(3.5, (double)Leaf(electric, "净高(m)"), 6);

            // The second run reopens the dialog, whose controls must show what the first 确定
            // stored; the changes made here are then dropped by 取消.
            DialogDriver.Expect<GlobalAttributeDialog>(f =>
            {
                Assert.Equal("热带地区", Get<ComboBox>(f, "comboBoxClimateZone").Text);
                Assert.True(Get<CheckBox>(f, "ckbMajorStru").Checked);
                Assert.Equal("12.5", Get<TextBox>(f, "textBoxBuildingHeight").Text);
                Assert.True(Get<CheckBox>(f, "checkBoxShengguangBaoJing").Checked);
                Assert.Equal("3.5", Get<TextBox>(f, "textBoxClearHeight1").Text);
                Assert.Equal("1.5", Get<TextBox>(f, "textBoxSelfPowerDuration").Text);
                Get<ComboBox>(f, "comboBoxClimateZone").SelectedIndex = 1;
                Get<CheckBox>(f, "checkBoxShengguangBaoJing").Checked = false;
                DialogDriver.Click(f, "取消");
            });
            TestModel.Run(new GlobalAttributeCommand(), uiapp);

            // After the cancelled run, the climate zone and alarm flag keep the values from the
            // first run.
            Assert.Equal("热带地区", Leaf(BasicAttributeDialog.getGlobalParamtersFromDocument(doc), "气候分区"));
            Assert.Equal(true, Leaf(ElectricDialog.getGlobalParamtersFromDocument(doc), alarm));

            // The duration is entered in hours and kept in seconds: a second 确定 must not multiply it again.
            DialogDriver.Expect<GlobalAttributeDialog>(f => DialogDriver.Click(f, "确定"));
            TestModel.Run(new GlobalAttributeCommand(), uiapp);
            const string duration = "应急疏散照明备用电源持续供电时间";
            // 1.5 hours is stored as 1.5 × 3600 = 5400 seconds, and the electric tree turns it
            // back into 1.5.
            Assert.Equal(5400, ((DoubleParameterValue)Utils.getGlobalParameterByName(doc, duration).GetValue()).Value, 6);
            Assert.Equal(1.5, (double)Leaf(ElectricDialog.getGlobalParamtersFromDocument(doc), duration), 6);
        }

        [Fact]
        public void OkLeavesOutNumberBoxesThatDoNotParseAndTheThunderstormDaysBoxTakesNoPoint()
        {
            var uiapp = TestModel.Open();
            Document doc = uiapp.ActiveUIDocument.Document;
            string days = null;
            DialogDriver.Expect<GlobalAttributeDialog>(f =>
            {
                // A lone point over the stored 6000, pasted words, and "30." typed key by key.
                Get<TextBox>(f, "textBoxBuildingHeight").Text = ".";
                Get<TextBox>(f, "textBoxOverGroundLevels").Text = "abc";
                Get<TextBox>(f, "textBoxClearHeight2").Text = ".";
                var box = Get<TextBox>(f, "textBoxPingJunLeiBao");
                // Each key goes through the box's own KeyPress handler via Raise, so the trailing
                // point is refused and the box ends at 30.
                foreach (char key in "30.")
                    box.Text = KeyPressTests.Press(box, key, KeyPressTests.Raise);
                days = box.Text;
                DialogDriver.Click(f, "确定");
            });
            Assert.Equal(Autodesk.Revit.UI.Result.Succeeded, TestModel.Run(new GlobalAttributeCommand(), uiapp));

            Assert.Equal("30", days);
            Assert.Equal(30, Leaf(ElectricDialog.getGlobalParamtersFromDocument(doc), "平均雷暴日(d/a)"));
            // The lone point leaves building height at the stored 6000, while the boxes given abc
            // or a point create no parameter at all.
            Assert.Equal(6000, (double)Leaf(BasicAttributeDialog.getGlobalParamtersFromDocument(doc), "建筑高度"), 6);
            Assert.Null(Utils.getGlobalParameterByName(doc, "地上总层数"));
            Assert.Null(Utils.getGlobalParameterByName(doc, "闷顶/吊顶_净高(m)"));
        }
    }
}
