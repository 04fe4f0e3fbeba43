/*
 * Unit checks of Utils helpers and GlobalParamModel. They cover converting doubles from display
 * units, user data drawn from a family's types, chaining curves, a ramp's outline, and flattening
 * nested parameter groups. Most tests open the sample model through TestModel, while the curve and
 * tree tests build their inputs in memory.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using GlobalParamModel = CALDEZAModel.GlobalParamModel;
using Newtonsoft.Json.Linq;
using Xunit;

namespace QuavoRia.Tests
{
    public class UtilsTests
    {
        /// <summary>
        /// Each row gives a value as shown in the chosen display unit and the internal value it
        /// must convert to. For example, 304.8 mm and 0.3048 m both become 1 foot, while 1 kg/m³
        /// becomes 0.028316846592 per cubic foot.
        /// </summary>
        [Theory]
        [InlineData(ParameterType.Length, UnitType.UT_Length, DisplayUnitType.DUT_MILLIMETERS, 304.8, 1)]
        [InlineData(ParameterType.Length, UnitType.UT_Length, DisplayUnitType.DUT_METERS, 0.3048, 1)]
        [InlineData(ParameterType.Area, UnitType.UT_Area, DisplayUnitType.DUT_SQUARE_METERS, 0.09290304, 1)]
        [InlineData(ParameterType.SectionArea, UnitType.UT_Section_Area, DisplayUnitType.DUT_SQUARE_CENTIMETERS, 929.0304, 1)]
        [InlineData(ParameterType.Volume, UnitType.UT_Volume, DisplayUnitType.DUT_CUBIC_METERS, 0.028316846592, 1)]
        [InlineData(ParameterType.HVACAirflow, UnitType.UT_HVAC_Airflow, DisplayUnitType.DUT_LITERS_PER_SECOND, 28.316846592, 1)]
        [InlineData(ParameterType.MassDensity, UnitType.UT_Mass_Density, DisplayUnitType.DUT_KILOGRAMS_PER_CUBIC_METER, 1, 0.028316846592)]
        [InlineData(ParameterType.HVACFriction, UnitType.UT_HVAC_Friction, DisplayUnitType.DUT_PASCALS_PER_METER, 1, 0.3048)]
        [InlineData(ParameterType.ElectricalPotential, UnitType.UT_Electrical_Potential, DisplayUnitType.DUT_VOLTS, 1, 10.764)]
        [InlineData(ParameterType.Mass, UnitType.UT_Mass, DisplayUnitType.DUT_KILOGRAMS_MASS, 5, 5)]
        public void ConvertDoubleValueFollowsTheDisplayUnit(ParameterType type, UnitType unitType, DisplayUnitType unit, double shown, double internalValue)
        {
            Document doc = TestModel.Open().ActiveUIDocument.Document;
            doc.GetUnits().GetFormatOptions(unitType).DisplayUnits = unit;
            Utils.InitMap();
            Assert.Equal(internalValue, Utils.ConvertDoubleValue(doc, shown, type), 6);
        }

        [Fact]
        public void FamilyUserDataHoldsTheValuesOfEveryType()
        {
            Document doc = TestModel.Open(m => m["family"] = JObject.Parse("{'parameters': [{'name': '宽度'}, {'name': '材质', 'instance': true}], 'types': [{'name': 'A', 'values': {'宽度': '600', '材质': '木'}}, {'name': 'B', 'values': {'宽度': '900', '材质': '钢'}}]}")).ActiveUIDocument.Document;
            // Each key joins the type name and the parameter name. The type-level parameter gets a
            // Type prefix and the instance one an empty prefix, as in A-Type 宽度 and A- 材质.
            var data = Utils.GetUserData(false, true, true, doc.GetElement(new ElementId(100)));
            Assert.Equal(new Dictionary<string, string> { { "A-Type 宽度", "600" }, { "A- 材质", "木" }, { "B-Type 宽度", "900" }, { "B- 材质", "钢" } }, data);
        }

        [Fact]
        public void SortCurvesChainsUnorderedCurvesButNotReversedOnes()
        {
            var p = new[] { new XYZ(0, 0, 0), new XYZ(1, 0, 0), new XYZ(1, 1, 0), new XYZ(0, 1, 0), new XYZ(0, 2, 0) };
            var c = Enumerable.Range(0, 4).Select(i => (Curve)Line.CreateBound(p[i], p[i + 1])).ToArray();
            // Shuffled segments come back chained end to start. When the next segment is reversed,
            // running p2 to p1, the chain stops after c[0] and the rest are dropped.
            Assert.Equal(c, Utils.SortCurves(new List<Curve> { c[2], c[0], c[3], c[1] }));
            Assert.Equal(new[] { c[0] }, Utils.SortCurves(new List<Curve> { c[0], Line.CreateBound(p[2], p[1]), c[2] }));
        }

        [Fact]
        public void RampOutlineRisesAlongItsRunsAndTheRampStays()
        {
            Document doc = TestModel.Open().ActiveUIDocument.Document;
            var ramp = doc.GetElement(new ElementId(190));
            // The five points are compared as rounded X,Y,Z triples, so the expected string fixes
            // both their order and their heights.
            var points = Utils.GetRampLocation(ramp, doc).Polygon.Polygon.Points;
            Assert.Equal("-12500,0,6000 -12500,1500,0 -11000,1500,0 -11000,3000,6000 -12500,3000,6000",
                string.Join(" ", points.Select(pt => $"{pt.X:F0},{pt.Y:F0},{pt.Z:F0}")));
            // The ramp must still resolve to the same element afterwards, and elements 191 to 194
            // must be model lines.
            Assert.Same(ramp, doc.GetElement(ramp.Id));
            Assert.All(new[] { 191, 192, 193, 194 }, id => Assert.IsType<ModelLine>(doc.GetElement(new ElementId(id))));
        }

        [Fact]
        public void GetChildListCollectsLeavesOfNestedGroups()
        {
            var inner = Node("内层", new List<GlobalParamModel> { Node("c", 3), Node("空组", new List<GlobalParamModel>()) });
            var root = Node("根", new List<GlobalParamModel> { Node("a", true), Node("组", new List<GlobalParamModel> { Node("b", "x"), inner }), Node("d", 1.5) });
            var list = new List<GlobalParamModel>();
            root.getChildList(ref list);
            // Leaves come out in depth-first order, and groups, including the empty one, add no
            // entry.
            Assert.Equal("a b c d", string.Join(" ", list.Select(n => n.name)));
        }

        /// <summary>
        /// Builds a node; a list value makes it a group whose children getChildList walks.
        /// </summary>
        static GlobalParamModel Node(string name, object val)
        {
            return new GlobalParamModel { name = name, Val = val };
        }
    }
}
