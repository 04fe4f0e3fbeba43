using System.Windows.Forms;

namespace QuavoRia
{
    /// <summary>
    /// 单元格编辑框: the text box CheckAttributeDialog lays over a grid cell while it is edited.
    /// </summary>
    public class TextBoxEx : TextBox
    {
    }
}
