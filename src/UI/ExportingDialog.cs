/*
 * A small progress window with a bar and a message line. Each call to UpdateProgressValue sets
 * both, repaints at once and pumps pending window messages.
 */
using System.Windows.Forms;

namespace QuavoRia.UI
{
    /// <summary>
    /// 导出进度: shown modeless while the export runs on the UI thread, so each update paints at once.
    /// </summary>
    public class ExportingDialog : Form
    {
        public ExportingDialog()
        {
            InitializeComponent();
            this.CenterToScreen();
        }

        public void UpdateProgressValue(int value, string message)
        {
            // The bar keeps its default range of 0 to 100, and a value outside that range throws.
            progressBar.Value = value;
            labelMessage.Text = message;
            this.Refresh();
            // Pumps queued window messages so the window keeps responding while the caller's loop
            // holds the thread.
            Application.DoEvents();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.labelMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 12);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(360, 23);
            this.progressBar.TabIndex = 0;
            // 
            // labelMessage
            // 
            this.labelMessage.AutoSize = true;
            this.labelMessage.Location = new System.Drawing.Point(12, 46);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(0, 12);
            this.labelMessage.TabIndex = 1;
            // 
            // ExportingDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 72);
            this.ControlBox = false;
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ExportingDialog";
            this.ShowInTaskbar = false;
            this.Text = "正在导出";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label labelMessage;
    }
}
