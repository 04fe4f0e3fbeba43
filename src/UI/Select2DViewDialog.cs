/*
 * Lets the user tick the plans, sections and sheets to export with the model; templates are left
 * out. Views and list rows are added in the same order, so a ticked row's index also indexes the
 * kept views.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace QuavoRia.UI
{
    /// <summary>
    /// 选择二维视图: lists the plans, sections and sheets (no templates) to export with the model.
    /// </summary>
    public class Select2DViewDialog : Form
    {
        /// <summary>
        /// Runs parallel to the list box items: item i is the name of views[i]. Adding to one
        /// without the other would make GetSelecteView return the wrong ids.
        /// </summary>
        private List<Autodesk.Revit.DB.View> views = new List<Autodesk.Revit.DB.View>();

        public Select2DViewDialog(Document doc)
        {
            InitializeComponent();
            foreach (Element element in new FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.View)))
            {
                Autodesk.Revit.DB.View view = element as Autodesk.Revit.DB.View;
                // The cast cannot give null, because the collector returns only View elements. Any
                // view that is not a plan, section or sheet is skipped.
                if (view.IsTemplate || !(view is ViewPlan || view is ViewSection || view is ViewSheet))
                    continue;
                views.Add(view);
                checkedListBoxViews.Items.Add(view.Name);
            }
            this.CenterToScreen();
        }

        /// <summary>
        /// The ids of the ticked views.
        /// </summary>
        public List<ElementId> GetSelecteView()
        {
            List<ElementId> ids = new List<ElementId>();
            // CheckedIndices are in ascending order, so the ids come back in list order. With
            // nothing ticked, the list is empty.
            foreach (int index in checkedListBoxViews.CheckedIndices)
            {
                ids.Add(views[index].Id);
            }
            return ids;
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.checkedListBoxViews = new System.Windows.Forms.CheckedListBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(161, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "请勾选需要导出的二维视图：";
            // 
            // checkedListBoxViews
            // 
            this.checkedListBoxViews.CheckOnClick = true;
            this.checkedListBoxViews.FormattingEnabled = true;
            this.checkedListBoxViews.Location = new System.Drawing.Point(12, 28);
            this.checkedListBoxViews.Name = "checkedListBoxViews";
            this.checkedListBoxViews.Size = new System.Drawing.Size(300, 324);
            this.checkedListBoxViews.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(144, 362);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(80, 26);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(232, 362);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 26);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // Select2DViewDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(324, 400);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.checkedListBoxViews);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Select2DViewDialog";
            this.Text = "选择二维视图";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckedListBox checkedListBoxViews;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
