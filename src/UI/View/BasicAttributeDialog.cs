/*
 * Builds a borderless Revit form for editing a building's global attributes. It covers a
 * three-level building-type cascade, check boxes for fire-fighting systems and model disciplines,
 * and drop-downs and text boxes for basic figures. The constructor fills every list and wires the
 * events. It registers each input in mapControls under the same parameter name that the two tree
 * builders use, then passes that map and the document to Utils.InitData. getGlobalParamters turns
 * the controls' current state into a GlobalParamModel tree rooted at "基本属性". The static
 * getGlobalParamtersFromDocument builds a tree of the same shape by reading the document's global
 * parameters by name. Renaming a key, a check box's Text or a model name in one place without the
 * others breaks the link between the form, the written tree and the document lookup.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using XLBIMModel = CALDEZAModel;

namespace QuavoRia.UI.View
{
    public partial class BasicAttributeDialog : Form
    {        
        /// <summary>
        /// The Revit document the dialog was opened for. The constructor hands the same object to
        /// Utils.InitData together with the control map.
        /// </summary>
        Autodesk.Revit.DB.Document document;
        /// <summary>
        /// Maps a parameter name to the control that edits it. Add throws on a repeated key, so
        /// every name and every check box Text registered here must be distinct across all groups.
        /// </summary>
        Dictionary<string, System.Windows.Forms.Control> mapControls;

        #region 建筑类型子项
        /// <summary>
        /// Maps a building-type name to its child names. The root key "建筑类型" lists the first level.
        /// An empty list marks a name with no children, and the cascade then repeats the parent
        /// name as the only child.
        /// </summary>
        Dictionary<string, List<string>> mapBuildingType;
        #endregion

        /// <summary>
        /// All setup runs here rather than in the Load handler, so the controls are fully populated
        /// and mapped before the caller can read them or show the form.
        /// </summary>
        public BasicAttributeDialog(Autodesk.Revit.DB.Document doc)
        {
            document = doc;
            InitializeComponent();
            // Shows the model library's version string so users can see which model version the
            // form writes.
            lbl_ModelVer.Text = "Ver:" + XLBIMModel.Constant.Metadata.version;
            // Set after InitializeComponent so it overrides the designer's default frame; the form
            // is meant to be shown without a border.
            this.FormBorderStyle = FormBorderStyle.None;

            #region 建筑类型子项
            // A collection initializer calls Add for each entry, so a duplicated key throws while
            // the dialog is being built. "公寓" appears both as a child and as a key, which is
            // allowed because only keys must be unique.
            mapBuildingType = new Dictionary<string, List<string>>
            {
                { "建筑类型", new List<string> { "居住建筑", "公共建筑", "工业建筑"}},
                { "居住建筑", new List<string> {"住宅建筑", "宿舍建筑"}},
                { "公共建筑", new List<string> { "公寓", "办公建筑", "特殊教育学校建筑", "老年人照料设施建筑", "文化馆建筑", "档案馆建筑", "图书馆", "剧场建筑", "电影院", "博物馆", "展览建筑", "旅馆建筑", "科研建筑", "饮食建筑", "疗养院", "医院建筑", "交通建筑", "司法建筑", "纪念建筑", "园林建筑", "体育建筑", "综合建筑", "商店建筑", "教育建筑" } },
                { "工业建筑", new List<string> { "厂房", "仓库" } },
                { "住宅建筑", new List<string> { "单层住宅", "多层住宅", "高层住宅", "公寓" } },
                { "宿舍建筑", new List<string> { "职工宿舍", "单身宿舍", "学生宿舍", "公寓" } },
                { "公寓", new List<string> {"普通公寓", "酒店式公寓" } },
                { "办公建筑", new List<string> { "社区办公大楼", "会议中心", "商务", "各级立法", "司法", "党委", "政府办公大楼", "商业", "企业" } },
                { "特殊教育学校建筑", new List<string> {} },
                { "老年人照料设施建筑", new List<string> { "养老服务设施", "老年人居住建筑", "独立老年人照料设施", "组合老年人照料设施" } },
                { "文化馆建筑", new List<string> { "文化站", "工人文化宫", "青少年宫", "妇女儿童活动中心" } },
                { "档案馆建筑", new List<string> { "档案馆", "特级档案馆", "甲级档案馆", "乙级档案馆" } },
                { "图书馆", new List<string> { } },
                { "剧场建筑", new List<string> { "特大型", "大型", "中型", "小型", "剧场", "剧院", "礼堂", "会堂" } },
                { "电影院", new List<string> {} },
                { "博物馆", new List<string> { "特大型", "大型", "大中型", "中型", "小型" } },
                { "展览建筑", new List<string> { "特大型", "大型", "中型", "小型" } },
                { "旅馆建筑", new List<string> {"度假旅馆", "会议旅馆", "公寓式旅馆", "商务旅馆" } },
                { "科研建筑", new List<string> { "科学研究机构", "工业企业", "大专院校", "实验楼", "科研楼", "设计楼" } },
                { "饮食建筑", new List<string> { "餐馆", "快餐馆", "饮品店", "食堂", "菜市场" } },
                { "疗养院", new List<string> {"住院楼", "病房楼", "综合性疗养院", "专科疗养院" } },
                { "医院建筑", new List<string> { "综合医院", "专科医院", "住院楼", "病房楼", "门诊楼", "中心医院", "急救医院", "救护站" } },
                { "交通建筑", new List<string> { "汽车客运站", "港口客运站", "铁路旅客中心", "空港航站楼", "地铁站", "汽车库", "修车库", "停车场" } },
                { "司法建筑", new List<string> {} },
                { "纪念建筑", new List<string> { "纪念碑", "纪念馆", "故居" } },
                { "园林建筑", new List<string> { "游乐场", "旅游景点建筑" } },
                { "体育建筑", new List<string> { "体育场", "体育馆", "游泳馆", "健身房" } },
                { "综合建筑", new List<string> { "多功能综合大楼", "商住楼", "商务中心" } },
                { "商店建筑", new List<string> { "小型", "中型", "大型", "一般商店", "高档商店", "一般超市", "高档超市", "专卖店", "仓储超市", "建材/家具/灯饰" } },
                { "教育建筑", new List<string> {  "中学", "完全小学", "非完全小学", "托儿所", "幼儿园", "教学楼" } },
                { "厂房", new List<string> { "甲类", "乙类", "丙类", "丁类", "戊类" } },
                { "仓库", new List<string> { "甲类", "乙类", "丙类", "丁类", "戊类" } },
            };

            // Only the root list fills the first combo; the deeper levels are filled by the
            // cascade handlers from whichever name is selected.
            mapBuildingType["建筑类型"].ForEach(e =>
            {
                comboBoxBuildingType1.Items.Add(e);
            });
            // No SelectedIndexChanged handler is attached yet, so selecting "居住建筑" here does not
            // cascade by itself. That is why the handlers are called by hand below.
            comboBoxBuildingType1.SelectedIndex = 0;

            this.mapControls = new Dictionary<string, Control>();
            this.mapControls.Add("一级类型", comboBoxBuildingType1);
            // Both handlers ignore sender and e and read the combo text directly, so passing nulls
            // works. Traced: level 1 is "居住建筑", so level 2 gets "住宅建筑" and "宿舍建筑" and selects the
            // first.
            BuildingType1_SelectedChanged(null, null);

            this.mapControls.Add("二级类型", comboBoxBuildingType2);
            // Continuing the trace, level 2 "住宅建筑" fills level 3 with its four children and
            // selects "单层住宅". After this call all three boxes hold a consistent default.
            BuildingType2_SelectedChanged(null, null);

            this.mapControls.Add("三级类型", comboBoxBuildingType3);
            // The handlers are attached only after the manual cascade. Any later selection change,
            // including one made by Utils.InitData below, re-fills the lower levels automatically.
            comboBoxBuildingType1.SelectedIndexChanged += BuildingType1_SelectedChanged;
            comboBoxBuildingType2.SelectedIndexChanged += BuildingType2_SelectedChanged;
            #endregion

            #region 民用建筑分类
            comboBoxMinYongType.Items.Add("一类高层建筑");
            comboBoxMinYongType.Items.Add("二类高层建筑");
            comboBoxMinYongType.Items.Add("单、多层重要公共建筑");
            comboBoxMinYongType.Items.Add("其它");
            // Each drop-down is given a default selection before registration, so the tree builder
            // never reads an empty Text unless something later clears it.
            comboBoxMinYongType.SelectedIndex = 0;
            this.mapControls.Add("民用建筑分类", comboBoxMinYongType);
            #endregion

            #region 耐火等级（地上）
            comboBoxNaiHuoLevelUp.Items.Add("一级");
            comboBoxNaiHuoLevelUp.Items.Add("二级");
            comboBoxNaiHuoLevelUp.Items.Add("三级");
            comboBoxNaiHuoLevelUp.Items.Add("四级");
            comboBoxNaiHuoLevelUp.SelectedIndex = 0;
            this.mapControls.Add("耐火等级(地上)", comboBoxNaiHuoLevelUp);
            #endregion

            #region 气候分区
            comboBoxClimateZone.Items.Add("热带地区");
            comboBoxClimateZone.Items.Add("亚热带地区");
            comboBoxClimateZone.Items.Add("温带地区");
            comboBoxClimateZone.Items.Add("亚寒带地区");
            comboBoxClimateZone.Items.Add("严寒带地区");
            // Index 2 is the third item, "温带地区", which makes the temperate zone the default
            // instead of the first entry.
            comboBoxClimateZone.SelectedIndex = 2;
            this.mapControls.Add("气候分区", comboBoxClimateZone);
            #endregion

            #region 耐火等级（地下）
            comboBoxNaiHuoLevelDown.Items.Add("一级");
            comboBoxNaiHuoLevelDown.Items.Add("二级");
            comboBoxNaiHuoLevelDown.Items.Add("三级");
            comboBoxNaiHuoLevelDown.Items.Add("四级");
            comboBoxNaiHuoLevelDown.SelectedIndex = 0;
            this.mapControls.Add("耐火等级(地下)", comboBoxNaiHuoLevelDown);
            #endregion

            #region 使用年限
            // This list has four entries, the same count as the below-ground fire-rating list. The
            // two handlers below rely on that to keep the indexes paired one-to-one.
            comboBoxLifeSpan.Items.Add(">=100年");
            comboBoxLifeSpan.Items.Add(">=50 且 <100");
            comboBoxLifeSpan.Items.Add(">=25 且 <50");
            comboBoxLifeSpan.Items.Add("<=15");
            comboBoxLifeSpan.SelectedIndex = 0;
            this.mapControls.Add("使用年限", comboBoxLifeSpan);
            // The fire rating below ground and the service-life choice are locked together by
            // index. Picking "三级" (index 2) selects ">=25 且 <50" and vice versa. The echo back
            // stops because the return assignment sets an index equal to the current one, and
            // ComboBox raises no change event for that.
            comboBoxNaiHuoLevelDown.SelectedIndexChanged += (sender, e) =>
            {
                comboBoxLifeSpan.SelectedIndex = comboBoxNaiHuoLevelDown.SelectedIndex;
            };
            comboBoxLifeSpan.SelectedIndexChanged += (sender, e) =>
            {
                comboBoxNaiHuoLevelDown.SelectedIndex = comboBoxLifeSpan.SelectedIndex;
            };
            #endregion

            #region 输入类型绑定
            // Every drop-down receives the same ControlUtil.cmbBind call with 20; a new drop-down
            // added to the form should get the same call to match the others.
            ControlUtil.cmbBind(comboBoxBuildingType1, 20);
            ControlUtil.cmbBind(comboBoxBuildingType2, 20);
            ControlUtil.cmbBind(comboBoxBuildingType3, 20);
            ControlUtil.cmbBind(comboBoxMinYongType, 20);
            ControlUtil.cmbBind(comboBoxNaiHuoLevelUp, 20);
            ControlUtil.cmbBind(comboBoxLifeSpan, 20);
            ControlUtil.cmbBind(comboBoxClimateZone, 20);
            ControlUtil.cmbBind(comboBoxNaiHuoLevelDown, 20);

            // Likewise, every text box receives ControlUtil.textBoxBind with 26.
            ControlUtil.textBoxBind(textBoxTotalFloorLevels, 26);
            ControlUtil.textBoxBind(textBoxOverGroundLevels, 26);
            ControlUtil.textBoxBind(textBoxBelowGroundLevels, 26);
            ControlUtil.textBoxBind(textBoxMaxClearHeight, 26);
            ControlUtil.textBoxBind(textBoxBuildingHeight, 26);
            ControlUtil.textBoxBind(textBoxMaxLevelArea, 26);
            ControlUtil.textBoxBind(textBoxTotalBuildingArea, 26);


            // The three floor-count boxes share the number handler, matching the int.TryParse used
            // when they are read back in getGlobalParamters.
            textBoxTotalFloorLevels.KeyPress += ControlUtil.KeyPressNumberTextBox;
            textBoxOverGroundLevels.KeyPress += ControlUtil.KeyPressNumberTextBox;
            textBoxBelowGroundLevels.KeyPress += ControlUtil.KeyPressNumberTextBox;
            // Heights and areas share the decimal handler, matching the double.TryParse used when
            // they are read back.
            textBoxMaxClearHeight.KeyPress += ControlUtil.KeyPressDecimalTextBox;
            textBoxBuildingHeight.KeyPress += ControlUtil.KeyPressDecimalTextBox;
            textBoxMaxLevelArea.KeyPress += ControlUtil.KeyPressDecimalTextBox;
            textBoxTotalBuildingArea.KeyPress += ControlUtil.KeyPressDecimalTextBox;
            #endregion
            // Only the alarm box is hooked to CheckBoxClicked, which mirrors its state into
            // another dialog; the other fire-system boxes have no click handler.
            this.checkBoxFireAlarm.Click += CheckBoxClicked;

            #region 映射表
            // The text boxes are registered after their handlers are wired. The names match those
            // used in both tree builders.
            mapControls.Add("建筑总层数", textBoxTotalFloorLevels);
            mapControls.Add("地上总层数", textBoxOverGroundLevels);
            mapControls.Add("地下总层数", textBoxBelowGroundLevels);
            mapControls.Add("建筑总面积", textBoxTotalBuildingArea);
            mapControls.Add("最大净层高", textBoxMaxClearHeight);
            mapControls.Add("最大楼层面积", textBoxMaxLevelArea);
            mapControls.Add("建筑高度", textBoxBuildingHeight);
            #endregion

            // Walks the fire-system group so each check box is registered under its visible Text.
            // The picture box in the same group is skipped by the type test. Adding a box to this
            // group registers it automatically, as long as its Text is unique.
            for (int i = 0; i < groupBoxFireFightingSystem.Controls.Count; i++)
            {
                Control control = groupBoxFireFightingSystem.Controls[i];
                if (control is CheckBox)
                {
                    CheckBox checkBox = control as CheckBox;
                    mapControls.Add(checkBox.Text, checkBox);
                }
            }

            // Same registration for the six discipline boxes, keyed by captions such as "建筑专业",
            // which getGlobalParamtersFromDocument looks up by the same literal names.
            for (int i = 0; i < groupBoxMajor.Controls.Count; i++)
            {
                Control control = groupBoxMajor.Controls[i];
                if(control is CheckBox)
                {
                    CheckBox checkBox = control as CheckBox;
                    mapControls.Add(checkBox.Text, checkBox);
                }
            }

            // Called last, after every name is in the map and every handler is attached. Any
            // selection it changes on the combos therefore still triggers the cascade and the
            // rating-to-life link.
            Utils.InitData(doc, mapControls);

        }

        /// <summary>
        /// Attached to Load by the designer code; the constructor has already done all the setup,
        /// so there is nothing left to do here.
        /// </summary>
        private void BasicAttributeDialog_Load(object sender, EventArgs e)
        {
        }


        #region 建筑类型事件
        /// <summary>
        /// Rebuilds the second level from the text of the first and selects its first entry.
        /// Because the second combo's handler is attached, that selection in turn rebuilds the
        /// third level.
        /// </summary>
        private void BuildingType1_SelectedChanged(object sender, EventArgs e)
        {
            string cur = comboBoxBuildingType1.Text;
            // Returns without touching the lower levels when the text is empty or is not a key,
            // for example text typed by hand. The old child lists then stay in place.
            if (cur == null || cur == "" || !mapBuildingType.ContainsKey(cur))
                return;

            // Cleared before filling so children of the previously selected type do not
            // accumulate.
            comboBoxBuildingType2.Items.Clear();
            mapBuildingType[cur].ForEach(x =>
            {
                comboBoxBuildingType2.Items.Add(x);
            });
            // A type with an empty child list still gets one entry, its own name. This keeps
            // SelectedIndex = 0 below valid; without it, selecting index 0 of an empty list would
            // throw.
            if (comboBoxBuildingType2.Items.Count == 0)
            {
                comboBoxBuildingType2.Items.Add(cur);
            }

            // Setting the index raises SelectedIndexChanged once the handler is attached, which
            // drives BuildingType2_SelectedChanged.
            comboBoxBuildingType2.SelectedIndex = 0;
        }

        /// <summary>
        /// Same pattern one level down, but nothing cascades from the third combo. Traced: "图书馆"
        /// has an empty list, so level 3 shows just "图书馆".
        /// </summary>
        private void BuildingType2_SelectedChanged(object sender, EventArgs e)
        {
            string cur = comboBoxBuildingType2.Text;
            if (cur == null || cur == "" || !mapBuildingType.ContainsKey(cur))
                return;

            comboBoxBuildingType3.Items.Clear();
            mapBuildingType[cur].ForEach(x =>
            {
                comboBoxBuildingType3.Items.Add(x);
            });
            // Repeats the parent name so level 3 always has an item to select, for example "电影院"
            // or "司法建筑".
            if (comboBoxBuildingType3.Items.Count == 0)
            {
                comboBoxBuildingType3.Items.Add(cur);
            }
            comboBoxBuildingType3.SelectedIndex = 0;
        }
        #endregion


        /// <summary>
        /// Snapshots the form into a tree rooted at "基本属性". The root's Val is the list of four
        /// groups, always in the order discipline, building type, fire system, basic info. Group
        /// nodes hold child lists in Val, and leaf nodes hold a bool, string, int or double. All
        /// four groups are added even when empty.
        /// </summary>
        public XLBIMModel.GlobalParamModel getGlobalParamters()
        {
            XLBIMModel.GlobalParamModel paramset = new XLBIMModel.GlobalParamModel { name = "基本属性" };
            List<XLBIMModel.GlobalParamModel> paramsetvallist = new List<XLBIMModel.GlobalParamModel>();
            paramset.Val = paramsetvallist;

            #region 模型专业信息
            // Each child is constructed with its parent node passed in, and is also appended to
            // the parent's Val list.
            var major = new XLBIMModel.GlobalParamModel(paramset) { name = "模型专业信息" };
            paramsetvallist.Add(major);

            List<XLBIMModel.GlobalParamModel> majorvallist = new List<XLBIMModel.GlobalParamModel>();
            major.Val = majorvallist;

            List<CheckBox> majorlist = new List<CheckBox>();
            majorlist.Add(this.ckbMajorArch);
            majorlist.Add(this.ckbMajorStru);
            majorlist.Add(this.ckbMajorWater);
            majorlist.Add(this.ckbMajorHeat);
            majorlist.Add(this.ckbMajorElect);
            majorlist.Add(this.ckbMajorOther);

            // All six disciplines are always written, checked or not, so a reader sees false
            // rather than a missing entry.
            foreach (var item in majorlist)
            {
                var major_x = new XLBIMModel.GlobalParamModel(major);
                major_x.name = item.Text;
                major_x.type = XLBIMModel.ParameterType.Boolean;
                major_x.Val = item.Checked;
                majorvallist.Add(major_x);
            }


            #endregion

            #region 建筑类型
            var buildingType = new XLBIMModel.GlobalParamModel(paramset) { name = "建筑类型" };
            paramsetvallist.Add(buildingType);

            List<XLBIMModel.GlobalParamModel> buildingTypevallist = new List<XLBIMModel.GlobalParamModel>();
            buildingType.Val = buildingTypevallist;

            // The first and second type levels are always written from the combo text, even if
            // that text is empty.
            XLBIMModel.GlobalParamModel buildingType1 = new XLBIMModel.GlobalParamModel(buildingType);
            buildingType1.name = "一级类型";
            buildingType1.type = XLBIMModel.ParameterType.String;
            buildingType1.Val = comboBoxBuildingType1.Text;
            buildingTypevallist.Add(buildingType1);

            XLBIMModel.GlobalParamModel buildingType2 = new XLBIMModel.GlobalParamModel(buildingType);
            buildingType2.name = "二级类型";
            buildingType2.type = XLBIMModel.ParameterType.String;
            buildingType2.Val = comboBoxBuildingType2.Text;
            buildingTypevallist.Add(buildingType2);

            // The third level is written only while its combo is enabled. When it is disabled, the
            // group carries two entries instead of three.
            if (comboBoxBuildingType3.Enabled)
            {
                XLBIMModel.GlobalParamModel buildingType3 = new XLBIMModel.GlobalParamModel(buildingType);
                buildingType3.name = "三级类型";
                buildingType3.type = XLBIMModel.ParameterType.String;
                buildingType3.Val = comboBoxBuildingType3.Text;
                buildingTypevallist.Add(buildingType3);
            }

            #endregion

            #region 消防系统
            var firefighting = new XLBIMModel.GlobalParamModel(paramset) { name = "消防系统" };
            paramsetvallist.Add(firefighting);

            List<XLBIMModel.GlobalParamModel> firefightingvallist = new List<XLBIMModel.GlobalParamModel>();
            firefighting.Val = firefightingvallist;

            // The alarm and extinguishing flags are always written with their checked state,
            // whether true or false.
            var Fire_FireAlarmSystem = new XLBIMModel.GlobalParamModel(firefighting);
            firefightingvallist.Add(Fire_FireAlarmSystem);
            Fire_FireAlarmSystem.name = this.checkBoxFireAlarm.Text;
            Fire_FireAlarmSystem.type = XLBIMModel.ParameterType.Boolean;
            Fire_FireAlarmSystem.Val = this.checkBoxFireAlarm.Checked;


            var Fire_FireExtinguishingSystem = new XLBIMModel.GlobalParamModel(firefighting);
            firefightingvallist.Add(Fire_FireExtinguishingSystem);
            Fire_FireExtinguishingSystem.name = this.checkBoxFireExtinguishingSystem.Text;
            Fire_FireExtinguishingSystem.type = XLBIMModel.ParameterType.Boolean;
            Fire_FireExtinguishingSystem.Val = this.checkBoxFireExtinguishingSystem.Checked;

            // The eight sub-systems depend on the extinguishing flag. If it is unchecked, none of
            // them is written, even if some remain ticked on the form.
            if (this.checkBoxFireExtinguishingSystem.Checked)
            {
                if (this.checkBoxFightByWater.Checked)
                {
                    var fightBywater = new XLBIMModel.GlobalParamModel(firefighting);
                    firefightingvallist.Add(fightBywater);
                    fightBywater.name = this.checkBoxFightByWater.Text;
                    fightBywater.type = XLBIMModel.ParameterType.Boolean;
                    // Val is hard-coded true because the entry exists only when the box is
                    // checked. An unchecked sub-system appears as a missing entry rather than a
                    // false value, which differs from the discipline group.
                    fightBywater.Val = true;
                }

                if (this.checkBoxFightByAir.Checked)
                {
                    var fightByair = new XLBIMModel.GlobalParamModel(firefighting);
                    firefightingvallist.Add(fightByair);
                    fightByair.name = this.checkBoxFightByAir.Text;
                    fightByair.type = XLBIMModel.ParameterType.Boolean;
                    fightByair.Val = true;
                }

                if (this.checkBoxFightByFoam.Checked)
                {
                    var fightByFoam = new XLBIMModel.GlobalParamModel(firefighting);
                    firefightingvallist.Add(fightByFoam);
                    fightByFoam.name = this.checkBoxFightByFoam.Text;
                    fightByFoam.type = XLBIMModel.ParameterType.Boolean;
                    fightByFoam.Val = true;
                }

                if (this.checkBoxFightByWaterCurtain.Checked)
                {
                    var fightByWaterCurtain = new XLBIMModel.GlobalParamModel(firefighting);
                    firefightingvallist.Add(fightByWaterCurtain);
                    fightByWaterCurtain.name = this.checkBoxFightByWaterCurtain.Text;
                    fightByWaterCurtain.type = XLBIMModel.ParameterType.Boolean;
                    fightByWaterCurtain.Val = true;
                }

                if (this.checkBoxFightByMistSpray.Checked)
                {
                    var fightByMistSpray = new XLBIMModel.GlobalParamModel(firefighting);
                    firefightingvallist.Add(fightByMistSpray);
                    fightByMistSpray.name = this.checkBoxFightByMistSpray.Text;
                    fightByMistSpray.type = XLBIMModel.ParameterType.Boolean;
                    fightByMistSpray.Val = true;
                }

                if (this.checkBoxFightByRain.Checked)
                {
                    var fightByRain = new XLBIMModel.GlobalParamModel(firefighting);
                    firefightingvallist.Add(fightByRain);
                    fightByRain.name = this.checkBoxFightByRain.Text;
                    fightByRain.type = XLBIMModel.ParameterType.Boolean;
                    fightByRain.Val = true;
                }

                if (this.checkBoxFightByWaterSpray.Checked)
                {
                    var fightByWaterSpray = new XLBIMModel.GlobalParamModel(firefighting);
                    firefightingvallist.Add(fightByWaterSpray);
                    fightByWaterSpray.name = this.checkBoxFightByWaterSpray.Text;
                    fightByWaterSpray.type = XLBIMModel.ParameterType.Boolean;
                    fightByWaterSpray.Val = true;
                }

                if (this.checkBoxSmartPrayWater.Checked)
                {
                    var smartPrayWater = new XLBIMModel.GlobalParamModel(firefighting);
                    firefightingvallist.Add(smartPrayWater);
                    smartPrayWater.name = this.checkBoxSmartPrayWater.Text;
                    smartPrayWater.type = XLBIMModel.ParameterType.Boolean;
                    smartPrayWater.Val = true;
                }
            }

            #endregion

            #region 基本信息
            // The five drop-down values are always written as strings. The seven numeric boxes are
            // written only when their text parses.
            XLBIMModel.GlobalParamModel basicInfo = new XLBIMModel.GlobalParamModel(paramset);
            paramsetvallist.Add(basicInfo);
            basicInfo.name = "基本信息";

            List<XLBIMModel.GlobalParamModel> basicInfovallist = new List<XLBIMModel.GlobalParamModel>();
            basicInfo.Val = basicInfovallist;

            XLBIMModel.GlobalParamModel civilClass = new XLBIMModel.GlobalParamModel(basicInfo);
            basicInfovallist.Add(civilClass);
            civilClass.name = "民用建筑分类";
            civilClass.type = XLBIMModel.ParameterType.String;
            civilClass.Val = comboBoxMinYongType.Text;

            XLBIMModel.GlobalParamModel fireLevelUp = new XLBIMModel.GlobalParamModel(basicInfo);
            basicInfovallist.Add(fireLevelUp);
            fireLevelUp.name = "耐火等级(地上)";
            fireLevelUp.type = XLBIMModel.ParameterType.String;
            fireLevelUp.Val = comboBoxNaiHuoLevelUp.Text;


            XLBIMModel.GlobalParamModel climateZone = new XLBIMModel.GlobalParamModel(basicInfo);
            basicInfovallist.Add(climateZone);
            climateZone.name = "气候分区";
            climateZone.type = XLBIMModel.ParameterType.String;
            climateZone.Val = comboBoxClimateZone.Text;

            XLBIMModel.GlobalParamModel fireLevelDown = new XLBIMModel.GlobalParamModel(basicInfo);
            basicInfovallist.Add(fireLevelDown);
            fireLevelDown.name = "耐火等级(地下)";
            fireLevelDown.type = XLBIMModel.ParameterType.String;
            fireLevelDown.Val = comboBoxNaiHuoLevelDown.Text;

            XLBIMModel.GlobalParamModel lifeSpan = new XLBIMModel.GlobalParamModel(basicInfo);
            basicInfovallist.Add(lifeSpan);
            lifeSpan.name = "使用年限";
            lifeSpan.type = XLBIMModel.ParameterType.String;
            lifeSpan.Val = comboBoxLifeSpan.Text;

            // A box is left out when its text does not parse as Convert reads it: empty, a lone
            // point, pasted words, or an integer beyond Int32 range such as 3000000000.
            if (int.TryParse(textBoxTotalFloorLevels.Text, out _))
            {
                XLBIMModel.GlobalParamModel totalFloor = new XLBIMModel.GlobalParamModel(basicInfo);
                basicInfovallist.Add(totalFloor);
                totalFloor.name = "建筑总层数";
                totalFloor.type = XLBIMModel.ParameterType.Int;
                // The TryParse above accepted this same text under the same current-culture rules,
                // so this conversion repeats a parse that already succeeded.
                totalFloor.Val = Convert.ToInt32(textBoxTotalFloorLevels.Text);

            }

            if (int.TryParse(textBoxOverGroundLevels.Text, out _))
            {
                XLBIMModel.GlobalParamModel overGroundFloors = new XLBIMModel.GlobalParamModel(basicInfo);
                basicInfovallist.Add(overGroundFloors);
                overGroundFloors.name = "地上总层数";
                overGroundFloors.type = XLBIMModel.ParameterType.Int;
                overGroundFloors.Val = Convert.ToInt32(textBoxOverGroundLevels.Text);
            }

            if (int.TryParse(textBoxBelowGroundLevels.Text, out _))
            {
                XLBIMModel.GlobalParamModel belowGroundFloors = new XLBIMModel.GlobalParamModel(basicInfo);
                basicInfovallist.Add(belowGroundFloors);
                belowGroundFloors.name = "地下总层数";
                belowGroundFloors.type = XLBIMModel.ParameterType.Int;
                belowGroundFloors.Val = Convert.ToInt32(textBoxBelowGroundLevels.Text);
            }



            // Example: "1250.5" is written as 1250.5 under "建筑总面积", while "" or "12a" leaves the
            // entry out.
            if (double.TryParse(textBoxTotalBuildingArea.Text, out _))
            {
                XLBIMModel.GlobalParamModel buildingArea = new XLBIMModel.GlobalParamModel(basicInfo);
                basicInfovallist.Add(buildingArea);
                buildingArea.name = "建筑总面积";
                // Area values are tagged ParameterType.Length and heights ParameterType.Height,
                // the same pairing the document reader uses. No unitname is set here, unlike in
                // the reader.
                buildingArea.type = XLBIMModel.ParameterType.Length;
                buildingArea.Val = Convert.ToDouble(textBoxTotalBuildingArea.Text);
            }

            if (double.TryParse(textBoxMaxClearHeight.Text, out _))
            {
                XLBIMModel.GlobalParamModel maxClearHeight = new XLBIMModel.GlobalParamModel(basicInfo);
                basicInfovallist.Add(maxClearHeight);
                maxClearHeight.name = "最大净层高";
                maxClearHeight.type = XLBIMModel.ParameterType.Height;
                maxClearHeight.Val = Convert.ToDouble(textBoxMaxClearHeight.Text);
            }

            if (double.TryParse(textBoxMaxLevelArea.Text, out _))
            {
                XLBIMModel.GlobalParamModel maxFloorArea = new XLBIMModel.GlobalParamModel(basicInfo);
                basicInfovallist.Add(maxFloorArea);
                maxFloorArea.name = "最大楼层面积";
                maxFloorArea.type = XLBIMModel.ParameterType.Length;
                maxFloorArea.Val = Convert.ToDouble(textBoxMaxLevelArea.Text);
            }

            if (double.TryParse(textBoxBuildingHeight.Text, out _))
            {
                XLBIMModel.GlobalParamModel buildingHeight = new XLBIMModel.GlobalParamModel(basicInfo);
                basicInfovallist.Add(buildingHeight);
                buildingHeight.name = "建筑高度";
                buildingHeight.type = XLBIMModel.ParameterType.Height;
                buildingHeight.Val = Convert.ToDouble(textBoxBuildingHeight.Text);
            }
            #endregion
            // The tree is built fresh on each call and has no link back to the controls, so later
            // edits to the form do not change a tree already returned.
            return paramset;
        }

        /// <summary>
        /// Reads the same names from the document's global parameters and builds a tree shaped like
        /// getGlobalParamters' output, but with missing values dropped. The Utils overloads return
        /// whether the parameter was found and pass the value back through the ref argument or the
        /// return value.
        /// </summary>
        public static XLBIMModel.GlobalParamModel getGlobalParamtersFromDocument(Autodesk.Revit.DB.Document doc)
        {
            // These scratch variables are reused by every lookup, so a value always comes from the
            // most recent call.
            bool has = true;
            int resInt = 0;
            double res = 0.0;
            bool bres = true;

            // Unlike the form snapshot, the discipline group is added to resultVal immediately,
            // and the other three groups are added at the end only if non-empty. That keeps the
            // same order while dropping empty groups.
            XLBIMModel.GlobalParamModel result = new XLBIMModel.GlobalParamModel();
            result.name = "基本属性";
            List<XLBIMModel.GlobalParamModel> resultVal = new List<XLBIMModel.GlobalParamModel>();
            result.Val = resultVal;

            #region 模型专业信息
            var major = new XLBIMModel.GlobalParamModel(result) { name = "模型专业信息" };
            resultVal.Add(major);

            List<XLBIMModel.GlobalParamModel> majorvallist = new List<XLBIMModel.GlobalParamModel>();
            major.Val = majorvallist;

            List<string> majorName = new List<string>();
            majorName.Add("建筑专业");
            majorName.Add("结构专业");
            majorName.Add("给排水专业");
            majorName.Add("暖通专业");
            majorName.Add("电气专业");
            majorName.Add("其它专业");

            foreach (var item in majorName)
            {
                var major_x = new XLBIMModel.GlobalParamModel(major);
                major_x.name = item;
                major_x.type = XLBIMModel.ParameterType.Boolean;
                // has reports whether the parameter exists. bres is shared with every later
                // boolean lookup and starts as true.
                has = Utils.getGlobalParameterValueByName(doc, major_x.name, ref bres);
                // ANDing with has makes an absent parameter read as false whatever bres still
                // holds. Example: a document with none of these parameters yields a result with
                // only this group, holding six false entries.
                major_x.Val = has && bres;
                majorvallist.Add(major_x);
            }

            #endregion



            #region 建筑类型
            // The three type levels are string lookups. Each is kept only when the returned string
            // is non-empty, so a document holding just the first two levels gives a two-entry
            // group.
            XLBIMModel.GlobalParamModel ptype = new XLBIMModel.GlobalParamModel(result);
            ptype.name = "建筑类型";
            List<XLBIMModel.GlobalParamModel> ptypeVal = new List<XLBIMModel.GlobalParamModel>();
            ptype.Val = ptypeVal;
            XLBIMModel.GlobalParamModel pptype1 = new XLBIMModel.GlobalParamModel(ptype);
            pptype1.name = "一级类型";
            pptype1.type = XLBIMModel.ParameterType.String;
            string str = Utils.getGlobalParameterValueByName(doc, pptype1.name);
            pptype1.Val = str;
            // Relies on the string overload returning a non-null string, with empty meaning absent
            // or unset.
            if (str.Length > 0)
                ptypeVal.Add(pptype1);

            XLBIMModel.GlobalParamModel pptype2 = new XLBIMModel.GlobalParamModel(ptype);
            pptype2.name = "二级类型";
            pptype2.type = XLBIMModel.ParameterType.String;
            str = Utils.getGlobalParameterValueByName(doc, pptype2.name);
            pptype2.Val = str;
            if (str.Length > 0)
                ptypeVal.Add(pptype2);

            XLBIMModel.GlobalParamModel pptype3 = new XLBIMModel.GlobalParamModel(ptype);
            pptype3.name = "三级类型";
            pptype3.type = XLBIMModel.ParameterType.String;
            str = Utils.getGlobalParameterValueByName(doc, pptype3.name);
            pptype3.Val = str;
            if (str.Length > 0)
                ptypeVal.Add(pptype3);
            #endregion

            #region 消防系统
            XLBIMModel.GlobalParamModel pfirecontral = new XLBIMModel.GlobalParamModel(result);
            pfirecontral.name = "消防系统";
            List<XLBIMModel.GlobalParamModel> pfirecontralVal = new List<XLBIMModel.GlobalParamModel>();
            pfirecontral.Val = pfirecontralVal;

            XLBIMModel.GlobalParamModel p_b1_1 = new XLBIMModel.GlobalParamModel(pfirecontral);
            p_b1_1.name = "火灾自动报警系统";
            p_b1_1.type = XLBIMModel.ParameterType.Boolean;
            has = Utils.getGlobalParameterValueByName(doc, p_b1_1.name, ref bres);
            // Val is set from bres before the presence test. The entry is added only when has is
            // true, so Val matters only for parameters that exist.
            p_b1_1.Val = bres;
            if (has)
                pfirecontralVal.Add(p_b1_1);

            XLBIMModel.GlobalParamModel p_b1_2 = new XLBIMModel.GlobalParamModel(pfirecontral);
            p_b1_2.name = "火灾自动灭火系统";
            p_b1_2.type = XLBIMModel.ParameterType.Boolean;
            has = Utils.getGlobalParameterValueByName(doc, p_b1_2.name, ref bres);
            p_b1_2.Val = bres;
            if (has)
                pfirecontralVal.Add(p_b1_2);

            // Tests bres as left by the extinguishing-system lookup just above. The eight
            // sub-system lookups run only when that value is true, which matches the gating in
            // getGlobalParamters. Each sub-system entry keeps its own stored true or false value.
            if (bres)
            {
                XLBIMModel.GlobalParamModel p_b1_2_1 = new XLBIMModel.GlobalParamModel(pfirecontral);
                p_b1_2_1.name = "自动喷水灭火系统";
                p_b1_2_1.type = XLBIMModel.ParameterType.Boolean;
                has = Utils.getGlobalParameterValueByName(doc, p_b1_2_1.name, ref bres);
                p_b1_2_1.Val = bres;
                if (has)
                    pfirecontralVal.Add(p_b1_2_1);

                XLBIMModel.GlobalParamModel p_b1_2_2 = new XLBIMModel.GlobalParamModel(pfirecontral);
                p_b1_2_2.name = "气体灭火系统";
                p_b1_2_2.type = XLBIMModel.ParameterType.Boolean;
                has = Utils.getGlobalParameterValueByName(doc, p_b1_2_2.name, ref bres);
                p_b1_2_2.Val = bres;
                if (has)
                    pfirecontralVal.Add(p_b1_2_2);

                XLBIMModel.GlobalParamModel p_b1_2_3 = new XLBIMModel.GlobalParamModel(pfirecontral);
                p_b1_2_3.name = "泡沫灭火系统";
                p_b1_2_3.type = XLBIMModel.ParameterType.Boolean;
                has = Utils.getGlobalParameterValueByName(doc, p_b1_2_3.name, ref bres);
                p_b1_2_3.Val = bres;
                if (has)
                    pfirecontralVal.Add(p_b1_2_3);

                XLBIMModel.GlobalParamModel p_b1_2_4 = new XLBIMModel.GlobalParamModel(pfirecontral);
                p_b1_2_4.name = "水幕系统";
                p_b1_2_4.type = XLBIMModel.ParameterType.Boolean;
                has = Utils.getGlobalParameterValueByName(doc, p_b1_2_4.name, ref bres);
                p_b1_2_4.Val = bres;
                if (has)
                    pfirecontralVal.Add(p_b1_2_4);

                XLBIMModel.GlobalParamModel p_b1_2_5 = new XLBIMModel.GlobalParamModel(pfirecontral);
                p_b1_2_5.name = "细水雾灭火系统";
                p_b1_2_5.type = XLBIMModel.ParameterType.Boolean;
                has = Utils.getGlobalParameterValueByName(doc, p_b1_2_5.name, ref bres);
                p_b1_2_5.Val = bres;
                if (has)
                    pfirecontralVal.Add(p_b1_2_5);

                XLBIMModel.GlobalParamModel p_b1_2_6 = new XLBIMModel.GlobalParamModel(pfirecontral);
                p_b1_2_6.name = "雨淋自动喷水系统";
                p_b1_2_6.type = XLBIMModel.ParameterType.Boolean;
                has = Utils.getGlobalParameterValueByName(doc, p_b1_2_6.name, ref bres);
                p_b1_2_6.Val = bres;
                if (has)
                    pfirecontralVal.Add(p_b1_2_6);

                XLBIMModel.GlobalParamModel p_b1_2_7 = new XLBIMModel.GlobalParamModel(pfirecontral);
                p_b1_2_7.name = "水喷雾灭火系统";
                p_b1_2_7.type = XLBIMModel.ParameterType.Boolean;
                has = Utils.getGlobalParameterValueByName(doc, p_b1_2_7.name, ref bres);
                p_b1_2_7.Val = bres;
                if (has)
                    pfirecontralVal.Add(p_b1_2_7);

                XLBIMModel.GlobalParamModel p_b1_2_8 = new XLBIMModel.GlobalParamModel(pfirecontral);
                p_b1_2_8.name = "大空间智能型喷水灭火系统";
                p_b1_2_8.type = XLBIMModel.ParameterType.Boolean;
                has = Utils.getGlobalParameterValueByName(doc, p_b1_2_8.name, ref bres);
                p_b1_2_8.Val = bres;
                if (has)
                    pfirecontralVal.Add(p_b1_2_8);
            }
            #endregion

            #region 基本信息
            // Basic info follows the same pattern: strings are kept when non-empty, and numbers
            // are kept when the lookup reports the parameter exists.
            XLBIMModel.GlobalParamModel pbasicinfo = new XLBIMModel.GlobalParamModel(result);
            pbasicinfo.name = "基本信息";
            List<XLBIMModel.GlobalParamModel> pBasicInfoVal = new List<XLBIMModel.GlobalParamModel>();
            pbasicinfo.Val = pBasicInfoVal;
            XLBIMModel.GlobalParamModel p_b_1 = new XLBIMModel.GlobalParamModel(pbasicinfo);
            p_b_1.name = "民用建筑分类";
            p_b_1.type = XLBIMModel.ParameterType.String;
            str = Utils.getGlobalParameterValueByName(doc, p_b_1.name);
            p_b_1.Val = str;
            if (str.Length > 0)
                pBasicInfoVal.Add(p_b_1);

            XLBIMModel.GlobalParamModel p_b_2 = new XLBIMModel.GlobalParamModel(pbasicinfo);
            p_b_2.name = "耐火等级(地上)";
            p_b_2.type = XLBIMModel.ParameterType.String;
            str = Utils.getGlobalParameterValueByName(doc, p_b_2.name);
            p_b_2.Val = str;
            if (str.Length > 0)
                pBasicInfoVal.Add(p_b_2);

            XLBIMModel.GlobalParamModel p_b_3 = new XLBIMModel.GlobalParamModel(pbasicinfo);
            p_b_3.name = "气候分区";
            p_b_3.type = XLBIMModel.ParameterType.String;
            str = Utils.getGlobalParameterValueByName(doc, p_b_3.name);
            p_b_3.Val = str;

            if (str.Length > 0)
                pBasicInfoVal.Add(p_b_3);

            XLBIMModel.GlobalParamModel p_b_4 = new XLBIMModel.GlobalParamModel(pbasicinfo);
            p_b_4.name = "耐火等级(地下)";
            p_b_4.type = XLBIMModel.ParameterType.String;
            str = Utils.getGlobalParameterValueByName(doc, p_b_4.name);
            p_b_4.Val = str;
            if (str.Length > 0)
                pBasicInfoVal.Add(p_b_4);

            XLBIMModel.GlobalParamModel p_b_5 = new XLBIMModel.GlobalParamModel(pbasicinfo);
            p_b_5.name = "使用年限";
            p_b_5.type = XLBIMModel.ParameterType.String;
            str = Utils.getGlobalParameterValueByName(doc, p_b_5.name);
            p_b_5.Val = str;
            if (str.Length > 0)
                pBasicInfoVal.Add(p_b_5);

            XLBIMModel.GlobalParamModel p_b_6 = new XLBIMModel.GlobalParamModel(pbasicinfo);
            p_b_6.name = "建筑总层数";
            p_b_6.type = XLBIMModel.ParameterType.Int;
            has = Utils.getGlobalParameterValueByName(doc, p_b_6.name, ref resInt);
            // resInt is assigned even on a miss, but the entry is then not added, so a leftover
            // value from a previous lookup never reaches the result.
            p_b_6.Val = resInt;
            if (has)
                pBasicInfoVal.Add(p_b_6);

            XLBIMModel.GlobalParamModel p_b_7 = new XLBIMModel.GlobalParamModel(pbasicinfo);
            p_b_7.name = "地上总层数";
            p_b_7.type = XLBIMModel.ParameterType.Int;
            has = Utils.getGlobalParameterValueByName(doc, p_b_7.name, ref resInt);
            p_b_7.Val = resInt;
            if (has)
                pBasicInfoVal.Add(p_b_7);

            XLBIMModel.GlobalParamModel p_b_8 = new XLBIMModel.GlobalParamModel(pbasicinfo);
            p_b_8.name = "地下总层数";
            p_b_8.type = XLBIMModel.ParameterType.Int;
            has = Utils.getGlobalParameterValueByName(doc, p_b_8.name, ref resInt);
            p_b_8.Val = resInt;
            if (has)
                pBasicInfoVal.Add(p_b_8);

            XLBIMModel.GlobalParamModel p_b_9 = new XLBIMModel.GlobalParamModel(pbasicinfo);
            p_b_9.name = "建筑总面积";
            p_b_9.type = XLBIMModel.ParameterType.Length;
            has = Utils.getGlobalParameterValueByName(doc, p_b_9.name, ref res);
            p_b_9.Val = res;
            // Only the reader sets unit names: "平方米" for the two areas and "米" for the two
            // heights, matching the unit labels shown beside those text boxes on the form.
            p_b_9.unitname = "平方米";
            if (has)
                pBasicInfoVal.Add(p_b_9);

            XLBIMModel.GlobalParamModel p_b_10 = new XLBIMModel.GlobalParamModel(pbasicinfo);
            p_b_10.name = "最大净层高";
            p_b_10.type = XLBIMModel.ParameterType.Height;
            has = Utils.getGlobalParameterValueByName(doc, p_b_10.name, ref res);
            p_b_10.Val = res;
            p_b_10.unitname = "米";
            if (has)
                pBasicInfoVal.Add(p_b_10);

            XLBIMModel.GlobalParamModel p_b_11 = new XLBIMModel.GlobalParamModel(pbasicinfo);
            p_b_11.name = "最大楼层面积";
            p_b_11.type = XLBIMModel.ParameterType.Length;
            has = Utils.getGlobalParameterValueByName(doc, p_b_11.name, ref res);
            p_b_11.Val = res;
            p_b_11.unitname = "平方米";
            if (has)
                pBasicInfoVal.Add(p_b_11);

            XLBIMModel.GlobalParamModel p_b_12 = new XLBIMModel.GlobalParamModel(pbasicinfo);
            p_b_12.name = "建筑高度";
            p_b_12.type = XLBIMModel.ParameterType.Height;
            has = Utils.getGlobalParameterValueByName(doc, p_b_12.name, ref res);
            p_b_12.Val = res;
            p_b_12.unitname = "米";
            if (has)
                pBasicInfoVal.Add(p_b_12);
            #endregion

            // The groups are appended in a fixed order, after discipline, so the layout matches
            // the form snapshot minus any group that found nothing.
            if (ptypeVal.Count > 0)
                resultVal.Add(ptype);
            if (pfirecontralVal.Count > 0)
                resultVal.Add(pfirecontral);
            if (pBasicInfoVal.Count > 0)
                resultVal.Add(pbasicinfo);

            // The document is only read here; nothing is written back.
            return result;
        }


        /// <summary>
        /// Keeps the alarm box in this form and the auto-alarm box in the electric dialog showing
        /// the same checked state after each click.
        /// </summary>
        public void CheckBoxClicked(object sender, EventArgs e)
        {
            // The sender check restricts this to the alarm box. The copy below assumes the form
            // sits three parents beneath a GlobalAttributeDialog; the `as` cast yields null when
            // that dialog is not found there.
            if (sender == this.checkBoxFireAlarm)
            {
                (this.Parent.Parent.Parent as GlobalAttributeDialog).electricDialog.checkBoxFireAutoAlarm.Checked = checkBoxFireAlarm.Checked;

            }
        }



    }
}
