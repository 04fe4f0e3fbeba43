// Stand-in for Revit's API (Autodesk.Revit.DB units and labels): just what the add-in calls.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class FormatOptions
    {
        internal FormatOptions(DisplayUnitType displayUnits)
        {
            DisplayUnits = displayUnits;
        }
        public DisplayUnitType DisplayUnits { get; set; }
    }

    /// <summary>The display units of a document, one per unit type, as a Chinese template sets them.</summary>
    public class Units
    {
        private readonly Dictionary<UnitType, FormatOptions> m_options = new Dictionary<UnitType, FormatOptions>();

        internal Units()
        {
            foreach (UnitType ut in Enum.GetValues(typeof(UnitType)))
            {
                m_options[ut] = new FormatOptions(Default(ut));
            }
        }

        private static DisplayUnitType Default(UnitType ut)
        {
            switch (ut)
            {
                case UnitType.UT_Area: return DisplayUnitType.DUT_SQUARE_METERS;
                case UnitType.UT_Volume: return DisplayUnitType.DUT_CUBIC_METERS;
                case UnitType.UT_Angle: return DisplayUnitType.DUT_DECIMAL_DEGREES;
                case UnitType.UT_Slope: return DisplayUnitType.DUT_PERCENTAGE;
                case UnitType.UT_Number: return DisplayUnitType.DUT_GENERAL;
                case UnitType.UT_Currency: return DisplayUnitType.DUT_CURRENCY;
                case UnitType.UT_Mass: return DisplayUnitType.DUT_KILOGRAMS_MASS;
                case UnitType.UT_Force: return DisplayUnitType.DUT_KILONEWTONS;
                case UnitType.UT_Mass_Density: return DisplayUnitType.DUT_KILOGRAMS_PER_CUBIC_METER;
                case UnitType.UT_Section_Area:
                case UnitType.UT_Reinforcement_Area:
                case UnitType.UT_HVAC_Cross_Section: return DisplayUnitType.DUT_SQUARE_CENTIMETERS;
                case UnitType.UT_Electrical_Potential: return DisplayUnitType.DUT_VOLTS;
                case UnitType.UT_Electrical_Current: return DisplayUnitType.DUT_AMPERES;
                case UnitType.UT_Electrical_Power: return DisplayUnitType.DUT_WATTS;
                case UnitType.UT_Electrical_Frequency: return DisplayUnitType.DUT_HERTZ;
                case UnitType.UT_Electrical_Illuminance: return DisplayUnitType.DUT_LUX;
                case UnitType.UT_Electrical_Temperature:
                case UnitType.UT_HVAC_Temperature:
                case UnitType.UT_Piping_Temperature: return DisplayUnitType.DUT_CELSIUS;
                case UnitType.UT_HVAC_Airflow:
                case UnitType.UT_Piping_Flow: return DisplayUnitType.DUT_LITERS_PER_SECOND;
                case UnitType.UT_HVAC_Velocity:
                case UnitType.UT_Piping_Velocity: return DisplayUnitType.DUT_METERS_PER_SECOND;
                case UnitType.UT_HVAC_Pressure: return DisplayUnitType.DUT_PASCALS;
                case UnitType.UT_Piping_Pressure: return DisplayUnitType.DUT_KILOPASCALS;
                case UnitType.UT_HVAC_Friction: return DisplayUnitType.DUT_PASCALS_PER_METER;
                case UnitType.UT_Piping_Volume: return DisplayUnitType.DUT_LITERS;
                default: return DisplayUnitType.DUT_MILLIMETERS;
            }
        }

        public FormatOptions GetFormatOptions(UnitType unitType) => m_options[unitType];

        /// <summary>The unit type that measures a parameter type, found by name as the add-in does.</summary>
        internal static UnitType? UnitTypeOf(ParameterType pt)
        {
            string name = pt.ToString();
            foreach (UnitType ut in Enum.GetValues(typeof(UnitType)))
            {
                if (ut.ToString().Replace("_", "").Substring(2) == name) return ut;
            }
            return null;
        }

        /// <summary>Internal value (feet, radians, kelvin …) shown in a display unit.</summary>
        internal static double ToDisplay(double v, DisplayUnitType dut)
        {
            // A display unit with no entry in s_factors comes back unchanged here, while Revit's
            // unit conversion applies that unit's own factor.
            if (dut == DisplayUnitType.DUT_CELSIUS) return v - 273.15;
            double f;
            return s_factors.TryGetValue(dut, out f) ? v * f : v;
        }

        private static readonly Dictionary<DisplayUnitType, double> s_factors = new Dictionary<DisplayUnitType, double>
        {
            { DisplayUnitType.DUT_MILLIMETERS, 304.8 }, { DisplayUnitType.DUT_METERS, 0.3048 },
            { DisplayUnitType.DUT_SQUARE_METERS, 0.09290304 }, { DisplayUnitType.DUT_SQUARE_CENTIMETERS, 929.0304 },
            { DisplayUnitType.DUT_CUBIC_METERS, 0.028316846592 }, { DisplayUnitType.DUT_LITERS, 28.316846592 },
            { DisplayUnitType.DUT_DECIMAL_DEGREES, 180 / Math.PI }, { DisplayUnitType.DUT_PERCENTAGE, 100 },
            { DisplayUnitType.DUT_KILONEWTONS, 0.0003048 }, { DisplayUnitType.DUT_KILOGRAMS_PER_CUBIC_METER, 35.3146667 },
            { DisplayUnitType.DUT_VOLTS, 0.09290304 }, { DisplayUnitType.DUT_WATTS, 0.09290304 },
            { DisplayUnitType.DUT_LUX, 10.7639104 }, { DisplayUnitType.DUT_LITERS_PER_SECOND, 28.316846592 },
            { DisplayUnitType.DUT_METERS_PER_SECOND, 0.3048 }, { DisplayUnitType.DUT_PASCALS, 3.2808399 },
            { DisplayUnitType.DUT_KILOPASCALS, 0.0032808399 }, { DisplayUnitType.DUT_PASCALS_PER_METER, 10.7639104 },
        };
    }

    /// <summary>Labels as a Chinese Revit shows them; every label of a kind is unique.</summary>
    public static class LabelUtils
    {
        /// <summary>
        /// A display unit missing from s_units throws KeyNotFoundException here, while Revit gives
        /// a label for each valid display unit.
        /// </summary>
        public static string GetLabelFor(DisplayUnitType dut) => s_units[dut];

        /// <summary>
        /// A group or parameter type missing from the tables below throws KeyNotFoundException in
        /// the same way.
        /// </summary>
        public static string GetLabelFor(BuiltInParameterGroup group) => s_groups[group];

        public static string GetLabelFor(ParameterType type) => s_types[type];

        private static readonly Dictionary<DisplayUnitType, string> s_units = new Dictionary<DisplayUnitType, string>
        {
            { DisplayUnitType.DUT_GENERAL, "常规" },
            { DisplayUnitType.DUT_MILLIMETERS, "毫米" }, { DisplayUnitType.DUT_METERS, "米" },
            { DisplayUnitType.DUT_SQUARE_METERS, "平方米" }, { DisplayUnitType.DUT_SQUARE_CENTIMETERS, "平方厘米" },
            { DisplayUnitType.DUT_CUBIC_METERS, "立方米" }, { DisplayUnitType.DUT_LITERS, "升" },
            { DisplayUnitType.DUT_DECIMAL_DEGREES, "十进制度数" }, { DisplayUnitType.DUT_PERCENTAGE, "百分比" },
            { DisplayUnitType.DUT_CURRENCY, "货币" }, { DisplayUnitType.DUT_KILOGRAMS_MASS, "千克" },
            { DisplayUnitType.DUT_KILONEWTONS, "千牛" }, { DisplayUnitType.DUT_KILOGRAMS_PER_CUBIC_METER, "千克/立方米" },
            { DisplayUnitType.DUT_VOLTS, "伏特" }, { DisplayUnitType.DUT_AMPERES, "安培" },
            { DisplayUnitType.DUT_WATTS, "瓦特" }, { DisplayUnitType.DUT_HERTZ, "赫兹" },
            { DisplayUnitType.DUT_LUX, "勒克斯" }, { DisplayUnitType.DUT_CELSIUS, "摄氏度" },
            { DisplayUnitType.DUT_LITERS_PER_SECOND, "升/秒" }, { DisplayUnitType.DUT_METERS_PER_SECOND, "米/秒" },
            { DisplayUnitType.DUT_PASCALS, "帕斯卡" }, { DisplayUnitType.DUT_KILOPASCALS, "千帕" },
            { DisplayUnitType.DUT_PASCALS_PER_METER, "帕斯卡/米" },
        };

        private static readonly Dictionary<BuiltInParameterGroup, string> s_groups = new Dictionary<BuiltInParameterGroup, string>
        {
            { BuiltInParameterGroup.INVALID, "其他" }, { BuiltInParameterGroup.PG_CONSTRAINTS, "限制条件" },
            { BuiltInParameterGroup.PG_CONSTRUCTION, "构造" }, { BuiltInParameterGroup.PG_GEOMETRY, "尺寸标注" },
            { BuiltInParameterGroup.PG_IDENTITY_DATA, "标识数据" }, { BuiltInParameterGroup.PG_MATERIALS, "材质和装饰" },
            { BuiltInParameterGroup.PG_TEXT, "文字" }, { BuiltInParameterGroup.PG_DATA, "数据" },
            { BuiltInParameterGroup.PG_GRAPHICS, "图形" }, { BuiltInParameterGroup.PG_PHASING, "阶段化" },
            { BuiltInParameterGroup.PG_GENERAL, "常规" }, { BuiltInParameterGroup.PG_MECHANICAL, "机械" },
            { BuiltInParameterGroup.PG_ELECTRICAL, "电气" }, { BuiltInParameterGroup.PG_PLUMBING, "卫浴" },
            { BuiltInParameterGroup.PG_FIRE_PROTECTION, "防火" }, { BuiltInParameterGroup.PG_STRUCTURAL, "结构" },
        };

        private static readonly Dictionary<ParameterType, string> s_types = new Dictionary<ParameterType, string>
        {
            { ParameterType.Invalid, "无效" }, { ParameterType.Text, "文字" }, { ParameterType.Integer, "整数" },
            { ParameterType.Number, "数值" }, { ParameterType.Length, "长度" }, { ParameterType.Area, "面积" },
            { ParameterType.Volume, "体积" }, { ParameterType.Angle, "角度" }, { ParameterType.URL, "URL" },
            { ParameterType.Material, "材质" }, { ParameterType.YesNo, "是/否" }, { ParameterType.FamilyType, "族类型" },
            { ParameterType.MultilineText, "多行文字" }, { ParameterType.Currency, "货币" }, { ParameterType.Slope, "坡度" },
            { ParameterType.Mass, "质量" }, { ParameterType.Rotation, "旋转角度" }, { ParameterType.Acceleration, "加速度" },
            { ParameterType.AreaForce, "面荷载" }, { ParameterType.AreaForcePerLength, "单位长度面荷载" },
            { ParameterType.BarDiameter, "钢筋直径" }, { ParameterType.CrackWidth, "裂缝宽度" },
            { ParameterType.DisplacementDeflection, "位移/挠度" }, { ParameterType.Energy, "能量" },
            { ParameterType.FixtureUnit, "卫浴装置当量" }, { ParameterType.Force, "力" },
            { ParameterType.ForceLengthPerAngle, "单位角度力长度" }, { ParameterType.ForcePerLength, "单位长度力" },
            { ParameterType.LinearForce, "线荷载" }, { ParameterType.LinearForceLengthPerAngle, "单位角度线性力长度" },
            { ParameterType.LinearForcePerLength, "单位长度线荷载" }, { ParameterType.LinearMoment, "线性力矩" },
            { ParameterType.LoadClassification, "负荷分类" }, { ParameterType.MassDensity, "质量密度" },
            { ParameterType.MassPerUnitArea, "单位面积质量" }, { ParameterType.MassPerUnitLength, "单位长度质量" },
            { ParameterType.Moment, "力矩" }, { ParameterType.MomentOfInertia, "惯性矩" },
            { ParameterType.NumberOfPoles, "极数" }, { ParameterType.Period, "周期" }, { ParameterType.Pulsation, "角频率" },
            { ParameterType.SectionArea, "截面面积" }, { ParameterType.SectionDimension, "截面尺寸" },
            { ParameterType.SectionModulus, "截面模量" }, { ParameterType.SectionProperty, "截面特性" },
            { ParameterType.Stress, "应力" }, { ParameterType.StructuralFrequency, "结构-频率" },
            { ParameterType.StructuralVelocity, "结构-速度" }, { ParameterType.SurfaceArea, "表面积" },
            { ParameterType.ThermalExpansion, "热膨胀系数" }, { ParameterType.UnitWeight, "单位重量" },
            { ParameterType.WarpingConstant, "翘曲常量" }, { ParameterType.Weight, "重量" },
            { ParameterType.WeightPerUnitLength, "单位长度重量" }, { ParameterType.WireSize, "导线尺寸" },
            { ParameterType.ReinforcementArea, "钢筋面积" }, { ParameterType.ReinforcementAreaPerUnitLength, "单位长度钢筋面积" },
            { ParameterType.ReinforcementCover, "钢筋保护层" }, { ParameterType.ReinforcementLength, "钢筋长度" },
            { ParameterType.ReinforcementSpacing, "钢筋间距" }, { ParameterType.ReinforcementVolume, "钢筋体积" },
            { ParameterType.ElectricalApparentPower, "电气-视在负荷" }, { ParameterType.ElectricalCableTraySize, "电气-电缆桥架尺寸" },
            { ParameterType.ElectricalConduitSize, "电气-线管尺寸" }, { ParameterType.ElectricalCurrent, "电气-电流" },
            { ParameterType.ElectricalDemandFactor, "电气-需求系数" }, { ParameterType.ElectricalEfficacy, "电气-效率" },
            { ParameterType.ElectricalFrequency, "电气-频率" }, { ParameterType.ElectricalIlluminance, "电气-照度" },
            { ParameterType.ElectricalLuminance, "电气-亮度" }, { ParameterType.ElectricalLuminousFlux, "电气-光通量" },
            { ParameterType.ElectricalLuminousIntensity, "电气-发光强度" }, { ParameterType.ElectricalPotential, "电气-电势" },
            { ParameterType.ElectricalPower, "电气-功率" }, { ParameterType.ElectricalPowerDensity, "电气-功率密度" },
            { ParameterType.ElectricalResistivity, "电气-电阻率" }, { ParameterType.ElectricalTemperature, "电气-温度" },
            { ParameterType.ElectricalTemperatureDifference, "电气-温差" }, { ParameterType.ElectricalWattage, "电气-瓦特" },
            { ParameterType.HVACAirflow, "HVAC-风量" }, { ParameterType.HVACAirflowDensity, "HVAC-风量密度" },
            { ParameterType.HVACAirflowDividedByCoolingLoad, "HVAC-风量除以冷负荷" },
            { ParameterType.HVACAirflowDividedByVolume, "HVAC-风量除以体积" },
            { ParameterType.HVACAreaDividedByCoolingLoad, "HVAC-面积除以冷负荷" },
            { ParameterType.HVACAreaDividedByHeatingLoad, "HVAC-面积除以热负荷" },
            { ParameterType.HVACCoefficientOfHeatTransfer, "HVAC-传热系数" }, { ParameterType.HVACCoolingLoad, "HVAC-冷负荷" },
            { ParameterType.HVACCoolingLoadDividedByArea, "HVAC-冷负荷除以面积" },
            { ParameterType.HVACCoolingLoadDividedByVolume, "HVAC-冷负荷除以体积" },
            { ParameterType.HVACCrossSection, "HVAC-横截面" }, { ParameterType.HVACDensity, "HVAC-密度" },
            { ParameterType.HVACDuctInsulationThickness, "HVAC-风管隔热层厚度" },
            { ParameterType.HVACDuctLiningThickness, "HVAC-风管内衬厚度" }, { ParameterType.HVACDuctSize, "HVAC-风管尺寸" },
            { ParameterType.HVACEnergy, "HVAC-能量" }, { ParameterType.HVACFactor, "HVAC-系数" },
            { ParameterType.HVACFriction, "HVAC-摩擦" }, { ParameterType.HVACHeatGain, "HVAC-得热量" },
            { ParameterType.HVACHeatingLoad, "HVAC-热负荷" }, { ParameterType.HVACHeatingLoadDividedByArea, "HVAC-热负荷除以面积" },
            { ParameterType.HVACHeatingLoadDividedByVolume, "HVAC-热负荷除以体积" },
            { ParameterType.HVACPermeability, "HVAC-渗透性" }, { ParameterType.HVACPower, "HVAC-功率" },
            { ParameterType.HVACPowerDensity, "HVAC-功率密度" }, { ParameterType.HVACPressure, "HVAC-压力" },
            { ParameterType.HVACRoughness, "HVAC-粗糙度" }, { ParameterType.HVACSlope, "HVAC-坡度" },
            { ParameterType.HVACSpecificHeat, "HVAC-比热" }, { ParameterType.HVACSpecificHeatOfVaporization, "HVAC-汽化比热" },
            { ParameterType.HVACTemperature, "HVAC-温度" }, { ParameterType.HVACTemperatureDifference, "HVAC-温差" },
            { ParameterType.HVACThermalConductivity, "HVAC-热导率" }, { ParameterType.HVACThermalMass, "HVAC-热质量" },
            { ParameterType.HVACThermalResistance, "HVAC-热阻" }, { ParameterType.HVACVelocity, "HVAC-速度" },
            { ParameterType.HVACViscosity, "HVAC-粘度" },
            { ParameterType.PipeDimension, "管道-管道尺寸" }, { ParameterType.PipeInsulationThickness, "管道-隔热层厚度" },
            { ParameterType.PipeMass, "管道-质量" }, { ParameterType.PipeMassPerUnitLength, "管道-单位长度质量" },
            { ParameterType.PipeSize, "管道-尺寸" }, { ParameterType.PipingDensity, "管道-密度" },
            { ParameterType.PipingFlow, "管道-流量" }, { ParameterType.PipingFriction, "管道-摩擦" },
            { ParameterType.PipingPressure, "管道-压力" }, { ParameterType.PipingRoughness, "管道-粗糙度" },
            { ParameterType.PipingSlope, "管道-坡度" }, { ParameterType.PipingTemperature, "管道-温度" },
            { ParameterType.PipingTemperatureDifference, "管道-温差" }, { ParameterType.PipingVelocity, "管道-速度" },
            { ParameterType.PipingViscosity, "管道-粘度" }, { ParameterType.PipingVolume, "管道-体积" },
        };
    }
}
