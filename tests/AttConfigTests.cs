/*
 * Round-trips a mixed configuration through AttConfigManager on a freshly opened test model. It
 * starts with no saved categories, saves three and reads them back. It checks which categories
 * return, each attribute's fields in saved order, and how stored default values come back typed,
 * including null defaults.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using QuavoRia.Models;
using Xunit;

namespace QuavoRia.Tests
{
    public class AttConfigTests
    {
        [Fact]
        public void SavedConfigLoadsBackWithTypedDefaults()
        {
            var manager = new AttConfigManager(TestModel.Open().ActiveUIDocument.Document);
            Assert.Empty(manager.LoadConfig());

            var walls = new ElementConfigModel { categoryName = "墙" };
            walls.AddAttribute(Param(ParameterType.YesNo, BuiltInParameterGroup.PG_DATA, true, false, true));
            walls.AddAttribute(Param(ParameterType.Integer, BuiltInParameterGroup.PG_IDENTITY_DATA, false, true, 12));
            walls.AddAttribute(Param(ParameterType.Length, BuiltInParameterGroup.PG_GEOMETRY, true, true, 2.5));
            walls.AddAttribute(Param(ParameterType.Text, BuiltInParameterGroup.PG_TEXT, false, false, "甲级"));
            var doors = new ElementConfigModel { categoryName = "门" };
            doors.AddAttribute(Param(ParameterType.YesNo, BuiltInParameterGroup.PG_DATA, true, true, null));
            doors.AddAttribute(Param(ParameterType.Number, BuiltInParameterGroup.PG_DATA, true, true, null));
            doors.AddAttribute(Param(ParameterType.Area, BuiltInParameterGroup.PG_DATA, true, true, null));
            // The 窗 entry has a null attList, and the assertion below expects it not to come back.
            manager.SaveConfig(new List<ElementConfigModel> { walls, doors, new ElementConfigModel { categoryName = "窗", attList = null } });

            var loaded = manager.LoadConfig();
            Assert.Equal(new[] { "墙", "门" }, loaded.Select(m => m.categoryName));
            var saved = walls.attList.Concat(doors.attList).ToList();
            var read = loaded.SelectMany(m => m.attList).ToList();
            Assert.Equal(saved.Select(p => new { p.uuid, p.attName, p.type, p.groupType, p.bInstance, p.bNecessary }),
                read.Select(p => new { p.uuid, p.attName, p.type, p.groupType, p.bInstance, p.bNecessary }));
            // Null defaults load as typed zero values: the YesNo door attribute as false, Number
            // as the integer 0 and Area as the double 0.0, so 0 and 0.0 here are not
            // interchangeable.
            Assert.Equal(new object[] { true, 12, 2.5, "甲级", false, 0, 0.0 }, read.Select(p => p.defaultValue));
        }

        /// <summary>
        /// Names each attribute after its type, e.g. ParameterType.Length gives "Length属性", so
        /// names stay distinct within a category whose types all differ.
        /// </summary>
        static ParamterModel Param(ParameterType type, BuiltInParameterGroup group, bool instance, bool necessary, object value)
        {
            return new ParamterModel { attName = type + "属性", type = type, groupType = group, bInstance = instance, bNecessary = necessary, defaultValue = value };
        }
    }
}
