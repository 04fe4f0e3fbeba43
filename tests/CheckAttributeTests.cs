using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using QuavoRia.Models;
using Xunit;

namespace QuavoRia.Tests
{
    public class CheckAttributeTests
    {
        // Raises a control's protected On<Event>, as a user's click does.
        static void Raise(Control control, string method, EventArgs args)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { args.GetType() }, null).Invoke(control, new object[] { args });
        }

        [Fact]
        public void CheckListsMissingRequiredAttributesAndApplyWritesTheEditedValue()
        {
            var uiapp = TestModel.Open();
            Document doc = uiapp.ActiveUIDocument.Document;
            var elements = new FilteredElementCollector(doc).WhereElementIsNotElementType().ToElements()
                .Where(e => (e is Wall || e is FamilyInstance) && e.ParametersMap.Contains("防火分区")).ToList();
            var categories = elements.Select(e => e.Category.Name).Distinct().ToList();
            new AttConfigManager(doc).SaveConfig(categories.Select(c => new ElementConfigModel
            {
                categoryName = c,
                attList = new List<ParamterModel> { new ParamterModel { attName = "防火分区", type = ParameterType.Text, groupType = BuiltInParameterGroup.PG_DATA, bInstance = true } }
            }).ToList());
            FamilyInstance door = null;
            DialogDriver.Expect<CheckAttributeDialog>(f =>
            {
                DialogDriver.Click(f, "属性检测");
                var list = DialogDriver.Find<ListView>(f);
                foreach (string category in categories)
                {
                    int missing = elements.Count(e => e.Category.Name == category && string.IsNullOrEmpty(e.ParametersMap["防火分区"].AsString()));
                    Assert.True(missing > 0);
                    Assert.Contains(list.Items.Cast<ListViewItem>(), i => i.Text == category && i.SubItems[1].Text == "防火分区" && i.SubItems[3].Text == missing.ToString());
                }

                TreeNode node = DialogDriver.Find<TreeView>(f).Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).SelectMany(n => n.Nodes.Cast<TreeNode>())
                    .First(n => n.Tag is FamilyInstance);
                door = (FamilyInstance)node.Tag;
                Raise(node.TreeView, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
                Assert.Equal(new[] { door.Id }, uiapp.ActiveUIDocument.Selection.GetElementIds());

                var grid = DialogDriver.Find<DataGridView>(f, g => g.Name == "dataGridViewAtt");
                int row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "防火分区").Index;
                Raise(grid, "OnCellClick", new DataGridViewCellEventArgs(2, row));
                DialogDriver.Find<TextBox>(f, t => t.Name == "textBoxInCell").Text = "二区";
                DialogDriver.Click(f, "buttonApply");
                DialogDriver.Click(f, "确定");
            });
            TestModel.Run(new CheckAttrCommand(), uiapp);

            Assert.Equal("二区", door.ParametersMap["防火分区"].AsString());
        }

        [Fact]
        public void LowerApplyOnATypeNodeSkipsEmptyNumbersAndWritesAPickedYesNo()
        {
            var uiapp = TestModel.Open();
            List<Element> doors = null, walls = null;
            DialogDriver.Expect<CheckAttributeDialog>(f =>
            {
                var grid = DialogDriver.Find<DataGridView>(f, g => g.Name == "dataGridViewAtt1");
                var typeNodes = DialogDriver.Find<TreeView>(f).Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>())
                    .Where(n => n.Tag is List<Element>).ToList();
                Func<Type, List<Element>> click = type =>
                {
                    TreeNode node = typeNodes.First(n => ((List<Element>)n.Tag)[0].GetType() == type);
                    Raise(node.TreeView, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
                    return (List<Element>)node.Tag;
                };
                Func<string, int> row = name => grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == name).Index;

                // The doors' type has no 成本 (a number), so its row is empty and must be left alone.
                doors = click(typeof(FamilyInstance));
                Assert.Equal("", grid.Rows[row("成本")].Cells[2].Value);
                Raise(grid, "OnCellClick", new DataGridViewCellEventArgs(2, row("注释")));
                DialogDriver.Find<TextBox>(f, t => t.Name == "textBoxInCell").Text = "双开";
                DialogDriver.Click(f, "buttonApply1");

                // Mono's pick of 是: SelectedIndexChanged, then SelectionChangeCommitted, no TextChanged.
                walls = click(typeof(Wall));
                Raise(grid, "OnCellClick", new DataGridViewCellEventArgs(2, row("结构")));
                var combo = DialogDriver.Find<ComboBox>(f, c => c.Name == "comboBoxInCell");
                combo.SelectedIndex = 0;
                Raise(combo, "OnSelectionChangeCommitted", EventArgs.Empty);
                DialogDriver.Click(f, "buttonApply1");
                DialogDriver.Click(f, "确定");
            });
            TestModel.Run(new CheckAttrCommand(), uiapp);

            Assert.Equal(2, doors.Count);
            Assert.All(doors, d => Assert.Equal("双开", d.ParametersMap["注释"].AsString()));
            Assert.All(walls, w => Assert.Equal(1, w.ParametersMap["结构"].AsInteger()));
        }
    }
}
