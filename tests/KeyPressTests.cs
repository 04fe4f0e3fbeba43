/*
 * Checks the key filters on number text boxes by feeding one key at a time through Press, which
 * applies a KeyPress handler and predicts the resulting text. The filter is either a shared
 * ControlUtil handler called directly or a dialog's own handler, reached through Raise, which
 * calls Control.OnKeyPress by reflection. The dialog tests build and dispose their forms inside
 * DialogDriver.Run.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace QuavoRia.Tests
{
    public class KeyPressTests
    {
        [Fact]
        public void IntegerBoxTakesDigitsButNoLeadingZero()
        {
            // A 0 into an empty box is refused while a 0 after 5 is kept, letters are refused, and
            // backspace turns 5 into an empty box.
            Assert.Equal(new[] { "", "5", "50", "5", "" }, new[] { Type("", '0'), Type("", '5'), Type("5", '0'), Type("5", 'a'), Type("5", '\b') });
            string Type(string text, char key) => Press(new TextBox { Text = text }, key, ControlUtil.KeyPressNumberTextBox);
        }

        [Fact]
        public void DecimalBoxTakesOnePointNotFirstAndTurnsFullWidthStopIntoPoint()
        {
            // A point in an empty box and a second point are both refused. The full-width 。 after
            // 1 gives 1., so the handler must rewrite KeyChar, which Press then appends.
            Assert.Equal(new[] { "", "1.", "1.", "1.5", "1.", "" }, new[] { Type("", '.'), Type("1", '.'), Type("1", '。'), Type("1.", '5'), Type("1.", '.'), Type("1", '\b') });
            string Type(string text, char key) => Press(new TextBox { Text = text }, key, ControlUtil.KeyPressDecimalTextBox);
        }

        [Fact]
        public void AttributeDialogDefaultValueFollowsTheAttributeType()
        {
            Document doc = TestModel.Open().ActiveUIDocument.Document;
            string[] typed = null;
            DialogDriver.Run(() =>
            {
                var dlg = new AttributeDialog(doc);
                var box = DialogDriver.Find<TextBox>(dlg, t => t.Name == "textBoxDefaultValue");
                string Type(ParameterType type, string text, char key)
                {
                    // The keys accepted depend on attType, which is set before each key. Integer
                    // takes a leading 0 but no point, YesNo takes 1 but not 2, Text takes letters,
                    // and Length acts as a decimal box.
                    dlg.attType = type;
                    box.Text = text;
                    return Press(box, key, Raise);
                }
                typed = new[] { Type(ParameterType.Integer, "", '0'), Type(ParameterType.Integer, "1", '.'), Type(ParameterType.YesNo, "", '1'), Type(ParameterType.YesNo, "", '2'),
                    Type(ParameterType.Text, "", 'a'), Type(ParameterType.Length, "", '.'), Type(ParameterType.Length, "1", '。'), Type(ParameterType.Length, "1.", '.'), Type(ParameterType.Length, "1", 'x') };
                dlg.Dispose();
            });
            Assert.Equal(new[] { "0", "1", "1", "", "a", "", "1.", "1.", "1" }, typed);
        }

        [Fact]
        public void CheckAttributeDialogNumberCellTurnsFullWidthStopIntoPoint()
        {
            UIDocument uidoc = TestModel.Open().ActiveUIDocument;
            string[] typed = null;
            DialogDriver.Run(() =>
            {
                var dlg = new CheckAttributeDialog(uidoc);
                var grid = new DataGridView();
                grid.Columns.Add("name", "name");
                grid.Columns.Add("value", "value");
                grid.Rows[grid.Rows.Add("宽度", "")].Tag = uidoc.Document.GetElement(new ElementId(200));
                // The dialog's private grid and cell indexes are set by reflection so that the
                // value column of the row tagged with element 200 is the current cell when keys
                // arrive.
                void Set(string field, object value) => typeof(CheckAttributeDialog).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dlg, value);
                Set("currentDataGrid", grid);
                Set("nRowIndex", 0);
                Set("nColIndex", 1);
                var box = DialogDriver.Find<TextBoxEx>(dlg);
                // Each starting text is paired with one key: a leading point and a second point
                // are refused, 。 becomes a point, and a letter is refused.
                typed = new[] { "", "1", "1.", "1" }.Zip(new[] { '.', '。', '.', 'x' }, (text, key) =>
                {
                    box.Text = text;
                    return Press(box, key, Raise);
                }).ToArray();
                dlg.Dispose();
            });
            Assert.Equal(new[] { "", "1.", "1.", "1" }, typed);
        }

        /// <summary>
        /// Calls the protected OnKeyPress, so every KeyPress handler attached to the control runs
        /// as it would for a real key.
        /// </summary>
        internal static void Raise(object box, KeyPressEventArgs e)
        {
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { e });
        }

        // Text the box would hold after the key: the filter's Handled decides, backspace removes the last character.
        internal static string Press(TextBox box, char key, KeyPressEventHandler filter)
        {
            var e = new KeyPressEventArgs(key);
            filter(box, e);
            // A key that is not handled is appended, except backspace, which trims one character;
            // Math.Max keeps an empty box empty.
            return e.Handled ? box.Text : e.KeyChar == '\b' ? box.Text.Substring(0, Math.Max(0, box.Text.Length - 1)) : box.Text + e.KeyChar;
        }
    }
}
