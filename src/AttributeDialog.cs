/*
 * Collects the definition of a Revit parameter: its name, parameter type, group, default value,
 * instance or family kind and required flag. One constructor starts a new parameter from fixed
 * defaults; the other prefills the controls for editing. Both build the static type lists and the
 * Utils maps before filling the two combo boxes, because the combo box handlers and the key filter
 * read them. While the dialog is open, attType and attGroupType follow the combo boxes, the key
 * filter and input-method handling of the default-value box depend on attType, and buttonOK_Click
 * copies the remaining control states into the public fields for the caller to read after
 * DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Runtime.InteropServices;
using System.Drawing;

namespace QuavoRia
{
    public partial class AttributeDialog : Form
    {
        /// <summary>
        /// Results for the caller. buttonOK_Click copies this field, bNecessary, attName and
        /// attDefaultValue from the controls; attType and attGroupType are updated by the combo box
        /// handlers as soon as the selection changes, so they may already differ after Cancel.
        /// </summary>
        public bool bInstanceType;
        /// <summary>
        /// OnCheckboxClick toggles this, but buttonOK_Click overwrites it from
        /// checkBoxNecessary.Checked, so the value returned on OK follows the box.
        /// </summary>
        public bool bNecessary;
        public string attName;
        /// <summary>
        /// Selects the branch of textBox_KeyPress and whether textBox_Focused keeps the input
        /// method enabled.
        /// </summary>
        public ParameterType attType;
        public BuiltInParameterGroup attGroupType;
        /// <summary>
        /// Kept as text; for a YesNo type the edit constructor reduces it to "1" or "0".
        /// </summary>
        public string attDefaultValue;
        
        /// <summary>
        /// Static, so every dialog shares these lists; InitParameterMap fills each one the first
        /// time it finds it null.
        /// </summary>
        static public List<ParameterType> arrBoolType;//bool参数类型
        static public List<ParameterType> arrIntType;//整型参数类型
        /// <summary>
        /// textBox_KeyPress gives the decimal filter to every type that is not in arrIntType, is
        /// not YesNo and is not in arrStringType.
        /// </summary>
        static public List<ParameterType> arrDoubleType;//浮点型参数类型
        static public List<ParameterType> arrStringType;//文本参数类型

        //输入法相关
        [DllImport("Imm32.dll")]
        public static extern IntPtr ImmGetContext(IntPtr hWnd);
        /// <summary>
        /// ImmAssociateContext attaches an input context to the window and returns the context it
        /// replaces; passing IntPtr.Zero turns the input method off for that window.
        /// </summary>
        [DllImport("Imm32.dll")]
        public static extern IntPtr ImmAssociateContext(IntPtr hWnd, IntPtr hIMC);
        /// <summary>
        /// Releases a context handle obtained by ImmGetContext.
        /// </summary>
        [DllImport("Imm32.dll")]
        public static extern bool ImmReleaseContext(IntPtr hWnd, IntPtr hIMC);
        /// <summary>
        /// Context returned by the last ImmAssociateContext in textBox_Focused, reattached by
        /// textBox_LostFocus.
        /// </summary>
        private IntPtr m_hImc;

        /// <summary>
        /// Used only to read the document's display units for the unit label.
        /// </summary>
        private Document document;

        /// <summary>
        /// 构造函数（新建属性）
        /// </summary>
        /// <param name="doc">revit文档</param>
        public AttributeDialog(Document doc)
        {
            // InitializeComponent must run first because every later step touches the controls;
            // Utils.InitMap fills the maps that InitComboBox enumerates and that
            // GetUnitNameByParameterType reads.
            this.document = doc;
            InitializeComponent();
            InitParameterMap();//初始化参数分类
            Utils.InitMap();
            // These match the designer's initial state, where checkBoxNecessary and
            // radioButtonInstance start checked, so fields and controls agree before any click.
            bInstanceType = true;
            bNecessary = true;
            // Set before InitComboBox so the Integer and 数据 entries are the ones preselected.
            attType = ParameterType.Integer;
            attGroupType = BuiltInParameterGroup.PG_DATA;
            //绑定控件
            BindEvent();
            // Handlers are bound before this call, so setting SelectedIndex here raises
            // comboxType_SelChanged, which fills labelUnitType for the preselected type.
            InitComboBox();
            // Called once per combo box, since each call adds another DrawItem handler.
            AttributeDialog.cmbBind(comboBoxType, 22);
            AttributeDialog.cmbBind(comboBoxGroup, 22);

            this.CenterToScreen();
        }

        /// <summary>
        /// 构造函数（编辑属性）
        /// </summary>
        /// <param name="doc">revit文档</param>
        /// <param name="attName">属性名称</param>
        /// <param name="attType">属性类型</param>
        /// <param name="groupType">属性分组</param>
        /// <param name="bNecessary">是否必需</param>
        /// <param name="bInstance">是否实例属性</param>
        /// <param name="defaultVal">默认值</param>
        public AttributeDialog(Document doc, string attName, ParameterType attType, BuiltInParameterGroup groupType, bool bNecessary, bool bInstance, object defaultVal)
        {
            this.document = doc;
            InitializeComponent();
            InitParameterMap();//初始化参数分组
            Utils.InitMap();
            // Both radio buttons are set explicitly so that either can be the initial choice.
            this.textBoxAttName.Text = attName;
            this.bInstanceType = bInstance;
            this.bNecessary = bNecessary;
            this.radioButtonFamily.Checked = !bInstance;
            this.radioButtonInstance.Checked = bInstance;
            this.attType = attType;
            this.attGroupType = groupType;
            this.checkBoxNecessary.Checked = bNecessary;
            // Formatting a null default gives an empty string; a bool true becomes "True" and an
            // int 1 becomes "1", which the YesNo check below relies on.
            this.attDefaultValue = string.Format("{0}", defaultVal);
            //如果defaultVal的值为布尔类型，则将attDefaultValue的值置为1或0
            if(attType == ParameterType.YesNo)
            {
               // For YesNo, defaultVal is an int (added) or a bool (loaded or edited), so 1 or True
               // is yes. It is stored as "1"/"0" because the yes/no key filter accepts only those digits.
               this.attDefaultValue = attDefaultValue == "1" || attDefaultValue == "True" ? "1" : "0";
            }
            //绑定控件
            BindEvent();
            // Selecting the type here raises comboxType_SelChanged, which clears
            // textBoxDefaultValue.
            InitComboBox();
            // Must follow InitComboBox, or the type handler would wipe the default value just
            // written.
            this.textBoxDefaultValue.Text = attDefaultValue;
            AttributeDialog.cmbBind(comboBoxType, 22);
            AttributeDialog.cmbBind(comboBoxGroup, 22);
            // If attType has no entry in typeShowMap, no item gets selected and the handler never
            // runs, so the label is set here directly.
            labelUnitType.Text = AttributeDialog.GetUnitNameByParameterType(document, attType);

            this.CenterToScreen();
        }


        /// <summary>
        /// Call once per dialog: a second call would subscribe each handler twice, and
        /// OnCheckboxClick would then flip bNecessary twice per click and leave it unchanged.
        /// </summary>
        protected void BindEvent()
        {
            this.comboBoxGroup.SelectedIndexChanged += comboxGroup_SelChanged;
            this.comboBoxType.SelectedIndexChanged += comboxType_SelChanged;
            this.textBoxDefaultValue.LostFocus += textBox_LostFocus;
            this.textBoxDefaultValue.GotFocus += textBox_Focused;
            this.textBoxDefaultValue.KeyPress += textBox_KeyPress;
            this.checkBoxNecessary.Click += OnCheckboxClick;
            this.radioButtonFamily.Click += OnClickRadioButtonFamily;
            this.radioButtonInstance.Click += OnClickRadioButtonInstance;
        }

       


        #region 以下是有关属性类型控件的操作
        /// <summary>
        /// 初始化参数分组，分为整型、浮点型、文本型和布尔型四类
        /// </summary>
        public static void InitParameterMap()
        {
            // Each Add method returns early once its list exists, so calling this from every
            // constructor builds the lists only once per process.
            AddBoolTypes();
            AddIntTypes();
            AddDoubleTypes();
            AddTextTypes();
        }
        /// <summary>
        /// 布尔类型参数分组
        /// </summary>
        protected static void AddBoolTypes()
        {
            if(arrBoolType != null) { return; }
            arrBoolType = new List<ParameterType>();
            arrBoolType.Add(ParameterType.YesNo);
        }
        /// <summary>
        /// 整型参数分组
        /// </summary>
        protected static void AddIntTypes()
        {
            if(arrIntType != null) { return; }
            arrIntType = new List<ParameterType>();
            // Types listed here get the digits-only key filter.
            arrIntType.Add(ParameterType.Integer);
            arrIntType.Add(ParameterType.Number);
            arrIntType.Add(ParameterType.NumberOfPoles);
            arrIntType.Add(ParameterType.ElectricalFrequency);
            arrIntType.Add(ParameterType.StructuralFrequency);
        }
        /// <summary>
        /// 浮点类型参数分组
        /// </summary>
        protected static void AddDoubleTypes()
        {
            if(arrDoubleType != null) { return; }
            arrDoubleType = new List<ParameterType>();
            // Listed for the decimal group; in the shown code the filter reaches these types
            // through its final else branch.
            arrDoubleType.Add(ParameterType.HVACSpecificHeat);
            arrDoubleType.Add(ParameterType.SurfaceArea);
            arrDoubleType.Add(ParameterType.HVACCoefficientOfHeatTransfer);
            arrDoubleType.Add(ParameterType.HVACRoughness);
            arrDoubleType.Add(ParameterType.PipingRoughness);
            arrDoubleType.Add(ParameterType.ForceLengthPerAngle);
            arrDoubleType.Add(ParameterType.LinearForceLengthPerAngle);
            arrDoubleType.Add(ParameterType.ForcePerLength);
            arrDoubleType.Add(ParameterType.ElectricalCableTraySize);
            arrDoubleType.Add(ParameterType.ElectricalCurrent);
            arrDoubleType.Add(ParameterType.ElectricalPotential);
            arrDoubleType.Add(ParameterType.ElectricalResistivity);
            arrDoubleType.Add(ParameterType.HVACViscosity);
            arrDoubleType.Add(ParameterType.PipingViscosity);
            arrDoubleType.Add(ParameterType.ElectricalLuminousIntensity);
            arrDoubleType.Add(ParameterType.HVACDuctInsulationThickness);
            arrDoubleType.Add(ParameterType.HVACDuctLiningThickness);
            arrDoubleType.Add(ParameterType.HVACAirflow);
            arrDoubleType.Add(ParameterType.HVACAirflowDividedByVolume);
            arrDoubleType.Add(ParameterType.HVACHeatingLoadDividedByVolume);
            arrDoubleType.Add(ParameterType.ReinforcementSpacing);
            arrDoubleType.Add(ParameterType.ReinforcementArea);
            arrDoubleType.Add(ParameterType.ReinforcementAreaPerUnitLength);
            arrDoubleType.Add(ParameterType.ReinforcementVolume);
            arrDoubleType.Add(ParameterType.ReinforcementLength);
            arrDoubleType.Add(ParameterType.BarDiameter);
            arrDoubleType.Add(ParameterType.ElectricalPower);
            arrDoubleType.Add(ParameterType.HVACPower);
            arrDoubleType.Add(ParameterType.ElectricalPowerDensity);
            arrDoubleType.Add(ParameterType.HVACPowerDensity);
            arrDoubleType.Add(ParameterType.PipeInsulationThickness);
            arrDoubleType.Add(ParameterType.MomentOfInertia);
            arrDoubleType.Add(ParameterType.ElectricalLuminousFlux);
            arrDoubleType.Add(ParameterType.HVACCrossSection);
            arrDoubleType.Add(ParameterType.PipingSlope);
            arrDoubleType.Add(ParameterType.Acceleration);
            arrDoubleType.Add(ParameterType.Angle);
            arrDoubleType.Add(ParameterType.Pulsation);
            arrDoubleType.Add(ParameterType.SectionArea);
            arrDoubleType.Add(ParameterType.SectionModulus);
            arrDoubleType.Add(ParameterType.Slope);
            arrDoubleType.Add(ParameterType.HVACCoolingLoad);
            arrDoubleType.Add(ParameterType.HVACCoolingLoadDividedByArea);
            arrDoubleType.Add(ParameterType.Force);
            arrDoubleType.Add(ParameterType.Moment);
            arrDoubleType.Add(ParameterType.ElectricalLuminance);
            arrDoubleType.Add(ParameterType.CrackWidth);
            arrDoubleType.Add(ParameterType.PipingFlow);
            arrDoubleType.Add(ParameterType.HVACDensity);
            arrDoubleType.Add(ParameterType.PipingDensity);
            arrDoubleType.Add(ParameterType.AreaForcePerLength);
            arrDoubleType.Add(ParameterType.AreaForce);
            arrDoubleType.Add(ParameterType.Area);
            arrDoubleType.Add(ParameterType.HVACAirflowDividedByCoolingLoad);
            arrDoubleType.Add(ParameterType.HVACAreaDividedByHeatingLoad);
            arrDoubleType.Add(ParameterType.HVACFriction);
            arrDoubleType.Add(ParameterType.PipingFriction);
            arrDoubleType.Add(ParameterType.Energy);
            arrDoubleType.Add(ParameterType.HVACEnergy);
            arrDoubleType.Add(ParameterType.WireSize);
            arrDoubleType.Add(ParameterType.HVACSlope);
            arrDoubleType.Add(ParameterType.HVACAirflowDensity);
            arrDoubleType.Add(ParameterType.WarpingConstant);
            arrDoubleType.Add(ParameterType.HVACThermalConductivity);
            arrDoubleType.Add(ParameterType.HVACCoolingLoadDividedByVolume);
            arrDoubleType.Add(ParameterType.HVACHeatingLoad);
            arrDoubleType.Add(ParameterType.HVACHeatingLoadDividedByArea);
            arrDoubleType.Add(ParameterType.ThermalExpansion);
            arrDoubleType.Add(ParameterType.HVACHeatGain);
            arrDoubleType.Add(ParameterType.HVACThermalMass);
            arrDoubleType.Add(ParameterType.HVACThermalResistance);
            arrDoubleType.Add(ParameterType.UnitWeight);
            arrDoubleType.Add(ParameterType.ElectricalWattage);
            arrDoubleType.Add(ParameterType.HVACPermeability);
            arrDoubleType.Add(ParameterType.ElectricalApparentPower);
            arrDoubleType.Add(ParameterType.HVACVelocity);
            arrDoubleType.Add(ParameterType.PipingVelocity);
            arrDoubleType.Add(ParameterType.StructuralVelocity);
            arrDoubleType.Add(ParameterType.PipingVolume);
            arrDoubleType.Add(ParameterType.Volume);
            arrDoubleType.Add(ParameterType.Mass);
            arrDoubleType.Add(ParameterType.PipeMass);
            arrDoubleType.Add(ParameterType.StructuralVelocity);
            arrDoubleType.Add(ParameterType.ElectricalEfficacy);
            arrDoubleType.Add(ParameterType.FixtureUnit);
            arrDoubleType.Add(ParameterType.DisplacementDeflection);
            arrDoubleType.Add(ParameterType.ElectricalTemperature);
            arrDoubleType.Add(ParameterType.HVACTemperature);
            arrDoubleType.Add(ParameterType.PipingTemperature);
            arrDoubleType.Add(ParameterType.ElectricalTemperatureDifference);
            arrDoubleType.Add(ParameterType.HVACTemperatureDifference);
            arrDoubleType.Add(ParameterType.PipingTemperatureDifference);
            arrDoubleType.Add(ParameterType.HVACFactor);
            arrDoubleType.Add(ParameterType.LinearForcePerLength);
            arrDoubleType.Add(ParameterType.LinearForce);
            arrDoubleType.Add(ParameterType.HVACAreaDividedByCoolingLoad);
            arrDoubleType.Add(ParameterType.LinearMoment);
            arrDoubleType.Add(ParameterType.Currency);
            arrDoubleType.Add(ParameterType.ElectricalDemandFactor);
            arrDoubleType.Add(ParameterType.Rotation);
            arrDoubleType.Add(ParameterType.HVACPressure);
            arrDoubleType.Add(ParameterType.PipingPressure);
            arrDoubleType.Add(ParameterType.Stress);
            arrDoubleType.Add(ParameterType.Length);
            arrDoubleType.Add(ParameterType.ElectricalIlluminance);
            arrDoubleType.Add(ParameterType.HVACSpecificHeatOfVaporization);
            arrDoubleType.Add(ParameterType.MassPerUnitArea);
            arrDoubleType.Add(ParameterType.MassPerUnitLength);
            arrDoubleType.Add(ParameterType.PipeMassPerUnitLength);
            arrDoubleType.Add(ParameterType.MassDensity);
            arrDoubleType.Add(ParameterType.Weight);
            arrDoubleType.Add(ParameterType.WeightPerUnitLength);
            arrDoubleType.Add(ParameterType.Period);
        }

        /// <summary>
        /// 字符串类型参数分组
        /// </summary>
        protected static void AddTextTypes()
        {
            if(arrStringType != null) { return; }
            arrStringType = new List<ParameterType>();
            // Types listed here accept any key and keep the input method enabled in the
            // default-value box.
            arrStringType.Add(ParameterType.URL);
            arrStringType.Add(ParameterType.Material);
            arrStringType.Add(ParameterType.MultilineText);
            arrStringType.Add(ParameterType.HVACDuctSize);
            arrStringType.Add(ParameterType.LoadClassification);
            arrStringType.Add(ParameterType.ReinforcementCover);
            arrStringType.Add(ParameterType.PipeSize);
            arrStringType.Add(ParameterType.PipeDimension);
            arrStringType.Add(ParameterType.SectionDimension);
            arrStringType.Add(ParameterType.SectionProperty);
            arrStringType.Add(ParameterType.Text);
            arrStringType.Add(ParameterType.ElectricalConduitSize);
            arrStringType.Add(ParameterType.PipeDimension);
            arrStringType.Add(ParameterType.PipeDimension);
            arrStringType.Add(ParameterType.PipeDimension);
            arrStringType.Add(ParameterType.PipeDimension);
        }
        /// <summary>
        /// 根据参数类型获取单位
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="paramType"></param>
        /// <returns></returns>
        public static string GetUnitNameByParameterType(Document doc, ParameterType paramType)
        {
            // Same text the designer gives labelUnitType, returned for Invalid or for a type with
            // no unit mapping.
            string unitName = "无";
            if(paramType == ParameterType.Invalid) { return unitName; }
            // typeMap turns the parameter type into the string key used by unitTypeMap; a key
            // missing from unitTypeMap leaves the default text.
            string revitStr = Utils.typeMap[paramType];
            UnitType unitType;
            if(Utils.unitTypeMap.TryGetValue(revitStr, out unitType))
            {
                // The label names the unit the document currently displays for that unit type, so
                // it follows the project's unit settings rather than a fixed unit.
                unitName = LabelUtils.GetLabelFor(doc.GetUnits().GetFormatOptions(unitType).DisplayUnits);
            }
            return unitName;
        }

        //初始化combobox
        public static void cmbBind(ComboBox comBox, int itemHeight)
        {
            // With DropDownList the Text is always one item's text, which the SelChanged handlers
            // need because they look the key up by that text.
            comBox.DropDownStyle = ComboBoxStyle.DropDownList; //设置为只读
            comBox.ItemHeight = itemHeight;//设置下拉框选项高度(不影响主选项高度)
            // Replaces the designer's OwnerDrawVariable; with OwnerDrawFixed every drop-down item
            // uses the one ItemHeight set above.
            comBox.DrawMode = DrawMode.OwnerDrawFixed; //手动绘制子项
            comBox.DrawItem += (sender, e) =>
            {
                // Index is -1 when there is no item to draw, for example with nothing selected.
                if(e.Index < 0) return; //<0 不绘制
                e.DrawBackground(); //绘制被选中背景
                e.DrawFocusRectangle(); //绘制获得焦点时外围的虚线框
                // The brush is disposed after each item; the text is centred vertically by integer
                // division, so a 12-pixel font in a 22-pixel item is drawn 5 pixels below the item
                // top.
                using(var brush = new SolidBrush(e.ForeColor))
                    e.Graphics.DrawString(comBox.Items[e.Index].ToString(), e.Font, brush, e.Bounds.X, e.Bounds.Y + (itemHeight - e.Font.Height) / 2);
            }; //开启ItemHeight的控制权
        }
        /// <summary>
        /// 初始化属性类型comBox
        /// </summary>
        protected void InitComboBox()
        {
            // index follows the position of each added item, so SelectedIndex lands on the entry
            // whose key equals attType; if no key matches, nothing is selected.
            using(var iter = Utils.typeShowMap.GetEnumerator())
            {
                int index = 0;
                while(iter.MoveNext())
                {
                    this.comboBoxType.Items.Add(iter.Current.Value);
                    // Equals compares the enum values, so the match does not depend on the display
                    // text.
                    if(iter.Current.Key.Equals(attType))
                    {
                        this.comboBoxType.SelectedIndex = index;
                    }
                    index++;
                }
            }
            {
                // Same scheme for groups; display order is the enumeration order of
                // typeGroupShowMap.
                int index = 0;
                using(var iter = Utils.typeGroupShowMap.GetEnumerator())
                {
                    while(iter.MoveNext())
                    {
                        this.comboBoxGroup.Items.Add(iter.Current.Value);
                        // The create constructor sets attGroupType to PG_DATA, so a group is
                        // preselected there too.
                        if(iter.Current.Key == attGroupType)
                        {
                            this.comboBoxGroup.SelectedIndex = index;
                        }
                        index++;
                    }
                }

            }

        }


        #endregion

        #region 以下是有关属性类型控件的响应
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Text boxes are copied as they stand, so an empty name or default value reaches the
            // caller as an empty string; attType and attGroupType are not read here because the
            // combo handlers already keep them current.
            this.DialogResult = DialogResult.OK;
            this.attName = textBoxAttName.Text;
            this.attDefaultValue = textBoxDefaultValue.Text;
            this.bNecessary = checkBoxNecessary.Checked;
            this.bInstanceType = radioButtonInstance.Checked;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The public fields are left as they are; callers should read them only after OK.
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        private void OnClickRadioButtonInstance(object sender, EventArgs e)
        {
            // Keeps bInstanceType and both buttons in step; buttonOK_Click re-reads
            // radioButtonInstance.Checked anyway.
            this.bInstanceType = true;
            this.radioButtonInstance.Checked = this.bInstanceType;
            this.radioButtonFamily.Checked = !this.bInstanceType;
        }

        private void OnClickRadioButtonFamily(object sender, EventArgs e)
        {
            this.bInstanceType = false;
            this.radioButtonInstance.Checked = this.bInstanceType;
            this.radioButtonFamily.Checked = !this.bInstanceType;
        }

        private void OnCheckboxClick(object sender, EventArgs e)
        {
            // Toggles rather than reading Checked, relying on each Click matching one flip of the
            // box.
            this.bNecessary = !this.bNecessary;
        }

        //仅允许数字
        private void textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Taken as an int so that character ranges can be compared directly; it is also reused
            // after the full-stop conversion below.
            int cInput = e.KeyChar;
            // Branch order matters: integer types first, then YesNo, then text types, and every
            // other type falls to the decimal filter; for example Length is accepted as digits
            // with at most one '.'.
            if(arrIntType.Contains(this.attType))
            {
                // Digits and Backspace pass. Every other key, including '.', is swallowed.
                if((cInput >= '0') && (cInput <= '9') || cInput == '\b')
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
            else if(this.attType == ParameterType.YesNo)
            {
                // Only 0, 1 and Backspace pass, matching the "1"/"0" form used for YesNo defaults.
                if(cInput == '0' || cInput == '1' || cInput == '\b')
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
            else if(arrStringType.Contains(this.attType))
            {
                // Text types pass every key unchanged.
                e.Handled = false;
            }
            else
            {
                //句号转换为'.'
                if(cInput == '。')
                {
                    // Writing back to KeyChar makes the box insert '.' instead of the ideographic
                    // full stop, so the checks below see '.'.
                    cInput = e.KeyChar = '.';
                }
                // Decides digits, Backspace and '.'; the block below may still reject the '.'.
                if(!((cInput >= '0' && cInput <= '9') || cInput == '\b' || cInput == '.'))
                {
                    e.Handled = true;
                }
                else
                {
                    e.Handled = false;
                }

                //不允许开头添加'.'和重复添加字符'.'
                if(cInput == '.')
                {
                    // Checks the whole text, not the caret position: with an empty box '.' is
                    // rejected, after "3" it is accepted giving "3.", and after "3.5" a second '.'
                    // is rejected.
                    if(this.textBoxDefaultValue.Text.Length <= 0)
                    {
                        e.Handled = true;
                    }
                    else if(this.textBoxDefaultValue.Text.Contains("."))
                    {
                        e.Handled = true;
                    }
                    else
                    {
                        e.Handled = false;
                    }
                }
            }
        }

        //属性类型选择的响应事件
        private void comboxType_SelChanged(object sender, EventArgs e)
        {
            // First throws if no display value equals the combo text, so display values must be
            // unique and must match the items added in InitComboBox.
            var kpType = Utils.typeShowMap.First(item => item.Value.Equals(this.comboBoxType.Text));
            this.attType = kpType.Key;
            // Cleared because a value typed for the old type may not pass the new type's key
            // filter.
            this.textBoxDefaultValue.Text = "";
            // Re-read on every type change because each type may map to a different unit.
            labelUnitType.Text = AttributeDialog.GetUnitNameByParameterType(document, attType);
        }

        //属性分组选择的响应事件
        private void comboxGroup_SelChanged(object sender, EventArgs e)
        {
            // Same lookup by display text as the type handler; the group does not affect the
            // default value or the unit.
            var kpGroup = Utils.typeGroupShowMap.First(item => item.Value.Equals(this.comboBoxGroup.Text));
            this.attGroupType = kpGroup.Key;
        }

        private void textBox_Focused(object sender, EventArgs e)
        {
            // Runs on each focus gain, so the input method is turned on or off according to the
            // type selected at that moment.
            var tb = (TextBox)sender;
            //输入法相关
            m_hImc = ImmGetContext(tb.Handle);
            // Text types get the window's own context back and keep the input method; every other
            // type loses it, so only direct keyboard characters reach textBox_KeyPress.
            if(arrStringType.Contains(this.attType))
            {
                m_hImc = ImmAssociateContext(tb.Handle, m_hImc);
            }
            else
            {
                m_hImc = ImmAssociateContext(tb.Handle, IntPtr.Zero);
            }
            // Either branch returned the context got above: it is released, and m_hImc keeps its
            // handle for textBox_LostFocus.
            ImmReleaseContext(tb.Handle, m_hImc);
        }

        /// <summary>
        /// Reattaches the context saved in textBox_Focused, turning the input method back on for
        /// this box when it had been switched off.
        /// </summary>
        private void textBox_LostFocus(object sender, EventArgs e)
        {
            var tb = (TextBox)sender;
            //输入法相关
            m_hImc = ImmAssociateContext(tb.Handle, m_hImc);
        }
        #endregion
    }
}
