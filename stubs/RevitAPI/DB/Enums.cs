// Stand-in for Revit's API (Autodesk.Revit.DB enums): just what the add-in calls.
namespace Autodesk.Revit.DB
{
    public enum BuiltInCategory
    {
        OST_Walls = -2000011,
        OST_Windows = -2000014,
        OST_Doors = -2000023,
        OST_Floors = -2000032,
        OST_Lines = -2000051,
        OST_Stairs = -2000120,
        OST_StairsRailing = -2000126,
        OST_GenericModel = -2000151,
        OST_Rooms = -2000160,
        OST_Ramps = -2000180,
        OST_Levels = -2000240,
        OST_TextNotes = -2000300,
        OST_ElectricalEquipment = -2001040,
        OST_ElectricalFixtures = -2001060,
        OST_LightingFixtures = -2001120,
        OST_MechanicalEquipment = -2001140,
        OST_PlumbingFixtures = -2001160,
        OST_StructuralColumns = -2001330,
        OST_SpecialityEquipment = -2001350,
        OST_DetailComponents = -2002000,
        OST_DuctTerminal = -2008013,
        OST_PipeCurves = -2008044,
        OST_PipeAccessory = -2008055,
        OST_FireAlarmDevices = -2008085,
        OST_Sprinklers = -2008099,
    }

    public enum CategoryType
    {
        Model = 1,
        Annotation = 2,
    }

    public enum StorageType
    {
        None = 0,
        Integer = 1,
        Double = 2,
        String = 3,
        ElementId = 4,
    }

    public enum BuiltInParameterGroup
    {
        INVALID = -1,
        PG_CONSTRAINTS = -5000000,
        PG_CONSTRUCTION,
        PG_GEOMETRY,
        PG_IDENTITY_DATA,
        PG_MATERIALS,
        PG_TEXT,
        PG_DATA,
        PG_GRAPHICS,
        PG_PHASING,
        PG_GENERAL,
        PG_MECHANICAL,
        PG_ELECTRICAL,
        PG_PLUMBING,
        PG_FIRE_PROTECTION,
        PG_STRUCTURAL,
    }

    public enum ParameterType
    {
        Invalid = 0, Text, Integer, Number, Length, Area, Volume, Angle, URL, Material, YesNo, FamilyType, MultilineText,
        Currency, Slope, Mass, Rotation, Acceleration, AreaForce, AreaForcePerLength, BarDiameter, CrackWidth,
        DisplacementDeflection, Energy, FixtureUnit, Force, ForceLengthPerAngle, ForcePerLength, LinearForce,
        LinearForceLengthPerAngle, LinearForcePerLength, LinearMoment, LoadClassification, MassDensity, MassPerUnitArea,
        MassPerUnitLength, Moment, MomentOfInertia, NumberOfPoles, Period, Pulsation, SectionArea, SectionDimension,
        SectionModulus, SectionProperty, Stress, StructuralFrequency, StructuralVelocity, SurfaceArea, ThermalExpansion,
        UnitWeight, WarpingConstant, Weight, WeightPerUnitLength, WireSize,
        ReinforcementArea, ReinforcementAreaPerUnitLength, ReinforcementCover, ReinforcementLength, ReinforcementSpacing,
        ReinforcementVolume,
        ElectricalApparentPower, ElectricalCableTraySize, ElectricalConduitSize, ElectricalCurrent, ElectricalDemandFactor,
        ElectricalEfficacy, ElectricalFrequency, ElectricalIlluminance, ElectricalLuminance, ElectricalLuminousFlux,
        ElectricalLuminousIntensity, ElectricalPotential, ElectricalPower, ElectricalPowerDensity, ElectricalResistivity,
        ElectricalTemperature, ElectricalTemperatureDifference, ElectricalWattage,
        HVACAirflow, HVACAirflowDensity, HVACAirflowDividedByCoolingLoad, HVACAirflowDividedByVolume,
        HVACAreaDividedByCoolingLoad, HVACAreaDividedByHeatingLoad, HVACCoefficientOfHeatTransfer, HVACCoolingLoad,
        HVACCoolingLoadDividedByArea, HVACCoolingLoadDividedByVolume, HVACCrossSection, HVACDensity,
        HVACDuctInsulationThickness, HVACDuctLiningThickness, HVACDuctSize, HVACEnergy, HVACFactor, HVACFriction,
        HVACHeatGain, HVACHeatingLoad, HVACHeatingLoadDividedByArea, HVACHeatingLoadDividedByVolume, HVACPermeability,
        HVACPower, HVACPowerDensity, HVACPressure, HVACRoughness, HVACSlope, HVACSpecificHeat,
        HVACSpecificHeatOfVaporization, HVACTemperature, HVACTemperatureDifference, HVACThermalConductivity,
        HVACThermalMass, HVACThermalResistance, HVACVelocity, HVACViscosity,
        PipeDimension, PipeInsulationThickness, PipeMass, PipeMassPerUnitLength, PipeSize, PipingDensity, PipingFlow,
        PipingFriction, PipingPressure, PipingRoughness, PipingSlope, PipingTemperature, PipingTemperatureDifference,
        PipingVelocity, PipingViscosity, PipingVolume,
    }

    // A unit type's name without "UT" and underscores is the name of the parameter type it measures.
    public enum UnitType
    {
        UT_Length, UT_Area, UT_Volume, UT_Angle, UT_Slope, UT_Number, UT_Currency, UT_Mass, UT_Force, UT_Mass_Density,
        UT_Bar_Diameter, UT_Crack_Width, UT_Section_Area, UT_Reinforcement_Area, UT_Reinforcement_Length,
        UT_Electrical_Potential, UT_Electrical_Current, UT_Electrical_Power, UT_Electrical_Frequency,
        UT_Electrical_Illuminance, UT_Electrical_Temperature,
        UT_HVAC_Airflow, UT_HVAC_Velocity, UT_HVAC_Pressure, UT_HVAC_Temperature, UT_HVAC_Friction,
        UT_HVAC_Duct_Insulation_Thickness, UT_HVAC_Duct_Lining_Thickness, UT_HVAC_Cross_Section,
        UT_Piping_Flow, UT_Piping_Velocity, UT_Piping_Pressure, UT_Piping_Temperature, UT_Piping_Volume,
        UT_Pipe_Insulation_Thickness,
    }

    public enum DisplayUnitType
    {
        DUT_GENERAL = 0, DUT_MILLIMETERS, DUT_METERS, DUT_SQUARE_METERS, DUT_SQUARE_CENTIMETERS,
        DUT_CUBIC_METERS, DUT_LITERS, DUT_DECIMAL_DEGREES, DUT_PERCENTAGE, DUT_CURRENCY, DUT_KILOGRAMS_MASS,
        DUT_KILONEWTONS, DUT_KILOGRAMS_PER_CUBIC_METER, DUT_VOLTS, DUT_AMPERES, DUT_WATTS, DUT_HERTZ, DUT_LUX,
        DUT_CELSIUS, DUT_LITERS_PER_SECOND, DUT_METERS_PER_SECOND, DUT_PASCALS, DUT_KILOPASCALS, DUT_PASCALS_PER_METER,
    }

    public enum ExportRange
    {
        VisibleRegionOfCurrentView,
    }
}
