/*
 * Runs TestCommand on the sample model and checks that it adds exactly one DirectShape, in the
 * generic model category, whose only geometry object is a solid of 500 cubic feet, compared to six
 * decimal places.
 */
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace QuavoRia.Tests
{
    public class ExtrusionTests
    {
        [Fact]
        public void TestCommandAddsAGenericModelSolidOf500CubicFeet()
        {
            var uiapp = TestModel.Open();
            Document doc = uiapp.ActiveUIDocument.Document;

            Assert.Equal(Result.Succeeded, TestModel.Run(new TestCommand(), uiapp));

            var shape = Assert.Single(new FilteredElementCollector(doc).OfClass(typeof(DirectShape)).ToList());
            Assert.Equal(BuiltInCategory.OST_GenericModel, (BuiltInCategory)shape.Category.Id.IntegerValue);
            Assert.Equal(500, Assert.IsType<Solid>(Assert.Single(shape.get_Geometry(new Options()))).Volume, 6);
        }
    }
}
