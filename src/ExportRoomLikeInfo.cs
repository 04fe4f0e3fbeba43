/*
 * Turns room boundary loops and specially annotated filled regions into thin solids, and tags each
 * solid with a JSON description of its source element. The public CreateSolid stores the document
 * in s_doc first, so the private CreateSolid overload can use it for every extrusion. Rooms are
 * handled first and filled regions after them. One counter runs across both lists, so progress
 * climbs evenly from nProgressStart to nProgressEnd. Each solid gets its own transaction. Its
 * custom data is written in a second transaction, and the ids of all created solids are returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.Exceptions;
using System.Windows.Forms;

using Newtonsoft.Json;
using CALDEZAModel;
using Line = Autodesk.Revit.DB.Line;
using Newtonsoft.Json.Linq;



namespace QuavoRia
{
    // 导出房间、分区、区域信息
    internal class ExportRoomLikeInfo
    {
        /// <summary>
        /// Bounds of the progress range this export reports. Each item maps to a value between
        /// them.
        /// </summary>
        static int nProgressStart = 0;
        static int nProgressEnd = 10;

        /// <summary>
        /// Set by the public CreateSolid before any extrusion runs. The private overload reads it,
        /// so that overload cannot be called on its own.
        /// </summary>
        static Document s_doc;

        public static List<ElementId> CreateSolid(Document doc, Action<int, string> actionUpdate)
        {
            if (actionUpdate != null)
            {
                actionUpdate(nProgressStart, "开始导出房间...");
            }
            s_doc = doc;

            List<ElementId> lstIds = new List<ElementId>();

            Autodesk.Revit.DB.ExtensibleStorage.Schema schema = Utils.GetCustomSchema();

            // The rooms category filter can also return non-Room elements. The is-Room check below
            // skips them, though they still count toward progress.
            var eles = new FilteredElementCollector(doc).WherePasses(new ElementCategoryFilter(BuiltInCategory.OST_Rooms)).ToList();

            var filledRegions = new FilteredElementCollector(doc).OfClass(typeof(FilledRegion)).ToList();

            // When both lists are empty, neither loop runs, so the divisions by nAll below never
            // execute with zero.
            int nAll = eles.Count + filledRegions.Count;
            int nCount = 0;

            SpatialElementBoundaryOptions boundaryOptions = new SpatialElementBoundaryOptions();
            foreach (Element ele in eles)
            {
                nCount++;
                // Integer division. For example, with range 0–10, nAll = 20 and nCount = 5, the
                // value is 10*5/20 + 0 = 2.
                int nPercent = (nProgressEnd - nProgressStart) * nCount / nAll + nProgressStart;
                string strMsg = string.Format("导出房间:（{0}/{1}）", nCount, nAll);
                if (actionUpdate != null)
                {
                    actionUpdate(nPercent, strMsg);
                }
                // Lets the WinForms message loop run so a progress display can repaint during the
                // long loop.
                System.Windows.Forms.Application.DoEvents();

                // 房间
                if (ele is Room)
                {
                    Room room = ele as Room;
                    // Gives one list of segments per closed loop of the room. Each loop becomes
                    // its own solid.
                    IList<IList<BoundarySegment>> boundaries = room.GetBoundarySegments(boundaryOptions);

                    // One obj serves every loop of the room; releatedObj is refilled per loop, so
                    // each loop's JSON lists the elements bounding that loop.
                    ObjectModel obj = new ObjectModel()
                    {
                        userData = Utils.GetUserData(true, true, true, ele),
                        name = Utils.GetDescription4Element(ele, true),
                        releatedObj = new List<string>()
                    };

                    foreach (IList<BoundarySegment> seg in boundaries)
                    {
                        obj.releatedObj.Clear();
                        List<ElementId> lstRelId = new List<ElementId>();
                        // Collects the element behind each segment. Ids that resolve to no element
                        // are skipped in the loop below.
                        seg.ToList().ForEach(e => { lstRelId.Add(e.ElementId); });


                        foreach (var itemId in lstRelId)
                        {
                            Element curEle = doc.GetElement(itemId);
                            if (curEle != null)
                            {
                                obj.releatedObj.Add(curEle.UniqueId);
                            }
                        }

                        List<XYZ> pts = new List<XYZ>();
                        // Only the start point of each segment is kept. The private CreateSolid
                        // closes the polygon by joining the last point back to the first.
                        seg.ToList().ForEach(e => { pts.Add(e.GetCurve().GetEndPoint(0)); });

                        Element eleSolid = CreateSolid(pts, room.Level);
                        if (eleSolid != null)
                        {
                            lstIds.Add(eleSolid.Id);

                            Polygon polygon = new Polygon();
                            polygon.Points = new List<CALDEZAModel.Point>();
                            pts.ForEach(e => { polygon.Points.Add(Utils.XYZ2Point(e, true)); });

                            // location is overwritten on each loop. The JSON serialized just after
                            // therefore holds only this loop's polygon.
                            obj.location = new CALDEZAModel.Location()
                            {
                                Polygon = new LocationPolygon()
                                {
                                    Polygon = polygon
                                }
                            };

                            // 转为JSON字符串
                            string dataObjectModel = JsonConvert.SerializeObject(obj, Utils.s_JsonSetting);

                            // The schema must define a "dataObjectModel" string field for this Set
                            // to succeed.
                            Entity entity = new Entity(schema);
                            entity.Set("dataObjectModel", dataObjectModel);
                            // This runs as a separate transaction after the solid's own
                            // transaction has committed.
                            using (Transaction transaction = new Transaction(doc, "Add Custom Data"))
                            {
                                transaction.Start();

                                eleSolid.SetEntity(entity);

                                transaction.Commit();
                            }
                        }
                    }
                }
            }


            // 分区类别数据读取
            foreach (Element ele in filledRegions)
            {
                // The counter continues from the room loop. Regions that are skipped below still
                // advance progress.
                nCount++;
                int nPercent = (nProgressEnd - nProgressStart) * nCount / nAll + nProgressStart;
                string strMsg = string.Format("导出房间:（{0}/{1}）", nCount, nAll);
                if (actionUpdate != null)
                {
                    actionUpdate(nPercent, strMsg);
                }
                System.Windows.Forms.Application.DoEvents();

                if (ele is FilledRegion)
                {
                    FilledRegion fr = ele as FilledRegion;

                    ElementId eleOwnerViewId = fr.OwnerViewId;
                    Autodesk.Revit.DB.View view = doc.GetElement(eleOwnerViewId) as Autodesk.Revit.DB.View;
                    if (view != null)
                    {
                        // Only regions drawn in a view with an associated level are exported, and
                        // the solid is placed on that level.
                        Level level = view.GenLevel;
                        if (level != null)
                        {
                            List<CurveLoop> ls = fr.GetBoundaries().ToList();
                            ObjectModel obj = new ObjectModel()
                            {
                                userData = Utils.GetUserData(true, true, true, ele),
                                name = Utils.GetDescription4Element(ele, true)
                            };
                            if (obj.userData.ContainsKey("注释"))
                            {
                                // A region is exported only if its "注释" value contains "区域" or
                                // "分区". It is then tagged with 类别 = 区域 before serialization, so
                                // every solid built from it carries that tag.
                                if (obj.userData["注释"].Contains("区域") || obj.userData["注释"].Contains("分区"))
                                {
                                    obj.userData["类别"] = "区域";
                                    foreach (var curveLoop in ls)
                                    {
                                        List<XYZ> pts = new List<XYZ>();
                                        // As with rooms, one solid is made per boundary loop from
                                        // the start point of each curve.
                                        curveLoop.ToList().ForEach(e => { pts.Add(e.GetEndPoint(0)); });
                                        var solid = CreateSolid(pts, level);

                                        if (solid != null)
                                        {
                                            lstIds.Add(solid.Id);

                                            Polygon polygon = new Polygon();
                                            polygon.Points = new List<CALDEZAModel.Point>();
                                            pts.ForEach(e => { polygon.Points.Add(Utils.XYZ2Point(e, true)); });

                                            obj.location = new CALDEZAModel.Location()
                                            {
                                                Polygon = new LocationPolygon()
                                                {
                                                    Polygon = polygon
                                                }
                                            };

                                            // 转为JSON字符串
                                            string dataObjectModel = JsonConvert.SerializeObject(obj, Utils.s_JsonSetting);

                                            Entity entity = new Entity(schema);
                                            entity.Set("dataObjectModel", dataObjectModel);

                                            using (Transaction transaction = new Transaction(doc, "Add Custom Data"))
                                            {
                                                transaction.Start();

                                                solid.SetEntity(entity);

                                                transaction.Commit();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (actionUpdate != null)
            {
                // Reports the end of the range even if nothing was exported.
                actionUpdate(nProgressEnd, "完成导出房间");
            }

            return lstIds;
        }

        static string s_RftfilePath = @"C:\ProgramData\Autodesk\RVT 2020\Family Templates\Chinese\公制常规模型.rft";

        /// <summary>
        /// Builds a straight-edged prism from a point loop and returns the new DirectShape, or
        /// null. The level parameter is not read here. The solid's base lies at the points' own Z
        /// values.
        /// </summary>
        static Element CreateSolid(List<XYZ> pts, Autodesk.Revit.DB.Level level)
        {
            // Three points are the fewest that can form a closed polygon. Below that, no
            // transaction is opened.
            if (pts.Count < 3)
            {
                return null;
            }

            DirectShape ds = null;

            using (Transaction t = new Transaction(s_doc, "Add solid"))
            {
                t.Start();

                try
                {
                    // 闭合
                    List<XYZ> lstClose = new List<XYZ>(pts);
                    // For example, 4 points become 5, which gives 4 edges. The last edge runs from
                    // the final point back to the first.
                    lstClose.Add(lstClose.First());

                    List<Curve> lst = new List<Curve>();
                    for (int i = 0; i < lstClose.Count - 1; i++)
                    {
                        lst.Add(Line.CreateBound(lstClose[i], lstClose[i + 1]));
                    }

                    CurveLoop cl = CurveLoop.Create(lst);

                    // 10 mm expressed in feet, the document's internal length unit (304.8 mm per
                    // foot).
                    double dExtrusionHeight = 10.0 / 304.8;

                    Solid sol = GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop>() { cl }, XYZ.BasisZ, dExtrusionHeight);

                    // The solid is placed in the Generic Models category.
                    ds = DirectShape.CreateElement(s_doc, new ElementId(BuiltInCategory.OST_GenericModel));
                    ds.SetShape(new GeometryObject[] { sol });
                }
                catch (System.Exception)
                {
                    // A loop that cannot be built gives no solid, and nothing made of it is kept.
                    t.RollBack();
                    return null;
                }

                t.Commit();
            }

            return ds;
        }
    }
}
