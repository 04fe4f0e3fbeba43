// Stand-in for Revit's API: the stand-in's own model file (plain JSON), read by OpenDocumentFile and written by Save.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB.ExtensibleStorage;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// { "activeView": id, "elements": [ { "id", "class", "name", "category", "type", "level", "owner", "view",
    /// "parameters": [ { "name", "type", "storage", "guid", "readOnly", "value" } ], "point", "rotation",
    /// "curve": [p0, p1(, pointOnArc)], "profiles": [[p…]…], "direction", "height", "material", "boundaries": [[{ "element",
    /// "curve" }…]…], class-specific keys … } ], "bindings": [ { "name", "type", "guid", "typeBinding",
    /// "categories" } ], "schemas": [ { "guid", "name", "fields": [names] } ], "family": { "parameters": [ { "name",
    /// "instance" } ], "types": [ { "name", "values": { name: text } } ] } }. Lengths in feet, points [x, y, z].
    /// </summary>
    internal static class ModelFile
    {
        internal static Document Read(Autodesk.Revit.ApplicationServices.Application app, string path)
        {
            var doc = new Document(app, path);
            JObject root = JObject.Parse(File.ReadAllText(path));
            var defs = new Dictionary<string, Definition>();
            foreach (JObject s in root["schemas"] ?? new JArray())
            {
                if (Schema.Lookup(new Guid((string)s["guid"])) != null) continue;
                var sb = new SchemaBuilder(new Guid((string)s["guid"]));
                sb.SetSchemaName((string)s["name"]);
                // Every field is registered as a string field, and the entities read below keep
                // each value as text. Revit's extensible storage keeps each field with its own
                // declared type.
                foreach (string f in s["fields"]) sb.AddSimpleField(f, typeof(string));
                sb.Finish();
            }
            var classes = typeof(Element).Assembly.GetTypes().Where(t => typeof(Element).IsAssignableFrom(t)).ToDictionary(t => t.Name);
            foreach (JObject o in root["elements"])
            {
                var e = (Element)Activator.CreateInstance(classes[(string)o["class"] ?? "Element"], true);
                e.m_source = o;
                e.Id = new ElementId((int)o["id"]);
                e.UniqueId = (string)o["uniqueId"];
                e.Name = (string)o["name"] ?? "";
                e.Category = o["category"] != null ? doc.Settings.Categories.Find(new ElementId(CategoryId(o["category"]))) : null;
                e.m_typeId = Id(o["type"]);
                e.LevelId = Id(o["level"]);
                e.m_ownerId = Id(o["owner"]);
                e.OwnerViewId = Id(o["view"]);
                e.m_materialId = Id(o["material"]);
                e.m_inSketch = (bool?)o["sketch"] ?? false;
                foreach (JObject p in o["parameters"] ?? new JArray())
                {
                    Definition d = Def(defs, p);
                    StorageType st = p["storage"] != null ? (StorageType)Enum.Parse(typeof(StorageType), (string)p["storage"]) : Parameter.StorageOf(d.ParameterType);
                    e.AddParameter(d, st, Value(p["value"], st), (bool?)p["readOnly"] ?? false);
                }
                foreach (var en in (JObject)o["entities"] ?? new JObject())
                {
                    var entity = new Entity(Schema.Lookup(new Guid(en.Key)));
                    foreach (var f in (JObject)en.Value) entity.m_values[f.Key] = (string)f.Value;
                    e.m_entities[entity.Schema.GUID] = entity;
                }
                if (o["point"] != null) e.Location = new LocationPoint { Point = P(o["point"]), Rotation = (double?)o["rotation"] ?? 0 };
                if (o["curve"] != null) e.Location = new LocationCurve { Curve = C(o["curve"]) };
                foreach (JArray prof in o["profiles"] ?? new JArray()) e.m_profiles.Add(prof.Select(P).ToList());
                double height = (double?)o["height"] ?? 0;
                if (e.m_profiles.Count > 0 && height > 0)
                {
                    var loops = e.m_profiles.Select(l => CurveLoop.Create(l.Select((q, i) => (Curve)Line.CreateBound(q, l[(i + 1) % l.Count])).ToList())).ToList();
                    XYZ dir = o["direction"] != null ? P(o["direction"]) : XYZ.BasisZ;
                    e.Shape.Add(GeometryCreationUtilities.CreateExtrusionGeometry(loops, dir, height, new SolidOptions(e.m_materialId, ElementId.InvalidElementId)));
                }
                else if (e is CurveElement)
                {
                    e.Shape.Add(((LocationCurve)e.Location).Curve);
                }
                ReadKind(e, o);
                doc.AddElement(e);
            }
            foreach (JObject b in root["bindings"] ?? new JArray())
            {
                var cats = new CategorySet();
                foreach (JToken c in b["categories"]) cats.Insert(doc.Settings.Categories.Find(new ElementId(CategoryId(c))));
                Binding binding = (bool?)b["typeBinding"] == true ? (Binding)new TypeBinding(cats) : new InstanceBinding(cats);
                doc.ParameterBindings.Insert(Def(defs, b), binding, BuiltInParameterGroup.INVALID);
            }
            if (root["family"] is JObject family)
            {
                doc.FamilyManager = new FamilyManager();
                foreach (JObject p in family["parameters"])
                    doc.FamilyManager.Parameters.m_parameters.Add(new FamilyParameter { Definition = new Definition { Name = (string)p["name"] }, IsInstance = (bool?)p["instance"] ?? false, StorageType = StorageType.String });
                foreach (JObject t in family["types"])
                {
                    var type = new FamilyType { Name = (string)t["name"] };
                    foreach (var v in (JObject)t["values"]) type.m_values[v.Key] = (string)v.Value;
                    doc.FamilyManager.Types.m_types.Add(type);
                }
            }
            doc.ActiveView = doc.GetElement(Id(root["activeView"])) as View;
            return doc;
        }

        private static void ReadKind(Element e, JObject o)
        {
            switch (e)
            {
                case Level l:
                    l.Elevation = (double)o["elevation"];
                    break;
                case Material m:
                    m.Color = Rgb(o["color"]);
                    m.Transparency = (int?)o["transparency"] ?? 0;
                    m.AppearanceAssetId = Id(o["appearanceAsset"]);
                    break;
                case AppearanceAssetElement a:
                    foreach (var kv in (JObject)o["asset"] ?? new JObject())
                    {
                        a.m_asset.m_props.Add(new Visual.AssetPropertyString { Name = kv.Key, Value = (string)kv.Value, Type = Visual.AssetPropertyType.String });
                    }
                    break;
                case LinePatternElement lp:
                    // Each segment is [kind, length]; only the length is read.
                    lp.m_pattern = new LinePattern { m_segments = o["segments"].Select(s => new LinePatternSegment((double)s[1])).ToList() };
                    break;
                case GlobalParameter g:
                    var pt = (ParameterType)Enum.Parse(typeof(ParameterType), (string)o["parameterType"]);
                    g.m_definition = new Definition { Name = e.Name, ParameterType = pt };
                    g.m_value = ParameterValue.Of(pt, ((JValue)o["value"]).Value);
                    break;
                case Architecture.Room r:
                    r.m_boundaries = Segments(o["boundaries"]);
                    break;
                case FilledRegion f:
                    f.m_boundaries = Segments(o["boundaries"]).Select(l => CurveLoop.Create(l.Select(s => s.m_curve).ToList())).ToList();
                    f.Shape.AddRange(f.m_boundaries.SelectMany(l => l));
                    break;
                case GraphicsStyle gs:
                    gs.m_category = new Category(e.Id.IntegerValue, e.Name, CategoryType.Annotation)
                    {
                        m_lineColor = Rgb(o["lineColor"]),
                        m_linePatternId = Id(o["linePattern"]),
                    };
                    break;
                case CurveElement ce:
                    ce.m_lineStyleId = Id(o["lineStyle"]);
                    break;
                case TextNote n:
                    n.m_text = (string)o["text"] ?? "";
                    n.m_width = (double?)o["width"] ?? 0;
                    n.m_height = (double?)o["textHeight"] ?? 0;
                    if (o["horizontalAlignment"] != null) n.m_alignment = (HorizontalTextAlignment)Enum.Parse(typeof(HorizontalTextAlignment), (string)o["horizontalAlignment"]);
                    break;
                case View v3:
                    v3.Scale = (int?)o["scale"] ?? 100;
                    if (o["viewDirection"] != null) v3.ViewDirection = P(o["viewDirection"]);
                    if (o["rightDirection"] != null) v3.RightDirection = P(o["rightDirection"]);
                    if (o["upDirection"] != null) v3.UpDirection = P(o["upDirection"]);
                    if (o["origin"] != null) v3.Origin = P(o["origin"]);
                    v3.IsTemplate = (bool?)o["template"] ?? false;
                    v3.CropBoxActive = (bool?)o["cropActive"] ?? false;
                    foreach (JToken c in o["hiddenCategories"] ?? new JArray()) v3.m_hiddenCategories.Add(new ElementId(CategoryId(c)));
                    foreach (JToken c in o["hiddenElements"] ?? new JArray()) v3.m_hiddenElements.Add(Id(c));
                    foreach (JToken c in o["tempHidden"] ?? new JArray()) v3.m_tempHidden.Add(Id(c));
                    if (v3 is View3D d3) d3.IsSectionBoxActive = (bool?)o["sectionBoxActive"] ?? false;
                    break;
            }
        }

        /// <summary>Writes the document back: each loaded element's entry with its current parameters and storage.</summary>
        internal static void Write(Document doc, string path)
        {
            var elements = new JArray();
            // Parameter elements are not written: the bindings make them again.
            foreach (Element e in doc.Elements.Where(x => !(x is ParameterElement)))
            {
                var o = e.m_source != null ? (JObject)e.m_source.DeepClone() : new JObject
                {
                    ["id"] = e.Id.IntegerValue, ["class"] = e.GetType().Name, ["name"] = e.Name,
                };
                o["uniqueId"] = e.UniqueId;
                if (e.Category != null) o["category"] = e.Category.Id.IntegerValue;
                if (e.m_params.Count > 0) o["parameters"] = new JArray(e.m_params.Select(p => Def(p.Definition, new JObject
                {
                    ["storage"] = p.StorageType.ToString(), ["readOnly"] = p.IsReadOnly,
                    ["value"] = p.m_value is ElementId id ? new JValue(id.IntegerValue) : new JValue(p.m_value),
                })));
                if (e.m_entities.Count > 0) o["entities"] = new JObject(e.m_entities.Values.Select(en =>
                    new JProperty(en.Schema.GUID.ToString(), new JObject(en.m_values.Select(kv => new JProperty(kv.Key, kv.Value))))));
                if (e is GlobalParameter g)
                {
                    o["parameterType"] = g.GetDefinition().ParameterType.ToString();
                    o["value"] = new JValue(g.GetValue().m_value);
                }
                elements.Add(o);
            }
            var bindings = new JArray();
            foreach (var kv in doc.ParameterBindings.m_items)
            {
                bindings.Add(Def(kv.Key, new JObject
                {
                    ["typeBinding"] = kv.Value is TypeBinding,
                    ["categories"] = new JArray(((ElementBinding)kv.Value).Categories.Select(c => c.Id.IntegerValue)),
                }));
            }
            var schemas = new JArray(doc.Elements.SelectMany(e => e.m_entities.Values).Select(en => en.Schema).Distinct().Select(s => new JObject
            {
                ["guid"] = s.GUID.ToString(), ["name"] = s.SchemaName, ["fields"] = new JArray(s.m_fields),
            }));
            var root = new JObject
            {
                ["activeView"] = doc.ActiveView?.Id.IntegerValue ?? -1,
                ["elements"] = elements, ["bindings"] = bindings, ["schemas"] = schemas,
            };
            File.WriteAllText(path, root.ToString(Formatting.Indented));
        }

        private static JObject Def(Definition d, JObject o)
        {
            o.AddFirst(new JProperty("type", d.ParameterType.ToString()));
            if (d is ExternalDefinition x) o.AddFirst(new JProperty("guid", x.GUID.ToString()));
            o.AddFirst(new JProperty("name", d.Name));
            return o;
        }

        private static Definition Def(Dictionary<string, Definition> defs, JToken p)
        {
            string guid = (string)p["guid"];
            string key = guid ?? (string)p["name"] + "|" + (string)p["type"];
            Definition d;
            if (!defs.TryGetValue(key, out d))
            {
                d = guid != null ? new ExternalDefinition { GUID = new Guid(guid) } : new Definition();
                d.Name = (string)p["name"];
                d.ParameterType = p["type"] != null ? (ParameterType)Enum.Parse(typeof(ParameterType), (string)p["type"]) : ParameterType.Text;
                defs[key] = d;
            }
            return d;
        }

        private static object Value(JToken v, StorageType st)
        {
            if (v == null || v.Type == JTokenType.Null) return null;
            switch (st)
            {
                case StorageType.Integer: return (int)v;
                case StorageType.Double: return (double)v;
                case StorageType.ElementId: return new ElementId((int)v);
                default: return (string)v;
            }
        }

        private static int CategoryId(JToken t)
        {
            int i;
            return int.TryParse((string)t, out i) ? i : (int)(BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), (string)t);
        }

        private static ElementId Id(JToken t) => t == null || t.Type == JTokenType.Null ? ElementId.InvalidElementId : new ElementId((int)t);

        private static Color Rgb(JToken t) => new Color((byte)t[0], (byte)t[1], (byte)t[2]);

        private static XYZ P(JToken t) => new XYZ((double)t[0], (double)t[1], (double)t[2]);

        private static Curve C(JToken t) => t.Count() == 3 ? (Curve)Arc.Create(P(t[0]), P(t[1]), P(t[2])) : Line.CreateBound(P(t[0]), P(t[1]));

        private static List<List<BoundarySegment>> Segments(JToken t) =>
            t.Select(loop => loop.Select(s => new BoundarySegment { ElementId = Id(s["element"]), m_curve = C(s["curve"]) }).ToList()).ToList();
    }
}
