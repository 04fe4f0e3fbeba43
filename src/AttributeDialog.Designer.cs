namespace QuavoRia
{
    partial class AttributeDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxAttName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.checkBoxNecessary = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.radioButtonInstance = new System.Windows.Forms.RadioButton();
            this.radioButtonFamily = new System.Windows.Forms.RadioButton();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxDefaultValue = new System.Windows.Forms.TextBox();
            this.labelGroup = new System.Windows.Forms.Label();
            this.comboBoxGroup = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.labelUnitType = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "属性名称：";
            // 
            // textBoxAttName
            // 
            this.textBoxAttName.Location = new System.Drawing.Point(72, 13);
            this.textBoxAttName.Name = "textBoxAttName";
            this.textBoxAttName.Size = new System.Drawing.Size(184, 21);
            this.textBoxAttName.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 63);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "属性类型：";
            // 
            // comboBoxType
            // 
            this.comboBoxType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.comboBoxType.FormattingEnabled = true;
            this.comboBoxType.ItemHeight = 16;
            this.comboBoxType.Location = new System.Drawing.Point(72, 58);
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new System.Drawing.Size(184, 22);
            this.comboBoxType.TabIndex = 3;
            // 
            // checkBoxNecessary
            // 
            this.checkBoxNecessary.AutoSize = true;
            this.checkBoxNecessary.Checked = true;
            this.checkBoxNecessary.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxNecessary.Location = new System.Drawing.Point(15, 242);
            this.checkBoxNecessary.Name = "checkBoxNecessary";
            this.checkBoxNecessary.Size = new System.Drawing.Size(72, 16);
            this.checkBoxNecessary.TabIndex = 4;
            this.checkBoxNecessary.Text = "是否必需";
            this.checkBoxNecessary.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(14, 212);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "属性类别：";
            // 
            // radioButtonInstance
            // 
            this.radioButtonInstance.AutoSize = true;
            this.radioButtonInstance.Checked = true;
            this.radioButtonInstance.Location = new System.Drawing.Point(72, 211);
            this.radioButtonInstance.Name = "radioButtonInstance";
            this.radioButtonInstance.Size = new System.Drawing.Size(71, 16);
            this.radioButtonInstance.TabIndex = 6;
            this.radioButtonInstance.TabStop = true;
            this.radioButtonInstance.Text = "实例属性";
            this.radioButtonInstance.UseVisualStyleBackColor = true;
            // 
            // radioButtonFamily
            // 
            this.radioButtonFamily.AutoSize = true;
            this.radioButtonFamily.Location = new System.Drawing.Point(150, 211);
            this.radioButtonFamily.Name = "radioButtonFamily";
            this.radioButtonFamily.Size = new System.Drawing.Size(59, 16);
            this.radioButtonFamily.TabIndex = 7;
            this.radioButtonFamily.TabStop = true;
            this.radioButtonFamily.Text = "族属性";
            this.radioButtonFamily.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(43, 277);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 8;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(160, 277);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(25, 149);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 10;
            this.label4.Text = "默认值：";
            // 
            // textBoxDefaultValue
            // 
            this.textBoxDefaultValue.Location = new System.Drawing.Point(72, 144);
            this.textBoxDefaultValue.Name = "textBoxDefaultValue";
            this.textBoxDefaultValue.Size = new System.Drawing.Size(184, 21);
            this.textBoxDefaultValue.TabIndex = 11;
            // 
            // labelGroup
            // 
            this.labelGroup.AutoSize = true;
            this.labelGroup.Location = new System.Drawing.Point(14, 104);
            this.labelGroup.Name = "labelGroup";
            this.labelGroup.Size = new System.Drawing.Size(65, 12);
            this.labelGroup.TabIndex = 12;
            this.labelGroup.Text = "属性分组：";
            // 
            // comboBoxGroup
            // 
            this.comboBoxGroup.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.comboBoxGroup.FormattingEnabled = true;
            this.comboBoxGroup.Location = new System.Drawing.Point(72, 99);
            this.comboBoxGroup.Name = "comboBoxGroup";
            this.comboBoxGroup.Size = new System.Drawing.Size(184, 22);
            this.comboBoxGroup.TabIndex = 13;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(37, 180);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 12);
            this.label5.TabIndex = 14;
            this.label5.Text = "单位：";
            // 
            // labelUnitType
            // 
            this.labelUnitType.AutoSize = true;
            this.labelUnitType.Location = new System.Drawing.Point(72, 180);
            this.labelUnitType.Name = "labelUnitType";
            this.labelUnitType.Size = new System.Drawing.Size(17, 12);
            this.labelUnitType.TabIndex = 15;
            this.labelUnitType.Text = "无";
            // 
            // AttributeDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(268, 304);
            this.Controls.Add(this.labelUnitType);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.comboBoxGroup);
            this.Controls.Add(this.labelGroup);
            this.Controls.Add(this.textBoxDefaultValue);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.radioButtonFamily);
            this.Controls.Add(this.radioButtonInstance);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.checkBoxNecessary);
            this.Controls.Add(this.comboBoxType);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxAttName);
            this.Controls.Add(this.label1);
            this.Name = "AttributeDialog";
            this.Text = "添加属性";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxAttName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxType;
        private System.Windows.Forms.CheckBox checkBoxNecessary;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton radioButtonInstance;
        private System.Windows.Forms.RadioButton radioButtonFamily;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBoxDefaultValue;
        private System.Windows.Forms.Label labelGroup;
        private System.Windows.Forms.ComboBox comboBoxGroup;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label labelUnitType;
    }
}
