/*
 * Revit external command that, inside one manual transaction, extrudes a 10 by 10 square upward by
 * 5 and stores the solid as a Generic Models DirectShape in the active document. All sizes are in
 * Revit's internal unit, feet.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace QuavoRia
{
    [TransactionAttribute(TransactionMode.Manual)]
    class TestCommand:IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var doc = commandData.Application.ActiveUIDocument.Document;
            // Changes need a started transaction; leaving the using block without Commit rolls
            // them back.
            using(var ts = new Transaction(doc))
            {
                ts.Start("Create Project Extrusion");

                var plane = Plane.CreateByNormalAndOrigin(XYZ.BasisZ, XYZ.Zero);
                var sketchPlane = SketchPlane.Create(doc, plane);


                // Four lines joined end to end form the closed loop the extrusion needs, running
                // counter-clockwise when seen from above.
                var curveLoop = new CurveLoop();
                curveLoop.Append(Line.CreateBound(new XYZ(0, 0, 0), new XYZ(10, 0, 0)));
                curveLoop.Append(Line.CreateBound(new XYZ(10, 0, 0), new XYZ(10, 10, 0)));
                curveLoop.Append(Line.CreateBound(new XYZ(10, 10, 0), new XYZ(0, 10, 0)));
                curveLoop.Append(Line.CreateBound(new XYZ(0, 10, 0), new XYZ(0, 0, 0)));

                var height = 5;
                var solid = GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { curveLoop }, XYZ.BasisZ, height);


                var categoryId = new ElementId(BuiltInCategory.OST_GenericModel);
                // A DirectShape holds raw geometry without a family; here it takes the Generic
                // Models category.
                var ds = DirectShape.CreateElement(doc, categoryId);
                ds.SetShape(new GeometryObject[] { solid });
                ts.Commit();
            }
            return Result.Succeeded;
        }
    }
}
