/*
 * Embedded WinForms panel that edits the electrical global parameters of a Revit document and
 * turns them into, or builds them from, a GlobalParamModel tree rooted at 电气. The constructor
 * fills the combo boxes and builds mapControls, which maps parameter names to controls, then
 * passes that map and the document to Utils.InitData. After that it sets the voltage and the
 * emergency-lighting duration itself from their stored values. getGlobalParamters reads the
 * current control state into a tree, while the static getGlobalParamtersFromDocument builds a tree
 * with the same names straight from the document and drops every value it cannot find. The
 * duration is stored in seconds but shown in hours, and voltages appear as "220 V" in the list but
 * as integers in the tree.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CALDEZAModel;
using ParameterType = CALDEZAModel.ParameterType;

namespace QuavoRia.UI.View
{
    /// <summary>
    /// 电气
    /// </summary>
    public class ElectricDialog : System.Windows.Forms.Form
    {
        Document document;
        /// <summary>
        /// Maps a parameter name to the control that shows it. Every key except the duration text
        /// box matches a name that getGlobalParamtersFromDocument passes to
        /// Utils.getGlobalParameterValueByName, including the group-prefixed ones such as
        /// 技术夹层_有较多可燃物. Dictionary.Add throws on a repeated key, so each key must be unique.
        /// </summary>
        Dictionary<string, Control> mapControls;
        /// <summary>
        /// Dispose only disposes this container when it is not null.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Order matters here: the controls must exist (InitializeComponent) and the map must be
        /// complete before Utils.InitData runs. The voltage and duration lines at the end run last,
        /// so their values are the ones that stay on screen.
        /// </summary>
        public ElectricDialog(Document doc)
        {
            document = doc;
            InitializeComponent();

            // Without a border and with TopLevel set to false, the form can be added to another
            // control's Controls collection. WinForms throws if a top-level form is added to a
            // Controls collection.
            FormBorderStyle = FormBorderStyle.None;
            TopLevel = false;
            this.mapControls = new Dictionary<string, Control>();

            ControlUtil.textBoxBind(this.textBoxSelfPowerDuration, 24);
            ControlUtil.textBoxBind(this.textBoxNianLeiJiCiShu, 24);
            ControlUtil.textBoxBind(this.textBoxPingJunLeiBao, 24);
            ControlUtil.textBoxBind(this.textBoxClearHeight1, 24);
            ControlUtil.textBoxBind(this.textBoxClearHeight2, 24);
            // This key says 连续 and ends in (小时), so it does not equal the document parameter
            // 应急疏散照明备用电源持续供电时间. That text box is filled at the end of the constructor from the
            // stored seconds.
            mapControls.Add("应急疏散照明备用电源连续供电时间(小时)", this.textBoxSelfPowerDuration);
            mapControls.Add("年预计雷击次数(次/a)", this.textBoxNianLeiJiCiShu);
            mapControls.Add("平均雷暴日(d/a)", this.textBoxPingJunLeiBao);
            mapControls.Add("技术夹层_净高(m)", this.textBoxClearHeight1);
            mapControls.Add("闷顶/吊顶_净高(m)", this.textBoxClearHeight2);
            this.textBoxSelfPowerDuration.KeyPress += new KeyPressEventHandler(ControlUtil.KeyPressDecimalTextBox);
            this.textBoxNianLeiJiCiShu.KeyPress += new KeyPressEventHandler(ControlUtil.KeyPressDecimalTextBox);
            // Only the thunder-day box gets the whole-number key filter. This matches the
            // int.TryParse check in getGlobalParamters. The other four boxes accept decimals.
            this.textBoxPingJunLeiBao.KeyPress += new KeyPressEventHandler(ControlUtil.KeyPressNumberTextBox);
            this.textBoxClearHeight1.KeyPress += new KeyPressEventHandler(ControlUtil.KeyPressDecimalTextBox);
            this.textBoxClearHeight2.KeyPress += new KeyPressEventHandler(ControlUtil.KeyPressDecimalTextBox);

            //负荷等级
            comboBoxLoadLevel.Items.Add("特级负荷");
            comboBoxLoadLevel.Items.Add("一级负荷");
            comboBoxLoadLevel.Items.Add("二级负荷");
            comboBoxLoadLevel.Items.Add("三级负荷");
            // Starting at index 0 means each list shows a choice even when the document holds no
            // value. It also means getGlobalParamters never reads an empty selection from these
            // boxes unless the user clears the text.
            comboBoxLoadLevel.SelectedIndex = 0;
            this.mapControls.Add("负荷等级", this.comboBoxLoadLevel);

            //供电回路
            comboBoxPowerSupplyLoop.Items.Add("单回路供电");
            comboBoxPowerSupplyLoop.Items.Add("双回路供电");
            comboBoxPowerSupplyLoop.SelectedIndex = 0;
            this.mapControls.Add("供电回路", this.comboBoxPowerSupplyLoop);

            //供电电源
            comboBoxPower.Items.Add("单电源供电");
            comboBoxPower.Items.Add("双电源供电");
            comboBoxPower.SelectedIndex = 0;
            this.mapControls.Add("供电电源", this.comboBoxPower);

            //电源电压
            comboBoxPowerVoltage.Items.Add("220 V");
            comboBoxPowerVoltage.Items.Add("380 V");
            comboBoxPowerVoltage.Items.Add("110 V");
            comboBoxPowerVoltage.SelectedIndex = 0;
            this.mapControls.Add("电源电压", this.comboBoxPowerVoltage);

            //接地系统类型
            comboBoxJieDiType.Items.Add("工作接地");
            comboBoxJieDiType.Items.Add("系统接地");
            comboBoxJieDiType.Items.Add("防雷接地");
            comboBoxJieDiType.Items.Add("保护接地");
            comboBoxJieDiType.SelectedIndex = 0;
            this.mapControls.Add("接地系统类型", this.comboBoxJieDiType);

            //防雷等级
            comboBoxFangLeiDengJi.Items.Add("一级防雷");
            comboBoxFangLeiDengJi.Items.Add("二级防雷");
            comboBoxFangLeiDengJi.Items.Add("三级防雷");
            comboBoxFangLeiDengJi.SelectedIndex = 0;
            this.mapControls.Add("防雷等级", this.comboBoxFangLeiDengJi);

            ControlUtil.cmbBind(this.comboBoxLoadLevel, 20);
            ControlUtil.cmbBind(this.comboBoxPowerSupplyLoop, 20);
            ControlUtil.cmbBind(this.comboBoxPower, 20);
            ControlUtil.cmbBind(this.comboBoxJieDiType, 20);
            ControlUtil.cmbBind(this.comboBoxFangLeiDengJi, 20);
            ControlUtil.cmbBind(this.comboBoxLightningStrokeNumber, 20);
            ControlUtil.cmbBind(this.comboBoxJieDiType, 20);
            ControlUtil.cmbBind(this.comboBoxPowerVoltage, 20);

            // Only this check box is wired to CheckBoxClicked. Its state is copied to the basic
            // dialog on each user click.
            checkBoxFireAutoAlarm.Click += new EventHandler(CheckBoxClicked);

            // These two check boxes sit directly on the form, outside every group box, so the loop
            // below never reaches them. Their captions are used as keys.
            mapControls.Add(checkBoxImportantIllumination.Text, checkBoxImportantIllumination);
            mapControls.Add(checkBoxShengguangBaoJing.Text, checkBoxShengguangBaoJing);

            // Only direct children of these five group boxes are scanned. Combo boxes and text
            // boxes were mapped above, so the loop adds check boxes only.
            List<GroupBox> listBox = new List<GroupBox>();
            listBox.Add(groupBox1);
            listBox.Add(groupBox2);
            listBox.Add(groupBox3);
            listBox.Add(groupBox4);
            listBox.Add(groupBox5);
            foreach (GroupBox box in listBox)
            {
                for (int i = 0; i < box.Controls.Count; i++)
                {
                    Control ctrl = box.Controls[i];
                    if (ctrl is CheckBox)
                    {
                        // Both of these group boxes contain check boxes captioned 有较多可燃物 and
                        // 是否设置火灾自动报警系统. Using the bare caption would repeat a key, and
                        // Dictionary.Add would throw.
                        if (box == groupBox4 || box == groupBox5)
                        {
                            // For example, groupBox4.Text 技术夹层 plus 有较多可燃物 gives the key
                            // 技术夹层_有较多可燃物. This key depends on the group box caption set in
                            // InitializeComponent, so renaming the caption changes the key.
                            string name = string.Format(box.Text + "_" + ctrl.Text);
                            this.mapControls.Add(name, ctrl);
                        }
                        else
                        {
                            this.mapControls.Add(ctrl.Text, ctrl);
                        }
                    }
                    
                }
            }
            // Receives the finished map together with the document. Any control added to the form
            // after this line is not part of what InitData is given.
            Utils.InitData(doc, mapControls);

            // This reads the same 电源电压 entry that is in the map, and it overrides whatever
            // selection was made earlier, because the stored text has to be matched against the
            // "NNN V" items.
            string value = Utils.getGlobalParameterValueByName(doc, "电源电压");
            //220V 显示为动态更新后的类型
            if(value.Length>0)
            {
                // The stored text is parsed as a double first, so both "380" and "380.0" work.
                // Convert.ToInt32 then rounds to the nearest integer, so 380.0 gives 380, and
                // string.Format turns it into "380 V".
                int volts = Convert.ToInt32(Convert.ToDouble(value));
                value = string.Format("{0} V", volts);

                // IndexOf compares the whole item text, so "380 V" gives index 1. A value such as
                // "400 V" gives -1, and the selection is left unchanged.
                int index = comboBoxPowerVoltage.Items.IndexOf(value);
                if(index>=0)
                {
                    comboBoxPowerVoltage.SelectedIndex = index;
                }
            }
            //持续供电时间以秒存储，显示为小时
            value = Utils.getGlobalParameterValueByName(doc, "应急疏散照明备用电源持续供电时间");
            // The value is in seconds. For example, 5400 becomes 1.5 and 86400 becomes 24. An
            // empty string leaves the text box as it was.
            if (value.Length > 0)
            {
                textBoxSelfPowerDuration.Text = string.Format("{0}", Convert.ToDouble(value) / 3600);
            }
        }

        /// <summary>
        /// 获取全局参数
        /// </summary>
        public GlobalParamModel getGlobalParamters()
        {
            // Builds the export tree from the current state of the controls. A group node's Val is
            // the list of its children, and a leaf's Val is a scalar. Each child is given its
            // parent in the constructor and is also added to the parent's list. Check boxes and
            // combo boxes are always exported; text boxes only when their text parses as a number
            // (年预计雷击次数, kept as text, when non-empty).
            GlobalParamModel electricData = new GlobalParamModel();
            electricData.name = "电气";
            List<GlobalParamModel> electricList = new List<GlobalParamModel>();
            electricData.Val = electricList;

            //电源情况
            GlobalParamModel powerStatusData = new GlobalParamModel(electricData);
            // Every node is both given its parent in the constructor and added to the parent's
            // list. Leaving out either step would make the parent link and the child list
            // disagree.
            electricList.Add(powerStatusData);
            powerStatusData.name = "电源情况";
            List<GlobalParamModel> powerStatusList = new List<GlobalParamModel>();
            powerStatusData.Val = powerStatusList;

            //-负荷等级
            GlobalParamModel loadLevelData = new GlobalParamModel(powerStatusData);
            powerStatusList.Add(loadLevelData);
            loadLevelData.name = "负荷等级";
            loadLevelData.type = ParameterType.TYPE_TEXT;
            loadLevelData.Val = this.comboBoxLoadLevel.Text;
            //-供电回路
            GlobalParamModel supplyLoopData = new GlobalParamModel(powerStatusData);
            powerStatusList.Add(supplyLoopData);
            supplyLoopData.name = "供电回路";
            supplyLoopData.type = ParameterType.TYPE_TEXT;
            supplyLoopData.Val = this.comboBoxPowerSupplyLoop.Text;
            //-供电电源
            GlobalParamModel supplyPowerData = new GlobalParamModel(powerStatusData);
            powerStatusList.Add(supplyPowerData);
            supplyPowerData.name = "供电电源";
            supplyPowerData.type = ParameterType.TYPE_TEXT;
            supplyPowerData.Val = this.comboBoxPower.Text;
            //-电源电压
            GlobalParamModel powerVoltageData = new GlobalParamModel(powerStatusData);
            powerStatusList.Add(powerVoltageData);
            powerVoltageData.name = "电源电压";
            powerVoltageData.type = ParameterType.TYPE_ELECTRICAL_POTENTIAL;
            //删除名称的类型
            string tempStr = this.comboBoxPowerVoltage.Text;
            // The number is taken from the first three characters of the display text, so "220 V"
            // becomes "220" and then 220. This holds only while the text starts with three digits.
            tempStr = tempStr.Substring(0, 3);
            powerVoltageData.Val = Convert.ToInt32(tempStr);
            //-是否设置自备电源
            if (this.checkBoxSelfPower.Checked)
            {
                // This line is reached only when the box is ticked. An unticked box adds no node
                // at all, so this entry is never exported as false.
                GlobalParamModel selfPowerData = new GlobalParamModel(powerStatusData);
                powerStatusList.Add(selfPowerData);
                selfPowerData.name = "是否设置自备电源";
                selfPowerData.type = ParameterType.TYPE_BOOLEAN;
                selfPowerData.Val = true;
            }
            //-应急疏散照明备用电源持续供电时间
            if (double.TryParse(this.textBoxSelfPowerDuration.Text, out _))
            {
                // The check only passes when the text parses as a double. Empty text or text that
                // does not parse adds no node, so no exception is raised.
                GlobalParamModel powerTimeData = new GlobalParamModel(powerStatusData);
                powerStatusList.Add(powerTimeData);
                powerTimeData.name = "应急疏散照明备用电源持续供电时间";
                powerTimeData.type = ParameterType.TYPE_TIME;
                // Hours are turned back into seconds for storage. For example, 1.5 × 3600 = 5400,
                // which reverses the division done in the constructor.
                powerTimeData.Val = Convert.ToDouble(this.textBoxSelfPowerDuration.Text) * 3600;
            }

            //电气系统
            GlobalParamModel electricSystemData = new GlobalParamModel(electricData);
            electricList.Add(electricSystemData);
            electricSystemData.name = "电气系统";
            List<GlobalParamModel> electricSystemList = new List<GlobalParamModel>();
            electricSystemData.Val = electricSystemList;
            //-火灾自动报警系统
            GlobalParamModel fireAutoAlarmData = new GlobalParamModel(electricSystemData);
            electricSystemList.Add(fireAutoAlarmData);
            fireAutoAlarmData.name = "火灾自动报警系统";
            fireAutoAlarmData.type = ParameterType.TYPE_BOOLEAN;
            // This box is the one mirrored into the basic dialog by CheckBoxClicked. Its own value
            // is still exported here unchanged.
            fireAutoAlarmData.Val = this.checkBoxFireAutoAlarm.Checked;
            //-集中报警系统
            GlobalParamModel concentrateAlarmData = new GlobalParamModel(electricSystemData);
            electricSystemList.Add(concentrateAlarmData);
            concentrateAlarmData.name = "集中报警系统";
            concentrateAlarmData.type = ParameterType.TYPE_BOOLEAN;
            concentrateAlarmData.Val = this.checkBoxConcentrateAlarm.Checked;
            //-控制中心报警系统
            GlobalParamModel controlCenterAlarmData = new GlobalParamModel(electricSystemData);
            electricSystemList.Add(controlCenterAlarmData);
            controlCenterAlarmData.name = "控制中心报警系统";
            controlCenterAlarmData.type = ParameterType.TYPE_BOOLEAN;
            controlCenterAlarmData.Val = this.checkBoxControlCenterAlarm.Checked;
            //-照明供电系统
            GlobalParamModel lightSupplySystemData = new GlobalParamModel(electricSystemData);
            electricSystemList.Add(lightSupplySystemData);
            lightSupplySystemData.name = "照明供电系统";
            lightSupplySystemData.type = ParameterType.TYPE_BOOLEAN;
            lightSupplySystemData.Val = this.checkBoxIlluminationSupply.Checked;

            //商店营业厅是否需装设重点照明
            GlobalParamModel importantIlluminationData = new GlobalParamModel(electricData);
            // These three entries hang directly under electricData and not under a group. This
            // matches the controls placed on the form itself rather than inside a group box.
            electricList.Add(importantIlluminationData);
            importantIlluminationData.name = "商店营业厅是否需装设重点照明";
            importantIlluminationData.type = ParameterType.TYPE_BOOLEAN;
            importantIlluminationData.Val = this.checkBoxImportantIllumination.Checked;

            //再确认火灾后启动建筑内的所有火灾声光报警器
            GlobalParamModel qrhzhqdData = new GlobalParamModel(electricData);
            electricList.Add(qrhzhqdData);
            qrhzhqdData.name = "再确认火灾后启动建筑内的所有火灾声光报警器";
            qrhzhqdData.type = ParameterType.TYPE_BOOLEAN;
            qrhzhqdData.Val = this.checkBoxShengguangBaoJing.Checked;

            //接地系统类型
            GlobalParamModel GroundingSystemTypeData = new GlobalParamModel(electricData);
            electricList.Add(GroundingSystemTypeData);
            GroundingSystemTypeData.name = "接地系统类型";
            GroundingSystemTypeData.type = ParameterType.TYPE_TEXT;
            GroundingSystemTypeData.Val = this.comboBoxJieDiType.Text;

            //建筑防雷相关属性
            GlobalParamModel buildLightningData = new GlobalParamModel(electricData);
            electricList.Add(buildLightningData);
            buildLightningData.name = "建筑防雷相关属性";
            List<GlobalParamModel> buildLightningList = new List<GlobalParamModel>();
            buildLightningData.Val = buildLightningList;

            //-防雷等级
            GlobalParamModel lightningGradeData = new GlobalParamModel(buildLightningData);
            buildLightningList.Add(lightningGradeData);
            lightningGradeData.name = "防雷等级";
            lightningGradeData.type = ParameterType.TYPE_TEXT;
            lightningGradeData.Val = this.comboBoxFangLeiDengJi.Text;
            //-年预计雷击次数(次/a)
            if (this.textBoxNianLeiJiCiShu.Text.Length > 0)
            {
                // Any non-empty text is exported unchanged as a string, with no numeric check. For
                // example, "0.05" stays the text "0.05".
                GlobalParamModel lightningStrikeTimesData = new GlobalParamModel(buildLightningData);
                buildLightningList.Add(lightningStrikeTimesData);
                lightningStrikeTimesData.name = "年预计雷击次数(次/a)";
                /// 这个录入值带有单位
                lightningStrikeTimesData.type = ParameterType.TYPE_TEXT;
                lightningStrikeTimesData.Val = this.textBoxNianLeiJiCiShu.Text;
            }
            //-建筑群中最高建筑物
            GlobalParamModel heightestBuildingData = new GlobalParamModel(buildLightningData);
            buildLightningList.Add(heightestBuildingData);
            heightestBuildingData.name = "建筑群中最高建筑物";
            heightestBuildingData.type = ParameterType.TYPE_BOOLEAN;
            heightestBuildingData.Val = this.checkBoxHeightestBuilding.Checked;
            //-位于建筑群边缘
            GlobalParamModel marginBuildingData = new GlobalParamModel(buildLightningData);
            buildLightningList.Add(marginBuildingData);
            marginBuildingData.name = "位于建筑群边缘";
            marginBuildingData.type = ParameterType.TYPE_BOOLEAN;
            marginBuildingData.Val = this.checkBoxMarginBuilding.Checked;
            //-是否为通过调查确认当地遭受过雷击灾害的类似建筑物
            GlobalParamModel zaoShouLeiJiData = new GlobalParamModel(buildLightningData);
            buildLightningList.Add(zaoShouLeiJiData);
            zaoShouLeiJiData.name = "是否为通过调查确认当地遭受过雷击灾害的类似建筑物";
            zaoShouLeiJiData.type = ParameterType.TYPE_BOOLEAN;
            zaoShouLeiJiData.Val = this.checkBoxZaoShouLeiJi.Checked;
            //-历史上雷害事故
            GlobalParamModel leihaishigudData = new GlobalParamModel(buildLightningData);
            buildLightningList.Add(leihaishigudData);
            leihaishigudData.name = "历史上雷害事故";
            leihaishigudData.type = ParameterType.TYPE_TEXT;
            // Exported as free text even when empty, because the constructor adds no items to this
            // combo box.
            leihaishigudData.Val = this.comboBoxLightningStrokeNumber.Text;
            //-平均雷暴日(d/a)
            if (int.TryParse(this.textBoxPingJunLeiBao.Text, out _))
            {
                GlobalParamModel averageLightningData = new GlobalParamModel(buildLightningData);
                buildLightningList.Add(averageLightningData);
                averageLightningData.name = "平均雷暴日(d/a)";
                //bug  DYT-19726  double值改为int
                averageLightningData.type = ParameterType.TYPE_INTERGER;
                // Convert.ToInt32 on a string accepts only whole numbers, so the box takes digits
                // only and text such as a pasted "12.5" is left out above.
                averageLightningData.Val = Convert.ToInt32(this.textBoxPingJunLeiBao.Text);
            }

            //技术夹层
            GlobalParamModel jishuJiaCengData = new GlobalParamModel(electricData);
            electricList.Add(jishuJiaCengData);
            jishuJiaCengData.name = "技术夹层";
            List<GlobalParamModel> jishuJiaCengList = new List<GlobalParamModel>();
            jishuJiaCengData.Val = jishuJiaCengList;

            //-有较多可燃物
            GlobalParamModel keranwuData = new GlobalParamModel(jishuJiaCengData);
            jishuJiaCengList.Add(keranwuData);
            keranwuData.name = "有较多可燃物";
            keranwuData.type = ParameterType.TYPE_BOOLEAN;
            keranwuData.Val = this.checkBoxKeRanWu1.Checked;

            //-净高(m)
            if (double.TryParse(this.textBoxClearHeight1.Text, out _))
            {
                // Exported as a plain double under TYPE_LENGTH. For example, typing "3.5" gives
                // 3.5.
                GlobalParamModel clearHeightData = new GlobalParamModel(jishuJiaCengData);
                jishuJiaCengList.Add(clearHeightData);
                clearHeightData.name = "净高(m)";
                clearHeightData.type = ParameterType.TYPE_LENGTH;
                clearHeightData.Val = Convert.ToDouble(this.textBoxClearHeight1.Text);
            }

            //-是否设置火灾自动报警系统
            GlobalParamModel setFireAutoAlarmData = new GlobalParamModel(jishuJiaCengData);
            jishuJiaCengList.Add(setFireAutoAlarmData);
            setFireAutoAlarmData.name = "是否设置火灾自动报警系统";
            setFireAutoAlarmData.type = ParameterType.TYPE_BOOLEAN;
            setFireAutoAlarmData.Val = this.checkBoxSetFireAutoAlarm1.Checked;

            //闷顶/吊顶
            GlobalParamModel menDingData = new GlobalParamModel(electricData);
            electricList.Add(menDingData);
            menDingData.name = "闷顶/吊顶";
            List<GlobalParamModel> menDingList = new List<GlobalParamModel>();
            menDingData.Val = menDingList;
            //-有较多可燃物
            GlobalParamModel keranwu2Data = new GlobalParamModel(menDingData);
            menDingList.Add(keranwu2Data);
            keranwu2Data.name = "有较多可燃物";
            keranwu2Data.type = ParameterType.TYPE_BOOLEAN;
            keranwu2Data.Val = this.checkBoxKeRanWu2.Checked;

            //-净高(m)
            if (double.TryParse(this.textBoxClearHeight2.Text, out _))
            {
                GlobalParamModel clearHeight2Data = new GlobalParamModel(menDingData);
                menDingList.Add(clearHeight2Data);
                clearHeight2Data.name = "净高(m)";
                clearHeight2Data.type = ParameterType.TYPE_LENGTH;
                clearHeight2Data.Val = Convert.ToDouble(this.textBoxClearHeight2.Text);
            }

            //-是否设置火灾自动报警系统
            GlobalParamModel setFireAutoAlarm2Data = new GlobalParamModel(menDingData);
            menDingList.Add(setFireAutoAlarm2Data);
            setFireAutoAlarm2Data.name = "是否设置火灾自动报警系统";
            setFireAutoAlarm2Data.type = ParameterType.TYPE_BOOLEAN;
            setFireAutoAlarm2Data.Val = this.checkBoxSetFireAutoAlarm2.Checked;

            // Group nodes are added in screen order: 电源情况, 电气系统, three loose entries, 建筑防雷相关属性,
            // 技术夹层, 闷顶/吊顶. Each group holds the entries that passed the checks above.
            return electricData;
        }

        /// <summary>
        /// 从模型中获取全局参数
        /// </summary>
        public static GlobalParamModel getGlobalParamtersFromDocument(Document doc)
        {
            // These scratch variables are reused by every lookup. Each node copies the value into
            // Val right after its own call, so a later lookup cannot change an earlier node's
            // value. When a lookup returns false, the node takes a leftover value but is never
            // added.
            bool boolValue = false;
            int intValue = 0;
            double doubleValue = 0;
            string strValue = "";

            // The names and nesting mirror getGlobalParamters, so the two trees can be compared by
            // name. Here, though, a node appears only when the document holds a value for it.
            GlobalParamModel electricData = new GlobalParamModel();
            electricData.name = "电气";
            List<GlobalParamModel> electricList = new List<GlobalParamModel>();
            electricData.Val = electricList;

            //电源情况
            GlobalParamModel powerStatusData = new GlobalParamModel(electricData);
            // The group is created with its parent but is not added yet. The end of the method
            // appends it only if at least one child was found, so empty groups never appear.
            powerStatusData.name = "电源情况";
            List<GlobalParamModel> powerStatusList = new List<GlobalParamModel>();
            powerStatusData.Val = powerStatusList;

            //-负荷等级
            GlobalParamModel loadLevelData = new GlobalParamModel(powerStatusData);
            loadLevelData.name = "负荷等级";
            loadLevelData.type = ParameterType.TYPE_TEXT;
            // The string overload signals a missing value with an empty string. Each text entry is
            // kept only when the returned string is non-empty.
            strValue = Utils.getGlobalParameterValueByName(doc, loadLevelData.name);
            loadLevelData.Val = strValue;
            if (strValue.Length > 0) powerStatusList.Add(loadLevelData);

            //-供电回路
            GlobalParamModel supplyLoopData = new GlobalParamModel(powerStatusData);
            supplyLoopData.name = "供电回路";
            supplyLoopData.type = ParameterType.TYPE_TEXT;
            strValue = Utils.getGlobalParameterValueByName(doc, supplyLoopData.name);
            supplyLoopData.Val = strValue;
            if (strValue.Length > 0) powerStatusList.Add(supplyLoopData);

            //-供电电源
            GlobalParamModel supplyPowerData = new GlobalParamModel(powerStatusData);
            supplyPowerData.name = "供电电源";
            supplyPowerData.type = ParameterType.TYPE_TEXT;
            strValue = Utils.getGlobalParameterValueByName(doc, supplyPowerData.name);
            supplyPowerData.Val = strValue;
            if (strValue.Length > 0) powerStatusList.Add(supplyPowerData);

            //-电源电压
            GlobalParamModel powerVoltageData = new GlobalParamModel(powerStatusData);
            powerVoltageData.name = "电源电压";
            powerVoltageData.type = ParameterType.TYPE_ELECTRICAL_POTENTIAL;
            // The typed overloads report through their return value whether the parameter was
            // found, and write the value through ref. The unit name V goes with the integer,
            // because the tree holds 220, not "220 V".
            bool hasPowerVoltage = Utils.getGlobalParameterValueByName(doc, powerVoltageData.name, ref intValue);
            powerVoltageData.Val = intValue;
            powerVoltageData.unitname = "V";
            if (hasPowerVoltage) powerStatusList.Add(powerVoltageData);

            //-是否设置自备电源
            GlobalParamModel isSelfPowerData = new GlobalParamModel(powerStatusData);
            isSelfPowerData.name = "是否设置自备电源";
            isSelfPowerData.type = ParameterType.TYPE_BOOLEAN;
            bool hasSelfPower = Utils.getGlobalParameterValueByName(doc, isSelfPowerData.name, ref boolValue);
            isSelfPowerData.Val = boolValue;
            if (hasSelfPower) powerStatusList.Add(isSelfPowerData);

            //-应急疏散照明备用电源持续供电时间
            GlobalParamModel powerTimeData = new GlobalParamModel(powerStatusData);
            powerTimeData.name = "应急疏散照明备用电源持续供电时间";
            powerTimeData.type = ParameterType.TYPE_TIME;
            bool hasPowerTime = Utils.getGlobalParameterValueByName(doc, powerTimeData.name, ref doubleValue);
            // The document holds seconds, but this tree holds hours, for example 7200 / 3600 = 2
            // with unit 小时. The getGlobalParamters tree holds seconds for the same name.
            powerTimeData.Val = doubleValue / 3600;
            powerTimeData.unitname = "小时";
            if (hasPowerTime) powerStatusList.Add(powerTimeData);

            //电气系统
            GlobalParamModel electricSystemData = new GlobalParamModel(electricData);
            electricSystemData.name = "电气系统";
            List<GlobalParamModel> electricSystemList = new List<GlobalParamModel>();
            electricSystemData.Val = electricSystemList;
            //-火灾自动报警系统
            GlobalParamModel fireAutoAlarmData = new GlobalParamModel(electricSystemData);
            fireAutoAlarmData.name = "火灾自动报警系统";
            fireAutoAlarmData.type = ParameterType.TYPE_BOOLEAN;
            bool hasFireAutoAlarm = Utils.getGlobalParameterValueByName(doc, fireAutoAlarmData.name, ref boolValue);
            fireAutoAlarmData.Val = boolValue;
            if (hasFireAutoAlarm) electricSystemList.Add(fireAutoAlarmData);

            //-集中报警系统
            GlobalParamModel concentrateAlarmData = new GlobalParamModel(electricSystemData);
            concentrateAlarmData.name = "集中报警系统";
            concentrateAlarmData.type = ParameterType.TYPE_BOOLEAN;
            bool hasConcentrateAlarm = Utils.getGlobalParameterValueByName(doc, concentrateAlarmData.name, ref boolValue);
            concentrateAlarmData.Val = boolValue;
            if (hasConcentrateAlarm) electricSystemList.Add(concentrateAlarmData);

            //-控制中心报警系统
            GlobalParamModel controlCenterAlarmData = new GlobalParamModel(electricSystemData);
            controlCenterAlarmData.name = "控制中心报警系统";
            controlCenterAlarmData.type = ParameterType.TYPE_BOOLEAN;
            bool hasControlCenterAlarm = Utils.getGlobalParameterValueByName(doc, controlCenterAlarmData.name, ref boolValue);
            controlCenterAlarmData.Val = boolValue;
            if (hasControlCenterAlarm) electricSystemList.Add(controlCenterAlarmData);

            //-照明供电系统
            GlobalParamModel lightSupplySystemData = new GlobalParamModel(electricSystemData);
            lightSupplySystemData.name = "照明供电系统";
            lightSupplySystemData.type = ParameterType.TYPE_BOOLEAN;
            bool hasLightSupplySystem = Utils.getGlobalParameterValueByName(doc, lightSupplySystemData.name, ref boolValue);
            lightSupplySystemData.Val = boolValue;
            if (hasLightSupplySystem) electricSystemList.Add(lightSupplySystemData);

            //商店营业厅是否需装设重点照明
            GlobalParamModel importantIlluminationData = new GlobalParamModel(electricData);
            importantIlluminationData.name = "商店营业厅是否需装设重点照明";
            importantIlluminationData.type = ParameterType.TYPE_BOOLEAN;
            bool hasImportantIllumination = Utils.getGlobalParameterValueByName(doc, importantIlluminationData.name, ref boolValue);
            importantIlluminationData.Val = boolValue;
            if (hasImportantIllumination) electricList.Add(importantIlluminationData);

            //再确认火灾后启动建筑内的所有火灾声光报警器
            GlobalParamModel qrhzhqdData = new GlobalParamModel(electricData);
            qrhzhqdData.name = "再确认火灾后启动建筑内的所有火灾声光报警器";
            qrhzhqdData.type = ParameterType.TYPE_BOOLEAN;
            bool hasShengguangBaoJing = Utils.getGlobalParameterValueByName(doc, qrhzhqdData.name, ref boolValue);
            qrhzhqdData.Val = boolValue;
            if (hasShengguangBaoJing) electricList.Add(qrhzhqdData);

            //接地系统类型
            GlobalParamModel GroundingSystemTypeData = new GlobalParamModel(electricData);
            GroundingSystemTypeData.name = "接地系统类型";
            GroundingSystemTypeData.type = ParameterType.TYPE_TEXT;
            strValue = Utils.getGlobalParameterValueByName(doc, GroundingSystemTypeData.name);
            GroundingSystemTypeData.Val = strValue;
            if (strValue.Length > 0) electricList.Add(GroundingSystemTypeData);

            //建筑防雷相关属性
            GlobalParamModel buildLightningData = new GlobalParamModel(electricData);
            buildLightningData.name = "建筑防雷相关属性";
            List<GlobalParamModel> buildLightningList = new List<GlobalParamModel>();
            buildLightningData.Val = buildLightningList;
            //-防雷等级
            GlobalParamModel lightningGradeData = new GlobalParamModel(buildLightningData);
            lightningGradeData.name = "防雷等级";
            lightningGradeData.type = ParameterType.TYPE_TEXT;
            strValue = Utils.getGlobalParameterValueByName(doc, lightningGradeData.name);
            lightningGradeData.Val = strValue;
            if (strValue.Length > 0) buildLightningList.Add(lightningGradeData);

            //-年预计雷击次数(次/a)
            GlobalParamModel lightningStrikeTimesData = new GlobalParamModel(buildLightningData);
            lightningStrikeTimesData.name = "年预计雷击次数(次/a)";
            lightningStrikeTimesData.type = ParameterType.TYPE_TEXT;
            strValue = Utils.getGlobalParameterValueByName(doc, lightningStrikeTimesData.name);
            lightningStrikeTimesData.Val = strValue;
            if (strValue.Length > 0) buildLightningList.Add(lightningStrikeTimesData);

            //-建筑群中最高建筑物
            GlobalParamModel heightestBuildingData = new GlobalParamModel(buildLightningData);
            heightestBuildingData.name = "建筑群中最高建筑物";
            heightestBuildingData.type = ParameterType.TYPE_BOOLEAN;
            bool hasHeightestBuilding = Utils.getGlobalParameterValueByName(doc, heightestBuildingData.name, ref boolValue);
            heightestBuildingData.Val = boolValue;
            if (hasHeightestBuilding) buildLightningList.Add(heightestBuildingData);

            //-位于建筑群边缘
            GlobalParamModel marginBuildingData = new GlobalParamModel(buildLightningData);
            marginBuildingData.name = "位于建筑群边缘";
            marginBuildingData.type = ParameterType.TYPE_BOOLEAN;
            bool hasMarginBuilding = Utils.getGlobalParameterValueByName(doc, marginBuildingData.name, ref boolValue);
            marginBuildingData.Val = boolValue;
            if (hasMarginBuilding) buildLightningList.Add(marginBuildingData);

            //-是否为通过调查确认当地遭受过雷击灾害的类似建筑物
            GlobalParamModel zaoShouLeiJiData = new GlobalParamModel(buildLightningData);
            zaoShouLeiJiData.name = "是否为通过调查确认当地遭受过雷击灾害的类似建筑物";
            zaoShouLeiJiData.type = ParameterType.TYPE_BOOLEAN;
            bool hasZaoShouLeiJi = Utils.getGlobalParameterValueByName(doc, zaoShouLeiJiData.name, ref boolValue);
            zaoShouLeiJiData.Val = boolValue;
            if (hasZaoShouLeiJi) buildLightningList.Add(zaoShouLeiJiData);

            //-历史上雷害事故
            GlobalParamModel leihaishigudData = new GlobalParamModel(buildLightningData);
            leihaishigudData.name = "历史上雷害事故";
            leihaishigudData.type = ParameterType.TYPE_TEXT;
            strValue = Utils.getGlobalParameterValueByName(doc, leihaishigudData.name);
            leihaishigudData.Val = strValue;
            if (strValue.Length > 0) buildLightningList.Add(leihaishigudData);

            //-平均雷暴日(d/a)
            GlobalParamModel averageLightningData = new GlobalParamModel(buildLightningData);
            averageLightningData.name = "平均雷暴日(d/a)";
            averageLightningData.type = ParameterType.TYPE_INTERGER;
            bool hasAverageLightning = Utils.getGlobalParameterValueByName(doc, averageLightningData.name, ref intValue);
            averageLightningData.Val = intValue;
            averageLightningData.unitname = "d/a";
            if (hasAverageLightning) buildLightningList.Add(averageLightningData);

            //技术夹层
            GlobalParamModel jishuJiaCengData = new GlobalParamModel(electricData);
            jishuJiaCengData.name = "技术夹层";
            List<GlobalParamModel> jishuJiaCengList = new List<GlobalParamModel>();
            jishuJiaCengData.Val = jishuJiaCengList;
            //-有较多可燃物
            GlobalParamModel keranwuData = new GlobalParamModel(jishuJiaCengData);
            keranwuData.name = "有较多可燃物";
            keranwuData.type = ParameterType.TYPE_BOOLEAN;
            // The lookup name carries the group prefix (技术夹层_有较多可燃物), which is the same form as
            // the constructor's map keys. The node itself keeps only the short name.
            bool hasKeranwu = Utils.getGlobalParameterValueByName(doc, jishuJiaCengData.name + "_" + keranwuData.name, ref boolValue);
            keranwuData.Val = boolValue;
            if (hasKeranwu) jishuJiaCengList.Add(keranwuData);

            //-净高(m)
            GlobalParamModel clearHeightData = new GlobalParamModel(jishuJiaCengData);
            clearHeightData.name = "净高(m)";
            clearHeightData.type = ParameterType.TYPE_LENGTH;
            bool hasClearHeight = Utils.getGlobalParameterValueByName(doc, jishuJiaCengData.name + "_" + clearHeightData.name, ref doubleValue);
            clearHeightData.Val = doubleValue;
            clearHeightData.unitname = "米";
            if (hasClearHeight) jishuJiaCengList.Add(clearHeightData);

            //-是否设置火灾自动报警系统
            GlobalParamModel setFireAutoAlarmData = new GlobalParamModel(jishuJiaCengData);
            setFireAutoAlarmData.name = "是否设置火灾自动报警系统";
            setFireAutoAlarmData.type = ParameterType.TYPE_BOOLEAN;
            bool hasSetFireAutoAlarm = Utils.getGlobalParameterValueByName(doc, jishuJiaCengData.name + "_" + setFireAutoAlarmData.name, ref boolValue);
            setFireAutoAlarmData.Val = boolValue;
            if (hasSetFireAutoAlarm) jishuJiaCengList.Add(setFireAutoAlarmData);

            //闷顶/吊顶
            GlobalParamModel menDingData = new GlobalParamModel(electricData);
            menDingData.name = "闷顶/吊顶";
            List<GlobalParamModel> menDingList = new List<GlobalParamModel>();
            menDingData.Val = menDingList;

            //-有较多可燃物
            GlobalParamModel keranwu2Data = new GlobalParamModel(menDingData);
            keranwu2Data.name = "有较多可燃物";
            keranwu2Data.type = ParameterType.TYPE_BOOLEAN;
            bool hasKeranwu2 = Utils.getGlobalParameterValueByName(doc, menDingData.name + "_" + keranwu2Data.name, ref boolValue);
            keranwu2Data.Val = boolValue;
            if (hasKeranwu2) menDingList.Add(keranwu2Data);

            //-净高(m)
            GlobalParamModel clearHeight2Data = new GlobalParamModel(menDingData);
            clearHeight2Data.name = "净高(m)";
            clearHeight2Data.type = ParameterType.TYPE_LENGTH;
            bool hasClearHeight2 = Utils.getGlobalParameterValueByName(doc, menDingData.name + "_" + clearHeight2Data.name, ref doubleValue);
            clearHeight2Data.Val = doubleValue;
            clearHeight2Data.unitname = "米";
            if (hasClearHeight2) menDingList.Add(clearHeight2Data);

            //-是否设置火灾自动报警系统
            GlobalParamModel setFireAutoAlarm2Data = new GlobalParamModel(menDingData);
            setFireAutoAlarm2Data.name = "是否设置火灾自动报警系统";
            setFireAutoAlarm2Data.type = ParameterType.TYPE_BOOLEAN;
            bool hasSetFireAutoAlarm2 = Utils.getGlobalParameterValueByName(doc, menDingData.name + "_" + setFireAutoAlarm2Data.name, ref boolValue);
            setFireAutoAlarm2Data.Val = boolValue;
            if (hasSetFireAutoAlarm2) menDingList.Add(setFireAutoAlarm2Data);

             // The groups are appended after the loose entries, so the loose entries come first.
             // The order here is 重点照明, 声光报警器, 接地系统类型, then the non-empty groups. This differs from
             // the screen order used by getGlobalParamters.
             if (powerStatusList.Count > 0) electricList.Add(powerStatusData);
             if (electricSystemList.Count > 0) electricList.Add(electricSystemData);
             if (buildLightningList.Count > 0) electricList.Add(buildLightningData);
             if (jishuJiaCengList.Count > 0) electricList.Add(jishuJiaCengData);
             if (menDingList.Count > 0) electricList.Add(menDingData);


            return electricData;
        }
        

        /// <summary>
        /// Copies the fire-alarm tick one way, from this panel to the basic dialog. Code that sets
        /// Checked does not raise Click, so only user clicks are copied.
        /// </summary>
        public void CheckBoxClicked(object sender, EventArgs e)
        {
            // The handler expects this panel to sit exactly three Parent levels below a
            // GlobalAttributeDialog. If it does not, the as cast gives null and reading
            // basicDialog throws NullReferenceException.
            if (sender == this.checkBoxFireAutoAlarm)
            {
                (this.Parent.Parent.Parent as GlobalAttributeDialog).basicDialog.checkBoxFireAlarm.Checked = this.checkBoxFireAutoAlarm.Checked;
            }
        }

        /// <summary>
        /// Follows the usual Form pattern: managed components are released only when disposing is
        /// true, then the base form releases its own resources.
        /// </summary>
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxLoadLevel = new System.Windows.Forms.ComboBox();
            this.comboBoxPowerSupplyLoop = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxPower = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxPowerVoltage = new System.Windows.Forms.ComboBox();
            this.checkBoxSelfPower = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxSelfPowerDuration = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBoxFireAutoAlarm = new System.Windows.Forms.CheckBox();
            this.checkBoxConcentrateAlarm = new System.Windows.Forms.CheckBox();
            this.checkBoxControlCenterAlarm = new System.Windows.Forms.CheckBox();
            this.checkBoxIlluminationSupply = new System.Windows.Forms.CheckBox();
            this.checkBoxImportantIllumination = new System.Windows.Forms.CheckBox();
            this.checkBoxShengguangBaoJing = new System.Windows.Forms.CheckBox();
            this.comboBoxJieDiType = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.comboBoxFangLeiDengJi = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.textBoxNianLeiJiCiShu = new System.Windows.Forms.TextBox();
            this.checkBoxHeightestBuilding = new System.Windows.Forms.CheckBox();
            this.checkBoxMarginBuilding = new System.Windows.Forms.CheckBox();
            this.checkBoxZaoShouLeiJi = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.comboBoxLightningStrokeNumber = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.textBoxPingJunLeiBao = new System.Windows.Forms.TextBox();
            this.checkBoxKeRanWu1 = new System.Windows.Forms.CheckBox();
            this.label11 = new System.Windows.Forms.Label();
            this.textBoxClearHeight1 = new System.Windows.Forms.TextBox();
            this.checkBoxSetFireAutoAlarm1 = new System.Windows.Forms.CheckBox();
            this.checkBoxKeRanWu2 = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.textBoxClearHeight2 = new System.Windows.Forms.TextBox();
            this.checkBoxSetFireAutoAlarm2 = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBoxSelfPowerDuration);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.checkBoxSelfPower);
            this.groupBox1.Controls.Add(this.comboBoxPowerVoltage);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.comboBoxPower);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.comboBoxPowerSupplyLoop);
            this.groupBox1.Controls.Add(this.comboBoxLoadLevel);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(8, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(417, 153);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "电源情况";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "负荷等级：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(221, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "供电回路：";
            // 
            // comboBoxLoadLevel
            // 
            this.comboBoxLoadLevel.FormattingEnabled = true;
            this.comboBoxLoadLevel.Location = new System.Drawing.Point(73, 16);
            this.comboBoxLoadLevel.Name = "comboBoxLoadLevel";
            this.comboBoxLoadLevel.Size = new System.Drawing.Size(121, 20);
            this.comboBoxLoadLevel.TabIndex = 3;
            // 
            // comboBoxPowerSupplyLoop
            // 
            this.comboBoxPowerSupplyLoop.FormattingEnabled = true;
            this.comboBoxPowerSupplyLoop.Location = new System.Drawing.Point(287, 15);
            this.comboBoxPowerSupplyLoop.Name = "comboBoxPowerSupplyLoop";
            this.comboBoxPowerSupplyLoop.Size = new System.Drawing.Size(121, 20);
            this.comboBoxPowerSupplyLoop.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 55);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "供电电源：";
            // 
            // comboBoxPower
            // 
            this.comboBoxPower.FormattingEnabled = true;
            this.comboBoxPower.Location = new System.Drawing.Point(73, 52);
            this.comboBoxPower.Name = "comboBoxPower";
            this.comboBoxPower.Size = new System.Drawing.Size(121, 20);
            this.comboBoxPower.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(223, 55);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 7;
            this.label4.Text = "电源电压：";
            // 
            // comboBoxPowerVoltage
            // 
            this.comboBoxPowerVoltage.FormattingEnabled = true;
            this.comboBoxPowerVoltage.Location = new System.Drawing.Point(287, 51);
            this.comboBoxPowerVoltage.Name = "comboBoxPowerVoltage";
            this.comboBoxPowerVoltage.Size = new System.Drawing.Size(121, 20);
            this.comboBoxPowerVoltage.TabIndex = 8;
            // 
            // checkBoxSelfPower
            // 
            this.checkBoxSelfPower.AutoSize = true;
            this.checkBoxSelfPower.Location = new System.Drawing.Point(11, 91);
            this.checkBoxSelfPower.Name = "checkBoxSelfPower";
            this.checkBoxSelfPower.Size = new System.Drawing.Size(120, 16);
            this.checkBoxSelfPower.TabIndex = 9;
            this.checkBoxSelfPower.Text = "是否设置自备电源";
            this.checkBoxSelfPower.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(11, 124);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(245, 12);
            this.label5.TabIndex = 10;
            this.label5.Text = "应急疏散照明备用电源连续供电时间(小时)：";
            // 
            // textBoxSelfPowerDuration
            // 
            this.textBoxSelfPowerDuration.Location = new System.Drawing.Point(258, 118);
            this.textBoxSelfPowerDuration.Name = "textBoxSelfPowerDuration";
            this.textBoxSelfPowerDuration.Size = new System.Drawing.Size(100, 21);
            this.textBoxSelfPowerDuration.TabIndex = 11;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkBoxIlluminationSupply);
            this.groupBox2.Controls.Add(this.checkBoxControlCenterAlarm);
            this.groupBox2.Controls.Add(this.checkBoxConcentrateAlarm);
            this.groupBox2.Controls.Add(this.checkBoxFireAutoAlarm);
            this.groupBox2.Location = new System.Drawing.Point(8, 168);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(417, 86);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "电气系统";
            // 
            // checkBoxFireAutoAlarm
            // 
            this.checkBoxFireAutoAlarm.AutoSize = true;
            this.checkBoxFireAutoAlarm.Location = new System.Drawing.Point(11, 21);
            this.checkBoxFireAutoAlarm.Name = "checkBoxFireAutoAlarm";
            this.checkBoxFireAutoAlarm.Size = new System.Drawing.Size(120, 16);
            this.checkBoxFireAutoAlarm.TabIndex = 0;
            this.checkBoxFireAutoAlarm.Text = "火灾自动报警系统";
            this.checkBoxFireAutoAlarm.UseVisualStyleBackColor = true;
            // 
            // checkBoxConcentrateAlarm
            // 
            this.checkBoxConcentrateAlarm.AutoSize = true;
            this.checkBoxConcentrateAlarm.Location = new System.Drawing.Point(236, 21);
            this.checkBoxConcentrateAlarm.Name = "checkBoxConcentrateAlarm";
            this.checkBoxConcentrateAlarm.Size = new System.Drawing.Size(96, 16);
            this.checkBoxConcentrateAlarm.TabIndex = 1;
            this.checkBoxConcentrateAlarm.Text = "集中报警系统";
            this.checkBoxConcentrateAlarm.UseVisualStyleBackColor = true;
            // 
            // checkBoxControlCenterAlarm
            // 
            this.checkBoxControlCenterAlarm.AutoSize = true;
            this.checkBoxControlCenterAlarm.Location = new System.Drawing.Point(11, 57);
            this.checkBoxControlCenterAlarm.Name = "checkBoxControlCenterAlarm";
            this.checkBoxControlCenterAlarm.Size = new System.Drawing.Size(120, 16);
            this.checkBoxControlCenterAlarm.TabIndex = 2;
            this.checkBoxControlCenterAlarm.Text = "控制中心报警系统";
            this.checkBoxControlCenterAlarm.UseVisualStyleBackColor = true;
            // 
            // checkBoxIlluminationSupply
            // 
            this.checkBoxIlluminationSupply.AutoSize = true;
            this.checkBoxIlluminationSupply.Location = new System.Drawing.Point(236, 57);
            this.checkBoxIlluminationSupply.Name = "checkBoxIlluminationSupply";
            this.checkBoxIlluminationSupply.Size = new System.Drawing.Size(96, 16);
            this.checkBoxIlluminationSupply.TabIndex = 3;
            this.checkBoxIlluminationSupply.Text = "照明供电系统";
            this.checkBoxIlluminationSupply.UseVisualStyleBackColor = true;
            // 
            // checkBoxImportantIllumination
            // 
            this.checkBoxImportantIllumination.AutoSize = true;
            this.checkBoxImportantIllumination.Location = new System.Drawing.Point(8, 261);
            this.checkBoxImportantIllumination.Name = "checkBoxImportantIllumination";
            this.checkBoxImportantIllumination.Size = new System.Drawing.Size(192, 16);
            this.checkBoxImportantIllumination.TabIndex = 2;
            this.checkBoxImportantIllumination.Text = "商店营业厅是否需装设重点照明";
            this.checkBoxImportantIllumination.UseVisualStyleBackColor = true;
            // 
            // checkBoxShengguangBaoJing
            // 
            this.checkBoxShengguangBaoJing.AutoSize = true;
            this.checkBoxShengguangBaoJing.Location = new System.Drawing.Point(8, 295);
            this.checkBoxShengguangBaoJing.Name = "checkBoxShengguangBaoJing";
            this.checkBoxShengguangBaoJing.Size = new System.Drawing.Size(276, 16);
            this.checkBoxShengguangBaoJing.TabIndex = 3;
            this.checkBoxShengguangBaoJing.Text = "再确认火灾后启动建筑内的所有火灾声光报警器";
            this.checkBoxShengguangBaoJing.UseVisualStyleBackColor = true;
            // 
            // comboBoxJieDiType
            // 
            this.comboBoxJieDiType.FormattingEnabled = true;
            this.comboBoxJieDiType.Location = new System.Drawing.Point(99, 332);
            this.comboBoxJieDiType.Name = "comboBoxJieDiType";
            this.comboBoxJieDiType.Size = new System.Drawing.Size(121, 20);
            this.comboBoxJieDiType.TabIndex = 4;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 338);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(89, 12);
            this.label6.TabIndex = 5;
            this.label6.Text = "接地系统类型：";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.textBoxPingJunLeiBao);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.comboBoxLightningStrokeNumber);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.checkBoxZaoShouLeiJi);
            this.groupBox3.Controls.Add(this.checkBoxMarginBuilding);
            this.groupBox3.Controls.Add(this.checkBoxHeightestBuilding);
            this.groupBox3.Controls.Add(this.textBoxNianLeiJiCiShu);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.comboBoxFangLeiDengJi);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Location = new System.Drawing.Point(436, 5);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(356, 227);
            this.groupBox3.TabIndex = 6;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "建筑防雷相关属性";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.checkBoxSetFireAutoAlarm1);
            this.groupBox4.Controls.Add(this.textBoxClearHeight1);
            this.groupBox4.Controls.Add(this.label11);
            this.groupBox4.Controls.Add(this.checkBoxKeRanWu1);
            this.groupBox4.Location = new System.Drawing.Point(436, 238);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(356, 97);
            this.groupBox4.TabIndex = 7;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "技术夹层";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.checkBoxSetFireAutoAlarm2);
            this.groupBox5.Controls.Add(this.textBoxClearHeight2);
            this.groupBox5.Controls.Add(this.label12);
            this.groupBox5.Controls.Add(this.checkBoxKeRanWu2);
            this.groupBox5.Location = new System.Drawing.Point(436, 341);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(356, 105);
            this.groupBox5.TabIndex = 8;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "闷顶/吊顶";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(7, 25);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 12);
            this.label7.TabIndex = 0;
            this.label7.Text = "防雷等级：";
            // 
            // comboBoxFangLeiDengJi
            // 
            this.comboBoxFangLeiDengJi.FormattingEnabled = true;
            this.comboBoxFangLeiDengJi.Location = new System.Drawing.Point(79, 19);
            this.comboBoxFangLeiDengJi.Name = "comboBoxFangLeiDengJi";
            this.comboBoxFangLeiDengJi.Size = new System.Drawing.Size(189, 20);
            this.comboBoxFangLeiDengJi.TabIndex = 1;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(7, 58);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(137, 12);
            this.label8.TabIndex = 2;
            this.label8.Text = "年预计雷击次数(次/a)：";
            // 
            // textBoxNianLeiJiCiShu
            // 
            this.textBoxNianLeiJiCiShu.Location = new System.Drawing.Point(147, 53);
            this.textBoxNianLeiJiCiShu.Name = "textBoxNianLeiJiCiShu";
            this.textBoxNianLeiJiCiShu.Size = new System.Drawing.Size(121, 21);
            this.textBoxNianLeiJiCiShu.TabIndex = 3;
            // 
            // checkBoxHeightestBuilding
            // 
            this.checkBoxHeightestBuilding.AutoSize = true;
            this.checkBoxHeightestBuilding.Location = new System.Drawing.Point(9, 84);
            this.checkBoxHeightestBuilding.Name = "checkBoxHeightestBuilding";
            this.checkBoxHeightestBuilding.Size = new System.Drawing.Size(132, 16);
            this.checkBoxHeightestBuilding.TabIndex = 4;
            this.checkBoxHeightestBuilding.Text = "建筑群中最高建筑物";
            this.checkBoxHeightestBuilding.UseVisualStyleBackColor = true;
            // 
            // checkBoxMarginBuilding
            // 
            this.checkBoxMarginBuilding.AutoSize = true;
            this.checkBoxMarginBuilding.Location = new System.Drawing.Point(9, 109);
            this.checkBoxMarginBuilding.Name = "checkBoxMarginBuilding";
            this.checkBoxMarginBuilding.Size = new System.Drawing.Size(108, 16);
            this.checkBoxMarginBuilding.TabIndex = 5;
            this.checkBoxMarginBuilding.Text = "位于建筑群边缘";
            this.checkBoxMarginBuilding.UseVisualStyleBackColor = true;
            // 
            // checkBoxZaoShouLeiJi
            // 
            this.checkBoxZaoShouLeiJi.AutoSize = true;
            this.checkBoxZaoShouLeiJi.Location = new System.Drawing.Point(9, 135);
            this.checkBoxZaoShouLeiJi.Name = "checkBoxZaoShouLeiJi";
            this.checkBoxZaoShouLeiJi.Size = new System.Drawing.Size(312, 16);
            this.checkBoxZaoShouLeiJi.TabIndex = 6;
            this.checkBoxZaoShouLeiJi.Text = "是否为通过调查确认当地遭受过雷击灾害的类似建筑物";
            this.checkBoxZaoShouLeiJi.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(9, 170);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(101, 12);
            this.label9.TabIndex = 7;
            this.label9.Text = "历史上雷害事故：";
            // 
            // comboBoxLightningStrokeNumber
            // 
            this.comboBoxLightningStrokeNumber.FormattingEnabled = true;
            this.comboBoxLightningStrokeNumber.Location = new System.Drawing.Point(118, 165);
            this.comboBoxLightningStrokeNumber.Name = "comboBoxLightningStrokeNumber";
            this.comboBoxLightningStrokeNumber.Size = new System.Drawing.Size(150, 20);
            this.comboBoxLightningStrokeNumber.TabIndex = 8;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(9, 202);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(107, 12);
            this.label10.TabIndex = 9;
            this.label10.Text = "平均雷暴日(d/a)：";
            // 
            // textBoxPingJunLeiBao
            // 
            this.textBoxPingJunLeiBao.Location = new System.Drawing.Point(118, 197);
            this.textBoxPingJunLeiBao.Name = "textBoxPingJunLeiBao";
            this.textBoxPingJunLeiBao.Size = new System.Drawing.Size(150, 21);
            this.textBoxPingJunLeiBao.TabIndex = 10;
            // 
            // checkBoxKeRanWu1
            // 
            this.checkBoxKeRanWu1.AutoSize = true;
            this.checkBoxKeRanWu1.Location = new System.Drawing.Point(11, 22);
            this.checkBoxKeRanWu1.Name = "checkBoxKeRanWu1";
            this.checkBoxKeRanWu1.Size = new System.Drawing.Size(96, 16);
            this.checkBoxKeRanWu1.TabIndex = 0;
            this.checkBoxKeRanWu1.Text = "有较多可燃物";
            this.checkBoxKeRanWu1.UseVisualStyleBackColor = true;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(11, 49);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(59, 12);
            this.label11.TabIndex = 1;
            this.label11.Text = "净高(m)：";
            // 
            // textBoxClearHeight1
            // 
            this.textBoxClearHeight1.Location = new System.Drawing.Point(76, 44);
            this.textBoxClearHeight1.Name = "textBoxClearHeight1";
            this.textBoxClearHeight1.Size = new System.Drawing.Size(100, 21);
            this.textBoxClearHeight1.TabIndex = 2;
            // 
            // checkBoxSetFireAutoAlarm1
            // 
            this.checkBoxSetFireAutoAlarm1.AutoSize = true;
            this.checkBoxSetFireAutoAlarm1.Location = new System.Drawing.Point(11, 74);
            this.checkBoxSetFireAutoAlarm1.Name = "checkBoxSetFireAutoAlarm1";
            this.checkBoxSetFireAutoAlarm1.Size = new System.Drawing.Size(168, 16);
            this.checkBoxSetFireAutoAlarm1.TabIndex = 3;
            this.checkBoxSetFireAutoAlarm1.Text = "是否设置火灾自动报警系统";
            this.checkBoxSetFireAutoAlarm1.UseVisualStyleBackColor = true;
            // 
            // checkBoxKeRanWu2
            // 
            this.checkBoxKeRanWu2.AutoSize = true;
            this.checkBoxKeRanWu2.Location = new System.Drawing.Point(11, 27);
            this.checkBoxKeRanWu2.Name = "checkBoxKeRanWu2";
            this.checkBoxKeRanWu2.Size = new System.Drawing.Size(96, 16);
            this.checkBoxKeRanWu2.TabIndex = 0;
            this.checkBoxKeRanWu2.Text = "有较多可燃物";
            this.checkBoxKeRanWu2.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(11, 54);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(59, 12);
            this.label12.TabIndex = 1;
            this.label12.Text = "净高(m)：";
            // 
            // textBoxClearHeight2
            // 
            this.textBoxClearHeight2.Location = new System.Drawing.Point(74, 48);
            this.textBoxClearHeight2.Name = "textBoxClearHeight2";
            this.textBoxClearHeight2.Size = new System.Drawing.Size(100, 21);
            this.textBoxClearHeight2.TabIndex = 2;
            // 
            // checkBoxSetFireAutoAlarm2
            // 
            this.checkBoxSetFireAutoAlarm2.AutoSize = true;
            this.checkBoxSetFireAutoAlarm2.Location = new System.Drawing.Point(11, 80);
            this.checkBoxSetFireAutoAlarm2.Name = "checkBoxSetFireAutoAlarm2";
            this.checkBoxSetFireAutoAlarm2.Size = new System.Drawing.Size(168, 16);
            this.checkBoxSetFireAutoAlarm2.TabIndex = 3;
            this.checkBoxSetFireAutoAlarm2.Text = "是否设置火灾自动报警系统";
            this.checkBoxSetFireAutoAlarm2.UseVisualStyleBackColor = true;
            // 
            // ElectricDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.comboBoxJieDiType);
            this.Controls.Add(this.checkBoxShengguangBaoJing);
            this.Controls.Add(this.checkBoxImportantIllumination);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ElectricDialog";
            this.Text = "ElectricDialog";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private GroupBox groupBox1;
        private TextBox textBoxSelfPowerDuration;
        private Label label5;
        private CheckBox checkBoxSelfPower;
        private ComboBox comboBoxPowerVoltage;
        private Label label4;
        private ComboBox comboBoxPower;
        private Label label3;
        private ComboBox comboBoxPowerSupplyLoop;
        private ComboBox comboBoxLoadLevel;
        private Label label2;
        private Label label1;
        private GroupBox groupBox2;
        private CheckBox checkBoxIlluminationSupply;
        private CheckBox checkBoxControlCenterAlarm;
        private CheckBox checkBoxConcentrateAlarm;
        /// <summary>
        /// Public, unlike every other control here, so code outside this form can read or set this
        /// check box directly.
        /// </summary>
        public CheckBox checkBoxFireAutoAlarm;
        private CheckBox checkBoxImportantIllumination;
        private CheckBox checkBoxShengguangBaoJing;
        private ComboBox comboBoxJieDiType;
        private Label label6;
        private GroupBox groupBox3;
        private GroupBox groupBox4;
        private GroupBox groupBox5;
        private ComboBox comboBoxFangLeiDengJi;
        private Label label7;
        private TextBox textBoxPingJunLeiBao;
        private Label label10;
        private ComboBox comboBoxLightningStrokeNumber;
        private Label label9;
        private CheckBox checkBoxZaoShouLeiJi;
        private CheckBox checkBoxMarginBuilding;
        private CheckBox checkBoxHeightestBuilding;
        private TextBox textBoxNianLeiJiCiShu;
        private Label label8;
        private CheckBox checkBoxSetFireAutoAlarm1;
        private TextBox textBoxClearHeight1;
        private Label label11;
        private CheckBox checkBoxKeRanWu1;
        private CheckBox checkBoxKeRanWu2;
        private CheckBox checkBoxSetFireAutoAlarm2;
        private TextBox textBoxClearHeight2;
        private Label label12;
    }
}
