/*
 * Static WinForms helpers for styling controls and filtering keystrokes. cmbBind makes a ComboBox
 * an owner-drawn drop-down list. textBoxBind keeps a TextBox at a fixed height and re-centres its
 * single line through VerticalAlignText whenever its size or text changes. The two KeyPress
 * handlers are attached to text boxes to accept only integer or decimal input.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace QuavoRia
{
    public class ControlUtil
    {
        private const int EM_GETRECT = 0x00B2;
        private const int EM_SETRECTNP = 0x00B4;

        public static void cmbBind(ComboBox comBox, int itemHeight)
        {
            comBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comBox.ItemHeight = itemHeight;
            comBox.DrawMode = DrawMode.OwnerDrawFixed;
            // Items are drawn by hand so the text can be centred: with itemHeight 30 and a font
            // height of 18, the text starts 6 pixels below the item's top. Index is negative when
            // there is no item to paint.
            comBox.DrawItem += (sender, e) =>
            {
                if (e.Index < 0) return;
                e.DrawBackground();
                e.DrawFocusRectangle();
                using SolidBrush brush = new SolidBrush(e.ForeColor);
                e.Graphics.DrawString(comBox.Items[e.Index].ToString(), e.Font, brush, e.Bounds.X, e.Bounds.Y + (itemHeight - e.Font.Height) / 2);
            };
        }

        public static void textBoxBind(TextBox textBox, int itemHeight)
        {
            // Multiline lets Height take itemHeight. WordWrap off and the swallowed Enter key
            // below keep the content to one line.
            textBox.Multiline = true;
            textBox.WordWrap = false;
            textBox.Height = itemHeight;
            VerticalAlignText(textBox);

            textBox.ClientSizeChanged += (sender, e) => {
                VerticalAlignText(textBox);
                textBox.Refresh();
            };
            textBox.TextChanged += (sender, e) =>
            {
                VerticalAlignText(textBox);
                textBox.Refresh();
            };
            textBox.KeyPress += (sender, e) => {
                if (e.KeyChar == '\r') e.Handled = true;
            };
        }

        public static void VerticalAlignText(TextBox textBox)
        {
            // The height of a single space stands for one line of text. The formatting rectangle
            // read back is moved down by half the spare height plus one pixel, then set again
            // without a redraw, which is why the handlers in textBoxBind call Refresh afterwards.
            var textSize = System.Windows.Forms.TextRenderer.MeasureText(" ", textBox.Font);
            Rectangle rect = new Rectangle();
            SendMessage(textBox.Handle, EM_GETRECT, IntPtr.Zero, ref rect);
            rect.Y = (rect.Bottom - rect.Top - textSize.Height) / 2 + 1;
            rect.X = 1;
            SendMessage(textBox.Handle, EM_SETRECTNP, IntPtr.Zero, ref rect);
        }

        //TextBox输入整数
        public static void KeyPressNumberTextBox(object sender, KeyPressEventArgs e)
        {
            String lStrSum;
            int lKeyChar;
            // The checks look at the whole current text, not the caret position, so a leading zero
            // is refused only while the box is empty: '0' into "" is rejected, but '0' into "5" is
            // accepted.
            lStrSum = ((TextBox)sender).Text;
            lKeyChar = e.KeyChar;
            if (lKeyChar == '\b') //退格键
            {
                e.Handled = false;
                return;
            }
            else if (lStrSum.Length == 0 && lKeyChar == '0')//只能输入非0开头
            {
                e.Handled = true;
            }
            if ((lKeyChar < '0' || lKeyChar > '9')) //只能输入数字
            {
                e.Handled = true;
            }
        }

        //TextBox输入小数
        public static void KeyPressDecimalTextBox(object sender, KeyPressEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            String originalString = textBox.Text;
            int lKeyChar = e.KeyChar;
            // The full-width ideographic full stop is rewritten to '.' so both keyboards give a
            // decimal point.
            if (lKeyChar == '。')
            {
                lKeyChar = '.';
                e.KeyChar = '.';
            }
            if (lKeyChar < '0' || lKeyChar > '9')
            {
                if (lKeyChar != '\b' && lKeyChar != '.')//(退格键)只能输入数字和小数
                {
                    e.Handled = true;
                }
            }
            if (lKeyChar == '\b')
            {
                e.Handled = false;
                return;
            }
            // A point is accepted only after at least one character and only when none is present
            // yet: "3" followed by '.' gives "3.", while "3.1" followed by '.' is rejected.
            if (lKeyChar == '.')
            {
                if (textBox.Text.Length <= 0) e.Handled = true; //小数点不能在第一位
                else if (textBox.Text.Contains(".")) e.Handled = true; //小数位只能有一个小数点
                else e.Handled = false;
            }
        }

        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        private static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, ref Rectangle lParam);
    }
}
