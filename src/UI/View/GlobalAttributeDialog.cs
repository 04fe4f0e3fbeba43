using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using CALDEZAModel;
using ParameterType = Autodesk.Revit.DB.ParameterType;

namespace QuavoRia.UI.View
{
    /// <summary>
    /// 全局参数设置: the basic and electric panels on one tab each. The panels reach this form as
    /// Parent.Parent.Parent (tab page, tab control, form), so the tab control sits directly on it.
    /// </summary>
    public partial class GlobalAttributeDialog : Form
    {
        private Document document;
        public BasicAttributeDialog basicDialog;
        public ElectricDialog electricDialog;

        public GlobalAttributeDialog(Document doc)
        {
            document = doc;
            InitializeComponent();

            basicDialog = new BasicAttributeDialog(doc);
            electricDialog = new ElectricDialog(doc);
            AddPanel(tabPageBasic, basicDialog);
            AddPanel(tabPageElectric, electricDialog);
            // Mono disables every other open form while a dialog is modal, the embedded panels too.
            this.Shown += (sender, e) =>
            {
                basicDialog.Enabled = true;
                electricDialog.Enabled = true;
            };

            this.CenterToScreen();
        }

        private void AddPanel(TabPage page, Form panel)
        {
            panel.TopLevel = false;
            panel.FormBorderStyle = FormBorderStyle.None;
            panel.Dock = DockStyle.Fill;
            page.Controls.Add(panel);
            panel.Visible = true;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            using (Transaction trans = new Transaction(document, "全局参数设置"))
            {
                trans.Start();
                SaveParameters(basicDialog.getGlobalParamters());
                SaveParameters(electricDialog.getGlobalParamters());
                trans.Commit();
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Stores every leaf below the node under the name the readers look up: the leaf's own
        /// name, or "技术夹层_净高(m)" style for the leaves of 技术夹层 and 闷顶/吊顶.
        /// </summary>
        private void SaveParameters(GlobalParamModel node)
        {
            string prefix = (node.name == "技术夹层" || node.name == "闷顶/吊顶") ? node.name + "_" : "";
            foreach (GlobalParamModel child in node.Val as List<GlobalParamModel>)
            {
                if (child.Val is List<GlobalParamModel>)
                    SaveParameters(child);
                else
                    SaveParameter(prefix + child.name, child);
            }
        }

        private void SaveParameter(string name, GlobalParamModel leaf)
        {
            object val = leaf.Val;
            GlobalParameter gp = Utils.getGlobalParameterByName(document, name);
            if (gp == null)
            {
                ParameterType type = ParameterType.Text;
                if (val is bool)
                    type = ParameterType.YesNo;
                else if (val is int)
                    type = ParameterType.Integer;
                else if (val is double)
                    type = IsLength(leaf) ? ParameterType.Length : ParameterType.Number;
                gp = GlobalParameter.Create(document, name, type);
            }

            if (val is bool)
                gp.SetValue(new IntegerParameterValue((bool)val ? 1 : 0));
            else if (val is int)
                gp.SetValue(new IntegerParameterValue((int)val));
            else if (val is double)
                // Utils.getGlobalParameterValue divides by the same factor when reading back.
                gp.SetValue(new DoubleParameterValue(Utils.ConvertDoubleValue(document, (double)val, gp.GetDefinition().ParameterType)));
            else
                gp.SetValue(new StringParameterValue(val == null ? "" : val.ToString()));
        }

        private static bool IsLength(GlobalParamModel leaf)
        {
            return leaf.type == CALDEZAModel.ParameterType.Length || leaf.type == CALDEZAModel.ParameterType.Height
                || leaf.type == CALDEZAModel.ParameterType.TYPE_LENGTH;
        }
    }
}
