namespace QuavoRia.UI.View
{
    partial class BasicAttributeDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.groupBoxBuildingType = new System.Windows.Forms.GroupBox();
            this.comboBoxBuildingType3 = new System.Windows.Forms.ComboBox();
            this.comboBoxBuildingType2 = new System.Windows.Forms.ComboBox();
            this.comboBoxBuildingType1 = new System.Windows.Forms.ComboBox();
            this.groupBoxFireFightingSystem = new System.Windows.Forms.GroupBox();
            this.checkBoxSmartPrayWater = new System.Windows.Forms.CheckBox();
            this.checkBoxFightByWaterSpray = new System.Windows.Forms.CheckBox();
            this.checkBoxFightByRain = new System.Windows.Forms.CheckBox();
            this.checkBoxFightByMistSpray = new System.Windows.Forms.CheckBox();
            this.checkBoxFightByWaterCurtain = new System.Windows.Forms.CheckBox();
            this.checkBoxFightByFoam = new System.Windows.Forms.CheckBox();
            this.checkBoxFightByAir = new System.Windows.Forms.CheckBox();
            this.checkBoxFightByWater = new System.Windows.Forms.CheckBox();
            this.checkBoxFireExtinguishingSystem = new System.Windows.Forms.CheckBox();
            this.checkBoxFireAlarm = new System.Windows.Forms.CheckBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.groupBoxBasicInfo = new System.Windows.Forms.GroupBox();
            this.label16 = new System.Windows.Forms.Label();
            this.textBoxBuildingHeight = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.textBoxMaxLevelArea = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.textBoxMaxClearHeight = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.textBoxTotalBuildingArea = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.textBoxBelowGroundLevels = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.textBoxOverGroundLevels = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.textBoxTotalFloorLevels = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBoxLifeSpan = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBoxNaiHuoLevelDown = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxClimateZone = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxNaiHuoLevelUp = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxMinYongType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lbl_ModelVer = new System.Windows.Forms.Label();
            this.groupBoxMajor = new System.Windows.Forms.GroupBox();
            this.ckbMajorArch = new System.Windows.Forms.CheckBox();
            this.ckbMajorStru = new System.Windows.Forms.CheckBox();
            this.ckbMajorWater = new System.Windows.Forms.CheckBox();
            this.ckbMajorHeat = new System.Windows.Forms.CheckBox();
            this.ckbMajorElect = new System.Windows.Forms.CheckBox();
            this.ckbMajorOther = new System.Windows.Forms.CheckBox();
            this.groupBoxBuildingType.SuspendLayout();
            this.groupBoxFireFightingSystem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBoxBasicInfo.SuspendLayout();
            this.groupBoxMajor.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxBuildingType
            // 
            this.groupBoxBuildingType.Controls.Add(this.comboBoxBuildingType3);
            this.groupBoxBuildingType.Controls.Add(this.comboBoxBuildingType2);
            this.groupBoxBuildingType.Controls.Add(this.comboBoxBuildingType1);
            this.groupBoxBuildingType.Location = new System.Drawing.Point(6, 91);
            this.groupBoxBuildingType.Name = "groupBoxBuildingType";
            this.groupBoxBuildingType.Size = new System.Drawing.Size(310, 107);
            this.groupBoxBuildingType.TabIndex = 0;
            this.groupBoxBuildingType.TabStop = false;
            this.groupBoxBuildingType.Text = "建筑类型";
            // 
            // comboBoxBuildingType3
            // 
            this.comboBoxBuildingType3.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.comboBoxBuildingType3.FormattingEnabled = true;
            this.comboBoxBuildingType3.Location = new System.Drawing.Point(100, 75);
            this.comboBoxBuildingType3.Name = "comboBoxBuildingType3";
            this.comboBoxBuildingType3.Size = new System.Drawing.Size(203, 22);
            this.comboBoxBuildingType3.TabIndex = 2;
            // 
            // comboBoxBuildingType2
            // 
            this.comboBoxBuildingType2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.comboBoxBuildingType2.FormattingEnabled = true;
            this.comboBoxBuildingType2.Location = new System.Drawing.Point(100, 47);
            this.comboBoxBuildingType2.Name = "comboBoxBuildingType2";
            this.comboBoxBuildingType2.Size = new System.Drawing.Size(203, 22);
            this.comboBoxBuildingType2.TabIndex = 1;
            // 
            // comboBoxBuildingType1
            // 
            this.comboBoxBuildingType1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.comboBoxBuildingType1.FormattingEnabled = true;
            this.comboBoxBuildingType1.Location = new System.Drawing.Point(99, 18);
            this.comboBoxBuildingType1.Name = "comboBoxBuildingType1";
            this.comboBoxBuildingType1.Size = new System.Drawing.Size(204, 22);
            this.comboBoxBuildingType1.TabIndex = 0;
            // 
            // groupBoxFireFightingSystem
            // 
            this.groupBoxFireFightingSystem.Controls.Add(this.checkBoxSmartPrayWater);
            this.groupBoxFireFightingSystem.Controls.Add(this.checkBoxFightByWaterSpray);
            this.groupBoxFireFightingSystem.Controls.Add(this.checkBoxFightByRain);
            this.groupBoxFireFightingSystem.Controls.Add(this.checkBoxFightByMistSpray);
            this.groupBoxFireFightingSystem.Controls.Add(this.checkBoxFightByWaterCurtain);
            this.groupBoxFireFightingSystem.Controls.Add(this.checkBoxFightByFoam);
            this.groupBoxFireFightingSystem.Controls.Add(this.checkBoxFightByAir);
            this.groupBoxFireFightingSystem.Controls.Add(this.checkBoxFightByWater);
            this.groupBoxFireFightingSystem.Controls.Add(this.checkBoxFireExtinguishingSystem);
            this.groupBoxFireFightingSystem.Controls.Add(this.checkBoxFireAlarm);
            this.groupBoxFireFightingSystem.Controls.Add(this.pictureBox1);
            this.groupBoxFireFightingSystem.Location = new System.Drawing.Point(6, 205);
            this.groupBoxFireFightingSystem.Name = "groupBoxFireFightingSystem";
            this.groupBoxFireFightingSystem.Size = new System.Drawing.Size(310, 192);
            this.groupBoxFireFightingSystem.TabIndex = 1;
            this.groupBoxFireFightingSystem.TabStop = false;
            this.groupBoxFireFightingSystem.Text = "消防系统";
            // 
            // checkBoxSmartPrayWater
            // 
            this.checkBoxSmartPrayWater.AutoSize = true;
            this.checkBoxSmartPrayWater.Location = new System.Drawing.Point(131, 154);
            this.checkBoxSmartPrayWater.Name = "checkBoxSmartPrayWater";
            this.checkBoxSmartPrayWater.Size = new System.Drawing.Size(168, 16);
            this.checkBoxSmartPrayWater.TabIndex = 10;
            this.checkBoxSmartPrayWater.Text = "大空间智能型喷水灭火系统";
            this.checkBoxSmartPrayWater.UseVisualStyleBackColor = true;
            // 
            // checkBoxFightByWaterSpray
            // 
            this.checkBoxFightByWaterSpray.AutoSize = true;
            this.checkBoxFightByWaterSpray.Location = new System.Drawing.Point(10, 154);
            this.checkBoxFightByWaterSpray.Name = "checkBoxFightByWaterSpray";
            this.checkBoxFightByWaterSpray.Size = new System.Drawing.Size(108, 16);
            this.checkBoxFightByWaterSpray.TabIndex = 9;
            this.checkBoxFightByWaterSpray.Text = "水喷雾灭火系统";
            this.checkBoxFightByWaterSpray.UseVisualStyleBackColor = true;
            // 
            // checkBoxFightByRain
            // 
            this.checkBoxFightByRain.AutoSize = true;
            this.checkBoxFightByRain.Location = new System.Drawing.Point(131, 131);
            this.checkBoxFightByRain.Name = "checkBoxFightByRain";
            this.checkBoxFightByRain.Size = new System.Drawing.Size(120, 16);
            this.checkBoxFightByRain.TabIndex = 7;
            this.checkBoxFightByRain.Text = "雨淋自动喷水系统";
            this.checkBoxFightByRain.UseVisualStyleBackColor = true;
            // 
            // checkBoxFightByMistSpray
            // 
            this.checkBoxFightByMistSpray.AutoSize = true;
            this.checkBoxFightByMistSpray.Location = new System.Drawing.Point(10, 131);
            this.checkBoxFightByMistSpray.Name = "checkBoxFightByMistSpray";
            this.checkBoxFightByMistSpray.Size = new System.Drawing.Size(108, 16);
            this.checkBoxFightByMistSpray.TabIndex = 6;
            this.checkBoxFightByMistSpray.Text = "细水雾灭火系统";
            this.checkBoxFightByMistSpray.UseVisualStyleBackColor = true;
            // 
            // checkBoxFightByWaterCurtain
            // 
            this.checkBoxFightByWaterCurtain.AutoSize = true;
            this.checkBoxFightByWaterCurtain.Location = new System.Drawing.Point(131, 108);
            this.checkBoxFightByWaterCurtain.Name = "checkBoxFightByWaterCurtain";
            this.checkBoxFightByWaterCurtain.Size = new System.Drawing.Size(72, 16);
            this.checkBoxFightByWaterCurtain.TabIndex = 5;
            this.checkBoxFightByWaterCurtain.Text = "水幕系统";
            this.checkBoxFightByWaterCurtain.UseVisualStyleBackColor = true;
            // 
            // checkBoxFightByFoam
            // 
            this.checkBoxFightByFoam.AutoSize = true;
            this.checkBoxFightByFoam.Location = new System.Drawing.Point(9, 108);
            this.checkBoxFightByFoam.Name = "checkBoxFightByFoam";
            this.checkBoxFightByFoam.Size = new System.Drawing.Size(96, 16);
            this.checkBoxFightByFoam.TabIndex = 4;
            this.checkBoxFightByFoam.Text = "泡沫灭火系统";
            this.checkBoxFightByFoam.UseVisualStyleBackColor = true;
            // 
            // checkBoxFightByAir
            // 
            this.checkBoxFightByAir.AutoSize = true;
            this.checkBoxFightByAir.Location = new System.Drawing.Point(131, 84);
            this.checkBoxFightByAir.Name = "checkBoxFightByAir";
            this.checkBoxFightByAir.Size = new System.Drawing.Size(96, 16);
            this.checkBoxFightByAir.TabIndex = 3;
            this.checkBoxFightByAir.Text = "气体灭火系统";
            this.checkBoxFightByAir.UseVisualStyleBackColor = true;
            // 
            // checkBoxFightByWater
            // 
            this.checkBoxFightByWater.AutoSize = true;
            this.checkBoxFightByWater.Location = new System.Drawing.Point(9, 85);
            this.checkBoxFightByWater.Name = "checkBoxFightByWater";
            this.checkBoxFightByWater.Size = new System.Drawing.Size(120, 16);
            this.checkBoxFightByWater.TabIndex = 2;
            this.checkBoxFightByWater.Text = "自动喷水灭火系统";
            this.checkBoxFightByWater.UseVisualStyleBackColor = true;
            // 
            // checkBoxFireExtinguishingSystem
            // 
            this.checkBoxFireExtinguishingSystem.AutoSize = true;
            this.checkBoxFireExtinguishingSystem.Location = new System.Drawing.Point(6, 47);
            this.checkBoxFireExtinguishingSystem.Name = "checkBoxFireExtinguishingSystem";
            this.checkBoxFireExtinguishingSystem.Size = new System.Drawing.Size(120, 16);
            this.checkBoxFireExtinguishingSystem.TabIndex = 1;
            this.checkBoxFireExtinguishingSystem.Text = "火灾自动灭火系统";
            this.checkBoxFireExtinguishingSystem.UseVisualStyleBackColor = true;
            // 
            // checkBoxFireAlarm
            // 
            this.checkBoxFireAlarm.AutoSize = true;
            this.checkBoxFireAlarm.Location = new System.Drawing.Point(6, 24);
            this.checkBoxFireAlarm.Name = "checkBoxFireAlarm";
            this.checkBoxFireAlarm.Size = new System.Drawing.Size(120, 16);
            this.checkBoxFireAlarm.TabIndex = 0;
            this.checkBoxFireAlarm.Text = "火灾自动报警系统";
            this.checkBoxFireAlarm.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Location = new System.Drawing.Point(3, 71);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(301, 112);
            this.pictureBox1.TabIndex = 8;
            this.pictureBox1.TabStop = false;
            // 
            // groupBoxBasicInfo
            // 
            this.groupBoxBasicInfo.Controls.Add(this.label16);
            this.groupBoxBasicInfo.Controls.Add(this.textBoxBuildingHeight);
            this.groupBoxBasicInfo.Controls.Add(this.label15);
            this.groupBoxBasicInfo.Controls.Add(this.label14);
            this.groupBoxBasicInfo.Controls.Add(this.textBoxMaxLevelArea);
            this.groupBoxBasicInfo.Controls.Add(this.label13);
            this.groupBoxBasicInfo.Controls.Add(this.label12);
            this.groupBoxBasicInfo.Controls.Add(this.textBoxMaxClearHeight);
            this.groupBoxBasicInfo.Controls.Add(this.label11);
            this.groupBoxBasicInfo.Controls.Add(this.label10);
            this.groupBoxBasicInfo.Controls.Add(this.textBoxTotalBuildingArea);
            this.groupBoxBasicInfo.Controls.Add(this.label9);
            this.groupBoxBasicInfo.Controls.Add(this.textBoxBelowGroundLevels);
            this.groupBoxBasicInfo.Controls.Add(this.label8);
            this.groupBoxBasicInfo.Controls.Add(this.textBoxOverGroundLevels);
            this.groupBoxBasicInfo.Controls.Add(this.label7);
            this.groupBoxBasicInfo.Controls.Add(this.textBoxTotalFloorLevels);
            this.groupBoxBasicInfo.Controls.Add(this.label6);
            this.groupBoxBasicInfo.Controls.Add(this.comboBoxLifeSpan);
            this.groupBoxBasicInfo.Controls.Add(this.label5);
            this.groupBoxBasicInfo.Controls.Add(this.comboBoxNaiHuoLevelDown);
            this.groupBoxBasicInfo.Controls.Add(this.label4);
            this.groupBoxBasicInfo.Controls.Add(this.comboBoxClimateZone);
            this.groupBoxBasicInfo.Controls.Add(this.label3);
            this.groupBoxBasicInfo.Controls.Add(this.comboBoxNaiHuoLevelUp);
            this.groupBoxBasicInfo.Controls.Add(this.label2);
            this.groupBoxBasicInfo.Controls.Add(this.comboBoxMinYongType);
            this.groupBoxBasicInfo.Controls.Add(this.label1);
            this.groupBoxBasicInfo.Location = new System.Drawing.Point(324, 8);
            this.groupBoxBasicInfo.Name = "groupBoxBasicInfo";
            this.groupBoxBasicInfo.Size = new System.Drawing.Size(464, 317);
            this.groupBoxBasicInfo.TabIndex = 2;
            this.groupBoxBasicInfo.TabStop = false;
            this.groupBoxBasicInfo.Text = "基本信息";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(444, 292);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(17, 12);
            this.label16.TabIndex = 27;
            this.label16.Text = "米";
            // 
            // textBoxBuildingHeight
            // 
            this.textBoxBuildingHeight.Location = new System.Drawing.Point(328, 286);
            this.textBoxBuildingHeight.Name = "textBoxBuildingHeight";
            this.textBoxBuildingHeight.Size = new System.Drawing.Size(111, 21);
            this.textBoxBuildingHeight.TabIndex = 26;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(260, 291);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(65, 12);
            this.label15.TabIndex = 25;
            this.label15.Text = "建筑高度：";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(197, 292);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(41, 12);
            this.label14.TabIndex = 24;
            this.label14.Text = "平方米";
            // 
            // textBoxMaxLevelArea
            // 
            this.textBoxMaxLevelArea.Location = new System.Drawing.Point(112, 287);
            this.textBoxMaxLevelArea.Name = "textBoxMaxLevelArea";
            this.textBoxMaxLevelArea.Size = new System.Drawing.Size(81, 21);
            this.textBoxMaxLevelArea.TabIndex = 23;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(18, 291);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(89, 12);
            this.label13.TabIndex = 22;
            this.label13.Text = "最大楼层面积：";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(444, 260);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(17, 12);
            this.label12.TabIndex = 21;
            this.label12.Text = "米";
            // 
            // textBoxMaxClearHeight
            // 
            this.textBoxMaxClearHeight.Location = new System.Drawing.Point(328, 255);
            this.textBoxMaxClearHeight.Name = "textBoxMaxClearHeight";
            this.textBoxMaxClearHeight.Size = new System.Drawing.Size(111, 21);
            this.textBoxMaxClearHeight.TabIndex = 20;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(248, 260);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(77, 12);
            this.label11.TabIndex = 19;
            this.label11.Text = "最大净层高：";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(196, 260);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(41, 12);
            this.label10.TabIndex = 18;
            this.label10.Text = "平方米";
            // 
            // textBoxTotalBuildingArea
            // 
            this.textBoxTotalBuildingArea.Location = new System.Drawing.Point(112, 255);
            this.textBoxTotalBuildingArea.Name = "textBoxTotalBuildingArea";
            this.textBoxTotalBuildingArea.Size = new System.Drawing.Size(81, 21);
            this.textBoxTotalBuildingArea.TabIndex = 17;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(30, 259);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(77, 12);
            this.label9.TabIndex = 16;
            this.label9.Text = "建筑总面积：";
            // 
            // textBoxBelowGroundLevels
            // 
            this.textBoxBelowGroundLevels.Location = new System.Drawing.Point(328, 220);
            this.textBoxBelowGroundLevels.Name = "textBoxBelowGroundLevels";
            this.textBoxBelowGroundLevels.Size = new System.Drawing.Size(130, 21);
            this.textBoxBelowGroundLevels.TabIndex = 15;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(248, 225);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(77, 12);
            this.label8.TabIndex = 14;
            this.label8.Text = "地下总层数：";
            // 
            // textBoxOverGroundLevels
            // 
            this.textBoxOverGroundLevels.Location = new System.Drawing.Point(112, 221);
            this.textBoxOverGroundLevels.Name = "textBoxOverGroundLevels";
            this.textBoxOverGroundLevels.Size = new System.Drawing.Size(119, 21);
            this.textBoxOverGroundLevels.TabIndex = 13;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(30, 226);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(77, 12);
            this.label7.TabIndex = 12;
            this.label7.Text = "地上总层数：";
            // 
            // textBoxTotalFloorLevels
            // 
            this.textBoxTotalFloorLevels.Location = new System.Drawing.Point(112, 189);
            this.textBoxTotalFloorLevels.Name = "textBoxTotalFloorLevels";
            this.textBoxTotalFloorLevels.Size = new System.Drawing.Size(119, 21);
            this.textBoxTotalFloorLevels.TabIndex = 11;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(30, 195);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(77, 12);
            this.label6.TabIndex = 10;
            this.label6.Text = "建筑总层数：";
            // 
            // comboBoxLifeSpan
            // 
            this.comboBoxLifeSpan.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.comboBoxLifeSpan.FormattingEnabled = true;
            this.comboBoxLifeSpan.Location = new System.Drawing.Point(112, 88);
            this.comboBoxLifeSpan.Name = "comboBoxLifeSpan";
            this.comboBoxLifeSpan.Size = new System.Drawing.Size(119, 22);
            this.comboBoxLifeSpan.TabIndex = 9;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(42, 93);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "使用年限：";
            // 
            // comboBoxNaiHuoLevelDown
            // 
            this.comboBoxNaiHuoLevelDown.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.comboBoxNaiHuoLevelDown.FormattingEnabled = true;
            this.comboBoxNaiHuoLevelDown.Location = new System.Drawing.Point(112, 155);
            this.comboBoxNaiHuoLevelDown.Name = "comboBoxNaiHuoLevelDown";
            this.comboBoxNaiHuoLevelDown.Size = new System.Drawing.Size(119, 22);
            this.comboBoxNaiHuoLevelDown.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 160);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(101, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "耐火等级(地下)：";
            // 
            // comboBoxClimateZone
            // 
            this.comboBoxClimateZone.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.comboBoxClimateZone.FormattingEnabled = true;
            this.comboBoxClimateZone.Location = new System.Drawing.Point(112, 53);
            this.comboBoxClimateZone.Name = "comboBoxClimateZone";
            this.comboBoxClimateZone.Size = new System.Drawing.Size(119, 22);
            this.comboBoxClimateZone.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(42, 58);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "气候分区：";
            // 
            // comboBoxNaiHuoLevelUp
            // 
            this.comboBoxNaiHuoLevelUp.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.comboBoxNaiHuoLevelUp.FormattingEnabled = true;
            this.comboBoxNaiHuoLevelUp.Location = new System.Drawing.Point(112, 122);
            this.comboBoxNaiHuoLevelUp.Name = "comboBoxNaiHuoLevelUp";
            this.comboBoxNaiHuoLevelUp.Size = new System.Drawing.Size(119, 22);
            this.comboBoxNaiHuoLevelUp.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 126);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(101, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "耐火等级(地上)：";
            // 
            // comboBoxMinYongType
            // 
            this.comboBoxMinYongType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.comboBoxMinYongType.FormattingEnabled = true;
            this.comboBoxMinYongType.Location = new System.Drawing.Point(112, 18);
            this.comboBoxMinYongType.Name = "comboBoxMinYongType";
            this.comboBoxMinYongType.Size = new System.Drawing.Size(119, 22);
            this.comboBoxMinYongType.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "民用建筑分类：";
            // 
            // lbl_ModelVer
            // 
            this.lbl_ModelVer.AutoSize = true;
            this.lbl_ModelVer.Location = new System.Drawing.Point(9, 411);
            this.lbl_ModelVer.Name = "lbl_ModelVer";
            this.lbl_ModelVer.Size = new System.Drawing.Size(53, 12);
            this.lbl_ModelVer.TabIndex = 3;
            this.lbl_ModelVer.Text = "ModelVer";
            // 
            // groupBoxMajor
            // 
            this.groupBoxMajor.Controls.Add(this.ckbMajorHeat);
            this.groupBoxMajor.Controls.Add(this.ckbMajorOther);
            this.groupBoxMajor.Controls.Add(this.ckbMajorWater);
            this.groupBoxMajor.Controls.Add(this.ckbMajorElect);
            this.groupBoxMajor.Controls.Add(this.ckbMajorStru);
            this.groupBoxMajor.Controls.Add(this.ckbMajorArch);
            this.groupBoxMajor.Location = new System.Drawing.Point(6, 8);
            this.groupBoxMajor.Name = "groupBoxMajor";
            this.groupBoxMajor.Size = new System.Drawing.Size(310, 75);
            this.groupBoxMajor.TabIndex = 4;
            this.groupBoxMajor.TabStop = false;
            this.groupBoxMajor.Text = "模型专业信息";
            // 
            // ckbMajorArch
            // 
            this.ckbMajorArch.AutoSize = true;
            this.ckbMajorArch.Location = new System.Drawing.Point(7, 25);
            this.ckbMajorArch.Name = "ckbMajorArch";
            this.ckbMajorArch.Size = new System.Drawing.Size(72, 16);
            this.ckbMajorArch.TabIndex = 0;
            this.ckbMajorArch.Text = "建筑专业";
            this.ckbMajorArch.UseVisualStyleBackColor = true;
            // 
            // ckbMajorStru
            // 
            this.ckbMajorStru.AutoSize = true;
            this.ckbMajorStru.Location = new System.Drawing.Point(90, 25);
            this.ckbMajorStru.Name = "ckbMajorStru";
            this.ckbMajorStru.Size = new System.Drawing.Size(72, 16);
            this.ckbMajorStru.TabIndex = 0;
            this.ckbMajorStru.Text = "结构专业";
            this.ckbMajorStru.UseVisualStyleBackColor = true;
            // 
            // ckbMajorWater
            // 
            this.ckbMajorWater.AutoSize = true;
            this.ckbMajorWater.Location = new System.Drawing.Point(173, 25);
            this.ckbMajorWater.Name = "ckbMajorWater";
            this.ckbMajorWater.Size = new System.Drawing.Size(84, 16);
            this.ckbMajorWater.TabIndex = 0;
            this.ckbMajorWater.Text = "给排水专业";
            this.ckbMajorWater.UseVisualStyleBackColor = true;
            // 
            // ckbMajorHeat
            // 
            this.ckbMajorHeat.AutoSize = true;
            this.ckbMajorHeat.Location = new System.Drawing.Point(7, 49);
            this.ckbMajorHeat.Name = "ckbMajorHeat";
            this.ckbMajorHeat.Size = new System.Drawing.Size(72, 16);
            this.ckbMajorHeat.TabIndex = 0;
            this.ckbMajorHeat.Text = "暖通专业";
            this.ckbMajorHeat.UseVisualStyleBackColor = true;
            // 
            // ckbMajorElect
            // 
            this.ckbMajorElect.AutoSize = true;
            this.ckbMajorElect.Location = new System.Drawing.Point(90, 49);
            this.ckbMajorElect.Name = "ckbMajorElect";
            this.ckbMajorElect.Size = new System.Drawing.Size(72, 16);
            this.ckbMajorElect.TabIndex = 0;
            this.ckbMajorElect.Text = "电气专业";
            this.ckbMajorElect.UseVisualStyleBackColor = true;
            // 
            // ckbMajorOther
            // 
            this.ckbMajorOther.AutoSize = true;
            this.ckbMajorOther.Location = new System.Drawing.Point(173, 49);
            this.ckbMajorOther.Name = "ckbMajorOther";
            this.ckbMajorOther.Size = new System.Drawing.Size(72, 16);
            this.ckbMajorOther.TabIndex = 0;
            this.ckbMajorOther.Text = "其它专业";
            this.ckbMajorOther.UseVisualStyleBackColor = true;
            // 
            // BasicAttributeDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 435);
            this.ControlBox = false;
            this.Controls.Add(this.groupBoxMajor);
            this.Controls.Add(this.lbl_ModelVer);
            this.Controls.Add(this.groupBoxBasicInfo);
            this.Controls.Add(this.groupBoxFireFightingSystem);
            this.Controls.Add(this.groupBoxBuildingType);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BasicAttributeDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "BasicAttributeDialog";
            this.Load += new System.EventHandler(this.BasicAttributeDialog_Load);
            this.groupBoxBuildingType.ResumeLayout(false);
            this.groupBoxFireFightingSystem.ResumeLayout(false);
            this.groupBoxFireFightingSystem.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBoxBasicInfo.ResumeLayout(false);
            this.groupBoxBasicInfo.PerformLayout();
            this.groupBoxMajor.ResumeLayout(false);
            this.groupBoxMajor.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxBuildingType;
        private System.Windows.Forms.ComboBox comboBoxBuildingType3;
        private System.Windows.Forms.ComboBox comboBoxBuildingType2;
        private System.Windows.Forms.ComboBox comboBoxBuildingType1;
        private System.Windows.Forms.GroupBox groupBoxFireFightingSystem;
        private System.Windows.Forms.CheckBox checkBoxFightByAir;
        private System.Windows.Forms.CheckBox checkBoxFightByWater;
        private System.Windows.Forms.CheckBox checkBoxFireExtinguishingSystem;
        public System.Windows.Forms.CheckBox checkBoxFireAlarm;
        private System.Windows.Forms.CheckBox checkBoxFightByFoam;
        private System.Windows.Forms.CheckBox checkBoxFightByWaterCurtain;
        private System.Windows.Forms.CheckBox checkBoxSmartPrayWater;
        private System.Windows.Forms.CheckBox checkBoxFightByWaterSpray;
        private System.Windows.Forms.CheckBox checkBoxFightByRain;
        private System.Windows.Forms.CheckBox checkBoxFightByMistSpray;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.GroupBox groupBoxBasicInfo;
        private System.Windows.Forms.ComboBox comboBoxClimateZone;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBoxNaiHuoLevelUp;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxMinYongType;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxNaiHuoLevelDown;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBoxLifeSpan;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxOverGroundLevels;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textBoxTotalFloorLevels;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBoxBelowGroundLevels;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textBoxTotalBuildingArea;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox textBoxMaxClearHeight;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox textBoxBuildingHeight;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox textBoxMaxLevelArea;
        private System.Windows.Forms.Label lbl_ModelVer;
        private System.Windows.Forms.GroupBox groupBoxMajor;
        private System.Windows.Forms.CheckBox ckbMajorHeat;
        private System.Windows.Forms.CheckBox ckbMajorOther;
        private System.Windows.Forms.CheckBox ckbMajorWater;
        private System.Windows.Forms.CheckBox ckbMajorElect;
        private System.Windows.Forms.CheckBox ckbMajorStru;
        private System.Windows.Forms.CheckBox ckbMajorArch;
    }
}
