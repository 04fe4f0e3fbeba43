/*
 * Drives CheckAttrCommand's dialog through handlers queued with DialogDriver.Expect, then checks
 * the model after the command returns. The tree is read at two depths: second-level nodes carry a
 * List<Element> of one type's elements, and their children carry single elements. A node click
 * fills the upper grid dataGridViewAtt and the lower grid dataGridViewAtt1. Clicking column 2 of a
 * row opens textBoxInCell or comboBoxInCell, and buttonApply or buttonApply1 writes the edits.
 * Every handler ends with 确定 so the command can finish.
 */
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
            // GetMethod matches the parameter type to the args' runtime type exactly, so a
            // TreeNodeMouseClickEventArgs finds OnNodeMouseClick(TreeNodeMouseClickEventArgs); a
            // wrong name or type gives null and the Invoke call fails.
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { args.GetType() }, null).Invoke(control, new object[] { args });
        }

        [Fact]
        public void CheckListsMissingRequiredAttributesAndApplyWritesTheEditedValue()
        {
            var uiapp = TestModel.Open();
            Document doc = uiapp.ActiveUIDocument.Document;
            // Only walls and family instances that carry a 防火分区 parameter take part; their
            // categories drive both the saved config and the expected check rows.
            var elements = new FilteredElementCollector(doc).WhereElementIsNotElementType().ToElements()
                .Where(e => (e is Wall || e is FamilyInstance) && e.ParametersMap.Contains("防火分区")).ToList();
            var categories = elements.Select(e => e.Category.Name).Distinct().ToList();
            // The config is saved before the command runs, making 防火分区 a Text instance attribute
            // of each of those categories.
            new AttConfigManager(doc).SaveConfig(categories.Select(c => new ElementConfigModel
            {
                categoryName = c,
                attList = new List<ParamterModel> { new ParamterModel { attName = "防火分区", type = ParameterType.Text, groupType = BuiltInParameterGroup.PG_DATA, bInstance = true } }
            }).ToList());
            // Set inside the handler and read after TestModel.Run, once the dialog has closed.
            FamilyInstance door = null;
            DialogDriver.Expect<CheckAttributeDialog>(f =>
            {
                DialogDriver.Click(f, "属性检测");
                var list = DialogDriver.Find<ListView>(f);
                foreach (string category in categories)
                {
                    // An element counts as missing when its 防火分区 string is null or empty; the
                    // assertion below guards against a model where nothing is missing and the row
                    // check would prove nothing.
                    int missing = elements.Count(e => e.Category.Name == category && string.IsNullOrEmpty(e.ParametersMap["防火分区"].AsString()));
                    Assert.True(missing > 0);
                    // SubItems[1] holds the attribute name and SubItems[3] the missing count as
                    // text, e.g. "3" for three unset elements.
                    Assert.Contains(list.Items.Cast<ListViewItem>(), i => i.Text == category && i.SubItems[1].Text == "防火分区" && i.SubItems[3].Text == missing.ToString());
                }

                // Goes down two levels from the roots and takes the first element node whose Tag
                // is a FamilyInstance.
                TreeNode node = DialogDriver.Find<TreeView>(f).Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).SelectMany(n => n.Nodes.Cast<TreeNode>())
                    .First(n => n.Tag is FamilyInstance);
                door = (FamilyInstance)node.Tag;
                Raise(node.TreeView, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
                // Clicking an element node selects exactly that element in the active document.
                Assert.Equal(new[] { door.Id }, uiapp.ActiveUIDocument.Selection.GetElementIds());

                var grid = DialogDriver.Find<DataGridView>(f, g => g.Name == "dataGridViewAtt");
                // Single fails when the row is missing or listed twice.
                int row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "防火分区").Index;
                // Column 2 is the value column; clicking it places textBoxInCell over the cell, so
                // the text set next becomes the edited value.
                Raise(grid, "OnCellClick", new DataGridViewCellEventArgs(2, row));
                DialogDriver.Find<TextBox>(f, t => t.Name == "textBoxInCell").Text = "二区";
                DialogDriver.Click(f, "buttonApply");
                DialogDriver.Click(f, "确定");
            });
            TestModel.Run(new CheckAttrCommand(), uiapp);

            // The value typed in the dialog must have been written to the element's parameter.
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
                // Type nodes are the second-level nodes tagged with a List<Element>.
                var typeNodes = DialogDriver.Find<TreeView>(f).Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>())
                    .Where(n => n.Tag is List<Element>).ToList();
                Func<Type, List<Element>> click = type =>
                {
                    // Matches on the exact runtime type of the node's first element, so a subclass
                    // of Wall or FamilyInstance would not be picked.
                    TreeNode node = typeNodes.First(n => ((List<Element>)n.Tag)[0].GetType() == type);
                    Raise(node.TreeView, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
                    return (List<Element>)node.Tag;
                };
                // Looks up a lower-grid row by the attribute name in column 0; Single throws if
                // the name is absent or repeated.
                Func<string, int> row = name => grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == name).Index;

                // The doors' type has no 成本 (a number), so its row is empty and must be left alone.
                doors = click(typeof(FamilyInstance));
                Assert.Equal("", grid.Rows[row("成本")].Cells[2].Value);
                Raise(grid, "OnCellClick", new DataGridViewCellEventArgs(2, row("注释")));
                DialogDriver.Find<TextBox>(f, t => t.Name == "textBoxInCell").Text = "双开";
                // Apply on a type node writes 双开 to both doors' 注释 while leaving the empty 成本 row
                // unwritten.
                DialogDriver.Click(f, "buttonApply1");

                // Mono's pick of 是: SelectedIndexChanged, then SelectionChangeCommitted, no TextChanged.
                walls = click(typeof(Wall));
                Raise(grid, "OnCellClick", new DataGridViewCellEventArgs(2, row("结构")));
                var combo = DialogDriver.Find<ComboBox>(f, c => c.Name == "comboBoxInCell");
                // Index 0 is the yes entry; the check after the command expects 结构 to read 1 on
                // every wall.
                combo.SelectedIndex = 0;
                Raise(combo, "OnSelectionChangeCommitted", EventArgs.Empty);
                DialogDriver.Click(f, "buttonApply1");
                DialogDriver.Click(f, "确定");
            });
            TestModel.Run(new CheckAttrCommand(), uiapp);

            // The door type node holds exactly two elements, and both must carry the new 注释.
            Assert.Equal(2, doors.Count);
            Assert.All(doors, d => Assert.Equal("双开", d.ParametersMap["注释"].AsString()));
            Assert.All(walls, w => Assert.Equal(1, w.ParametersMap["结构"].AsInteger()));
        }

        [Fact]
        public void NodeClicksShowTheClickedElementsOnly()
        {
            var uiapp = TestModel.Open();
            DialogDriver.Expect<CheckAttributeDialog>(f =>
            {
                var upper = DialogDriver.Find<DataGridView>(f, g => g.Name == "dataGridViewAtt");
                var lower = DialogDriver.Find<DataGridView>(f, g => g.Name == "dataGridViewAtt1");
                // Every second-level node is taken to be tagged with a List<Element>; another tag
                // would make the casts below throw.
                var typeNodes = DialogDriver.Find<TreeView>(f).Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).ToList();
                Action<TreeNode> click = node => Raise(node.TreeView, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
                // The first element node under the first door type.
                TreeNode doorNode = typeNodes.First(n => ((List<Element>)n.Tag)[0] is FamilyInstance).Nodes[0];
                TreeNode wallsNode = typeNodes.First(n => ((List<Element>)n.Tag)[0] is Wall);

                click(doorNode);
                // A single door's click fills the upper grid, so the emptiness checked next comes
                // from the walls' node click.
                Assert.NotEmpty(upper.Rows);
                // The walls' type node has no type rows to show, so the door's unset rows must go.
                click(wallsNode);
                Assert.Empty(upper.Rows);
                // A single wall shows its own rows and is selected.
                Wall wall = (Wall)wallsNode.Nodes[0].Tag;
                click(wallsNode.Nodes[0]);
                Assert.Equal(new[] { wall.Id }, uiapp.ActiveUIDocument.Selection.GetElementIds());
                // Each row of both grids is tagged with the clicked wall itself, which is the
                // element an Apply would write to.
                Assert.All(lower.Rows.Cast<DataGridViewRow>(), r => Assert.Same(wall, r.Tag));
                Assert.All(upper.Rows.Cast<DataGridViewRow>(), r => Assert.Same(wall, r.Tag));
                Assert.Contains(upper.Rows.Cast<DataGridViewRow>(), r => (string)r.Cells[0].Value == "注释");
                DialogDriver.Click(f, "确定");
            });
            TestModel.Run(new CheckAttrCommand(), uiapp);
        }

        [Fact]
        public void LowerGridOfATypeNodeShowsLaterDifferingAndNegativeValuesAndApplyKeepsThem()
        {
            // Walls 100 and 101 share 防火分区 一区, 103 has 二区; every wall sits 500 mm below its level.
            var fireZones = new Dictionary<int, string> { { 100, "一区" }, { 101, "一区" }, { 103, "二区" } };
            // The callback edits the model data before it is opened: -500 / 304.8 is -500 mm in
            // feet, about -1.6404, since a foot is 304.8 mm.
            var uiapp = TestModel.Open(model =>
            {
                foreach (var wall in model["elements"].Where(e => (string)e["class"] == "Wall"))
                {
                    wall["parameters"].First(p => (string)p["name"] == "底部偏移")["value"] = -500 / 304.8;
                    string zone;
                    // TryGetValue leaves zone null for the walls not in the dictionary, so those
                    // walls get a null 防火分区.
                    fireZones.TryGetValue((int)wall["id"], out zone);
                    wall["parameters"].First(p => (string)p["name"] == "防火分区")["value"] = zone;
                }
            });
            List<Element> walls = null;
            DialogDriver.Expect<CheckAttributeDialog>(f =>
            {
                var grid = DialogDriver.Find<DataGridView>(f, g => g.Name == "dataGridViewAtt1");
                TreeNode node = DialogDriver.Find<TreeView>(f).Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>())
                    .First(n => n.Tag is List<Element> list && list[0] is Wall);
                walls = (List<Element>)node.Tag;
                Raise(node.TreeView, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
                Func<string, object> cell = name => grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == name).Cells[2].Value;
                // The five walls' values differ (一区 twice, 二区 once, null for the other two), so
                // the cell shows *多种* rather than any one wall's value.
                Assert.Equal("*多种*", cell("防火分区"));
                // The stored offset of about -1.6404 ft is shown in millimetres, with its sign
                // kept.
                Assert.Equal("-500", cell("底部偏移"));
                // Apply with no edits must not write *多种* or the displayed value back: afterwards
                // each wall keeps its own zone and its offset to 6 decimal places.
                DialogDriver.Click(f, "buttonApply1");
                DialogDriver.Click(f, "确定");
            });
            TestModel.Run(new CheckAttrCommand(), uiapp);

            Assert.Equal(5, walls.Count);
            Assert.All(walls, w => Assert.Equal(fireZones.ContainsKey(w.Id.IntegerValue) ? fireZones[w.Id.IntegerValue] : null, w.ParametersMap["防火分区"].AsString()));
            Assert.All(walls, w => Assert.Equal(-500 / 304.8, w.ParametersMap["底部偏移"].AsDouble(), 6));
        }

        [Fact]
        public void LowerApplyThatFailsOnANumberWritesNothing()
        {
            var uiapp = TestModel.Open();
            List<Element> doors = null;
            DialogDriver.Expect<CheckAttributeDialog>(f =>
            {
                var grid = DialogDriver.Find<DataGridView>(f, g => g.Name == "dataGridViewAtt1");
                var text = DialogDriver.Find<TextBox>(f, t => t.Name == "textBoxInCell");
                TreeNode node = DialogDriver.Find<TreeView>(f).Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>())
                    .First(n => n.Tag is List<Element> list && list[0] is FamilyInstance);
                doors = (List<Element>)node.Tag;
                Raise(node.TreeView, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
                Func<string, int> row = name => grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == name).Index;
                // 底高度 (instance) comes before 宽度 (type), which gets a pasted "1.2.3".
                Assert.True(row("底高度") < row("宽度"));
                Raise(grid, "OnCellClick", new DataGridViewCellEventArgs(2, row("底高度")));
                text.Text = "100";
                // Clicking the next cell moves the in-cell text box to 宽度, leaving "100" as the
                // pending 底高度 edit.
                Raise(grid, "OnCellClick", new DataGridViewCellEventArgs(2, row("宽度")));
                text.Text = "1.2.3";
                // The FormatException reaches the test through PerformClick, because the click
                // handler runs on the same thread.
                Assert.Throws<FormatException>(() => DialogDriver.Click(f, "buttonApply1"));
                DialogDriver.Click(f, "确定");
            });
            TestModel.Run(new CheckAttrCommand(), uiapp);

            Assert.Equal(2, doors.Count);
            // Both doors keep 底高度 at 0.0, so the 100 was not written before the parse failed.
            Assert.All(doors, d => Assert.Equal(0.0, d.ParametersMap["底高度"].AsDouble()));
        }
    }
}
