/*
 * Gathers the helpers a Revit exporter uses to turn a project or family document into a zipped
 * package of JSON geometry, textures and a thumbnail. ExportModle drives the whole run: it writes
 * a thumbnail, tags each ramp with a rebuilt location, runs the 3D and 2D custom exporters,
 * compresses their JSON output and packs everything into one archive. Smaller helpers read global
 * parameters into dialog controls, collect instance and type parameters as name/value pairs, walk
 * material assets, check for solids, and convert Revit feet into millimetre points with a swapped
 * axis order. The static lookup maps stay null until InitMap fills them. AddRampLocation has to
 * run before the 3D export so that the stored ramp data is there when elements are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Visual;
using View = Autodesk.Revit.DB.View;

namespace QuavoRia
{
    /// <summary>
    /// Stateless helpers, apart from the lazily built lookup maps and the log timestamp, which are
    /// shared by every caller in the process.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Parameter type to its enum identifier; Invalid and FamilyType are left out when InitMap
        /// fills it.
        /// </summary>
        public static Dictionary<ParameterType, string> typeMap = null;
        /// <summary>
        /// Same keys as typeMap, but the value is the label LabelUtils gives for display.
        /// </summary>
        public static Dictionary<ParameterType, string> typeShowMap = null;
        /// <summary>
        /// Every parameter group to its enum identifier, filled by InitMap.
        /// </summary>
        public static Dictionary<BuiltInParameterGroup, string> typeGroupMap = null;
        /// <summary>
        /// Every parameter group to its display label from LabelUtils.
        /// </summary>
        public static Dictionary<BuiltInParameterGroup, string> typeGroupShowMap = null;
        /// <summary>
        /// Not filled by any method shown here.
        /// </summary>
        public static Dictionary<BuiltInCategory, string> categoryMap = null;
        /// <summary>
        /// Reverse map from a shortened UnitType enum name to the enum value; see InitMap for how
        /// the key is built.
        /// </summary>
        public static Dictionary<string, UnitType> unitTypeMap = null;
        /// <summary>
        /// Builds each pair of maps only while it is still null, so repeated calls do nothing once
        /// the maps exist. Calling code must call this before it reads any of the maps.
        /// </summary>
        public static void InitMap()
        {
            // Both maps of a pair are rebuilt together, so they always hold the same key set.
            if (typeMap == null || typeShowMap == null)
            {
                typeMap = new Dictionary<ParameterType, string>();
                typeShowMap = new Dictionary<ParameterType, string>();
                foreach (ParameterType ptype in Enum.GetValues(typeof(ParameterType)))
                {
                    switch (ptype)
                    {
                        // Invalid and FamilyType are skipped, so neither map has an entry for them
                        // and a lookup with these keys fails.
                        case ParameterType.Invalid:
                            break;
                        case ParameterType.FamilyType:
                            break;
                        default:
                            {
                                string strIDType = Enum.GetName(typeof(ParameterType), ptype);
                                // GetLabelFor returns the label shown in the Revit UI, so
                                // typeShowMap follows the language of the running Revit session.
                                string strName = LabelUtils.GetLabelFor(ptype);
                                typeMap.Add(ptype, strIDType);
                                typeShowMap.Add(ptype, strName);
                            }
                            break;
                    }

                }
            }
            if (typeGroupMap == null || typeGroupShowMap == null)
            {
                typeGroupMap = new Dictionary<BuiltInParameterGroup, string>();
                typeGroupShowMap = new Dictionary<BuiltInParameterGroup, string>();
                // Unlike parameter types, no group is skipped here.
                foreach (BuiltInParameterGroup ptype in Enum.GetValues(typeof(BuiltInParameterGroup)))
                {
                    string strIDType = Enum.GetName(typeof(BuiltInParameterGroup), ptype);
                    string strName = LabelUtils.GetLabelFor(ptype);
                    typeGroupMap.Add(ptype, strIDType);
                    typeGroupShowMap.Add(ptype, strName);
                }
            }

            if (unitTypeMap == null)
            {
                unitTypeMap = new Dictionary<string, UnitType>();
                foreach (UnitType type in Enum.GetValues(typeof(UnitType)))
                {
                    // The key is made by removing every underscore and then dropping the first two
                    // characters. For example, a name "AB_Cd_Ef" becomes "ABCdEf" and then "CdEf".
                    // Dictionary.Add throws if two enum names give the same key.
                    string str = Enum.GetName(typeof(UnitType), type);
                    str = str.Replace("_", "");
                    str = str.Substring(2);
                    unitTypeMap.Add(str, type);
                }
            }
        }
        /// <summary>
        /// Returns dVal scaled by the factor between Revit's internal feet-based units and the unit
        /// named in the document's format for paraType. The name comes from AttributeDialog and is
        /// matched by substring, in a fixed order. Names with a "/" (per-unit rates) are tested
        /// first and multiply. Names without one divide. Compound names such as "平方米" are tested
        /// before "米", because every one of them also contains "米" and would otherwise fall into
        /// the plain-length branch. A name that matches nothing returns dVal unchanged.
        /// </summary>
        public static double ConvertDoubleValue(Document doc, double dVal, ParameterType paraType)
        {
            double dValFinal = dVal;
            String unitName = AttributeDialog.GetUnitNameByParameterType(doc, paraType);
            // Per cubic metre: a value per cubic foot times 0.3048³ gives the value per cubic
            // metre, because a cubic foot is the smaller volume.
            if (unitName.Contains("/立方米"))
            {
                dValFinal *= 0.3048;
                dValFinal *= 0.3048;
                dValFinal *= 0.3048;
            }
            else if (unitName.Contains("/平方米"))
            {
                dValFinal *= 0.3048;
                dValFinal *= 0.3048;
            }
            else if (unitName.Contains("/平方厘米"))
            {
                // Per square centimetre: 0.3048 * 100 = 30.48, the number of centimetres in a
                // foot, is applied once for each dimension.
                dValFinal *= (0.3048 * 100);
                dValFinal *= (0.3048 * 100);
            }
            else if (unitName.Contains("/升"))
            {
                dValFinal *= 3.048;
                dValFinal *= 3.048;
                dValFinal *= 3.048;
            }
            else if (unitName.Contains("/米"))
            {
                dValFinal *= 0.3048;
            }
            else if (unitName.Contains("/分米"))
            {
                dValFinal *= 3.048;
            }
            else if (unitName.Contains("/厘米"))
            {
                dValFinal *= (0.3048 * 100);
            }
            else if (unitName.Contains("立方米"))
            {
                dValFinal /= 0.3048;
                dValFinal /= 0.3048;
                dValFinal /= 0.3048;
            }
            else if (unitName.Contains("平方米"))
            {
                dValFinal /= 0.3048;
                dValFinal /= 0.3048;
            }
            else if (unitName.Contains("平方厘米"))
            {
                dValFinal /= (0.3048 * 100);
                dValFinal /= (0.3048 * 100);
            }
            else if (unitName.Contains("毫米"))
            {
                // Millimetres: 1 ft is 304.8 mm, so dVal = 1 gives 1 / 304.8 ≈ 0.00328.
                // getGlobalParameterValue divides by that factor, which turns 1 ft back into
                // 304.8.
                dValFinal = dVal / 304.8;
            }
            else if (unitName.Contains("厘米"))
            {
                dValFinal = dVal / (0.3048 * 100);
            }
            else if (unitName.Contains("分米"))
            {
                dValFinal = dVal / (0.3048 * 10);
            }
            else if (unitName.Contains("升"))
            {
                dValFinal /= 3.048;
                dValFinal /= 3.048;
                dValFinal /= 3.048;
            }
            else if (unitName.Contains("米"))
            {
                dValFinal = dVal / 0.3048;
            }
            else if (unitName == "伏特")
            {
                dValFinal = dVal * 10.764;
            }
            return dValFinal;
        }
        /// <summary>
        /// Returns the document's global parameter with this name, or null when no parameter has
        /// that name.
        /// </summary>
        public static GlobalParameter getGlobalParameterByName(Document doc,string name)
        {
            ElementId gpid = GlobalParametersManager.FindByName(doc, name);
            // Both a null id and InvalidElementId are treated as "not found".
            if (gpid == null || gpid == ElementId.InvalidElementId)
            {
                return null;
            }
            return doc.GetElement(gpid) as GlobalParameter;

        }
        /// <summary>
        /// Turns a global parameter's current value into text. Integer and string values are
        /// written as they are. Double values are changed from internal units into the document's
        /// display unit. Any other value type, and a null parameter, give an empty string.
        /// </summary>
        public static string getGlobalParameterValue(Document doc, GlobalParameter gp)
        {
            string strVal = "";
            if (gp == null)
            {
                return strVal;
            }
               
            Definition pDef= gp.GetDefinition();
            var gpValue = gp.GetValue();
            if (gpValue is IntegerParameterValue)
            {
                IntegerParameterValue intValue = gpValue as IntegerParameterValue;
                strVal = String.Format($"{intValue.Value}");
            }
            else if (gpValue is StringParameterValue)
            {
                StringParameterValue strValue = gpValue as StringParameterValue;
                strVal = strValue.Value;
            }
            else if (gpValue is DoubleParameterValue)
            {
                DoubleParameterValue doubleValue = gpValue as DoubleParameterValue;
                // Passing 1 to ConvertDoubleValue gives the internal-to-display factor for this
                // parameter type. Dividing the stored value by it gives the display value, e.g. 2
                // ft with a millimetre format gives 2 / (1 / 304.8) = 609.6.
                var v = Utils.ConvertDoubleValue(doc, 1, pDef.ParameterType);
                // The double is formatted with the current culture's default number format, so the
                // text may use a comma as the decimal mark. The overloads below parse it back with
                // the same culture.
                strVal = String.Format($"{doubleValue.Value / v}");
            }
            return strVal;
        }
        /// <summary>
        /// Returns the value text for a global parameter looked up by name, or "" when it is
        /// missing or of an unsupported type.
        /// </summary>
        public static string getGlobalParameterValueByName(Document doc, string name)
        {

            GlobalParameter gp = getGlobalParameterByName(doc, name);
            return getGlobalParameterValue(doc, gp);

        }
        /// <summary>
        /// Returns false when no text could be read, and then bVal is false. Otherwise only the
        /// exact text "0" maps to false, and any other value (for example "1", "2" or "0.5") maps
        /// to true.
        /// </summary>
        public static bool getGlobalParameterValueByName(Document doc, string name, ref bool bVal)
        {
            GlobalParameter gp = getGlobalParameterByName(doc, name);
            string str = getGlobalParameterValue(doc, gp);
            // bVal is cleared first, so a failed lookup never leaves the caller's old value in
            // place.
            bVal = false;
            if(str.Length == 0)
            {
                return false;
            }
            if(str == "0")
            {
                bVal = false;
            }
            else
            {
                bVal = true;
            }
            return true;
        }
        /// <summary>
        /// Unlike the bool overload, nVal is left unchanged when false is returned.
        /// </summary>
        public static bool getGlobalParameterValueByName(Document doc, string name, ref int nVal)
        {
            GlobalParameter gp = getGlobalParameterByName(doc, name);
            string str = getGlobalParameterValue(doc, gp);
            if(str.Length == 0)
            {
                return false;
            }
            // Text that is not an integer, such as the "1.5" a double parameter produces, makes
            // Convert.ToInt32 throw a FormatException. The overload does not return false in that
            // case.
            nVal = Convert.ToInt32(str);
            return true;
        }
        /// <summary>
        /// dVal is left as it was when no value is found. A found value is parsed with the current
        /// culture, which matches the culture getGlobalParameterValue formatted it with.
        /// </summary>
        public static bool getGlobalParameterValueByName(Document doc, string name, ref double dVal)
        {
            GlobalParameter gp = getGlobalParameterByName(doc, name);
            string str = getGlobalParameterValue(doc, gp);
            if(str.Length == 0)
            {
                return false;
            }
            dVal = Convert.ToDouble(str);
            return true;
        }
        /// <summary>
        /// Each key of mapControls is the name of a global parameter. Its value text is pushed into
        /// the paired control by control kind. Controls of any other kind are left alone.
        /// </summary>
        public static void InitData(Document doc, Dictionary<string, Control> mapControls)
        {
            var enumerator = mapControls.GetEnumerator();
            while (enumerator.MoveNext())
            {
                string strVal = Utils.getGlobalParameterValueByName(doc, enumerator.Current.Key);
                Control ctrl = enumerator.Current.Value;
                if (ctrl is ComboBox)
                {
                    ComboBox cb = ctrl as ComboBox;
                    // IndexOf compares the text against the items themselves, so this works only
                    // when the combo box holds string items that equal the parameter text.
                    int nIndex = cb.Items.IndexOf(strVal);
                    // A value that matches no item leaves the selection as it was.
                    if(nIndex >= 0)
                    {
                        cb.SelectedIndex = nIndex;
                    }
                    
                }
                else if (ctrl is TextBox)
                {
                    TextBox tb = ctrl as TextBox;
                    // A missing parameter clears the text box, because strVal is "" in that case.
                    tb.Text = strVal;
                }
                else if (ctrl is CheckBox)
                {
                    CheckBox chk = ctrl as CheckBox;
                    // Uses the same rule as the bool overload: empty or "0" means unchecked, and
                    // anything else means checked.
                    if(strVal.Length == 0 || strVal == "0")
                    {
                        chk.Checked = false;
                    }
                    else
                    {
                        chk.Checked = true;
                    }
                }
            }
        }
        /// <summary>
        /// For a project (isrvt true) gives "category type name(id)"; the type part is empty when
        /// the element has no type. For a family document it gives only the trimmed element name. A
        /// null element gives "&lt;null&gt;".
        /// </summary>
        public static string GetDescription4Element(Element elem, bool isrvt)
        {
            string description = "<null>";

            if (null != elem)
            {
                if (isrvt)
                {
                    string strCate = elem.Category.Name;
                    string strType = string.Empty;
                    ElementId idtype = elem.GetTypeId();
                    if (ElementId.InvalidElementId != idtype)
                    {
                        Element eletype = elem.Document
                          .GetElement(idtype);

                        if (null != eletype)
                        {
                            strType = eletype.Name;
                        }
                    }

                    // For example, category "Walls", type "Generic 200" and name "Basic Wall" with
                    // id 1234 give "Walls Generic 200 Basic Wall(1234)".
                    description = $"{strCate.Trim()} {strType.Trim()} {elem.Name.Trim()}({elem.Id.IntegerValue})";
                }
                else
                {
                    description = elem.Name.Trim() ?? "";
                }
            }

            return description;
        }
        /// <summary>
        /// Six-digit upper-case hex with a leading "#". For example, Red 255, Green 128, Blue 0
        /// gives "#FF8000".
        /// </summary>
        public static string ColorToHex(Color color)
        {
            return "#" + ColorToInt(color).ToString("X6");
        }
        public static int ColorToInt(Color color)
        {
            // Packs the channels as 0xRRGGBB. Each channel is a byte, so the shifts never overlap:
            // 255 << 16 | 128 << 8 | 0 = 16744448.
            return (color.Red << 16) | (color.Green << 8) | (color.Blue);
        }
        /// <summary>
        /// Channel order is red, green, blue, each from 0 to 255.
        /// </summary>
        public static List<int> ColorToListInt(Color color)
        {
            return new List<int>() { color.Red, color.Green, color.Blue };
        }
        /// <summary>
        /// Revit stores lengths in feet. 0.3048 is the exact number of metres in one foot.
        /// </summary>
        public static double FeetToMeter(double val)
        {
            return val * 0.3048;
        }
        // 属性配置的属性值
        public static Parameter ParameterMap_get_item(ParameterMap m, string attName)
        {
            // Linear scan that returns the first parameter whose definition name exactly matches
            // attName (case-sensitive), or null when none does.
            Parameter parameter = null;
            var enumerator = m.GetEnumerator();
            while (enumerator.MoveNext())
            {
                Parameter p = enumerator.Current as Parameter;
                if (p.Definition.Name.Equals(attName))
                {
                    parameter = p;
                    break;
                }
            }
            return parameter;
        }
        // 获取参数：A: 实例参数   B: 类型参数
        public static Parameter GetElementOrFamilySymbolParameter(Element element, string sKey)
        {
            // Looks on the element itself first and then on its type. An instance parameter with
            // the same name as a type parameter therefore hides it. Any missing step (null
            // element, null map, no type id, type not found) ends with null.
            if (element == null) return null;

            // 1. A?
            ParameterMap map = element.ParametersMap;
            if (map == null) return null;
            if (map.Contains(sKey)) return map[sKey];

            ElementId id = element.GetTypeId();
            if (id == ElementId.InvalidElementId) return null;

            Element type = element.Document?.GetElement(id);
            if (type == null) return null;

            // 2. B?
            map = type.ParametersMap;
            if (map == null) return null;
            if (map.Contains(sKey)) return map[sKey];

            return null;
        }
        // 获取Element的自定义属性
        public static Dictionary<string, string> GetUserData(bool isrvt, bool instancechecked, bool typechecked, Element elem)
        {
            // Collects parameter name/value pairs. For a project element, instancechecked and
            // typechecked choose whether instance parameters, type parameters or both are read.
            // For a family document the element is used only to reach the FamilyManager, and
            // values are read for every family type. If both flags are false, the result is an
            // empty dictionary.
            Dictionary<string, string> userData = new Dictionary<string, string>();
            Document doc = elem.Document;
            if (isrvt)
            {
                // Names already taken, shared across the instance and type passes. The first
                // parameter seen with a name wins, so instance values take priority over type
                // values with the same name. The dictionary therefore never receives a duplicate
                // key.
                List<string> strParameters = new List<string>();
                if (instancechecked == true && typechecked == true)
                {
                    foreach (Parameter parameter in elem.Parameters)
                    {
                        string strKey = parameter.Definition.Name;
                        if (strParameters.IndexOf(strKey) >= 0)
                        {
                            continue;
                        }
                        strParameters.Add(strKey);

                        string strAttName = strKey;
                        string strAttVal = "";
                        // String parameters use AsString. Every other storage type uses
                        // AsValueString, which gives the formatted text with units as Revit shows
                        // it.
                        if (StorageType.String == parameter.StorageType)
                        {
                            strAttVal = parameter.AsString();
                        }
                        else
                        {
                            strAttVal = parameter.AsValueString();
                        }
                        // Parameters with no value are skipped, so the dictionary holds only names
                        // that have text.
                        if (!String.IsNullOrEmpty(strAttVal))
                        {
                            userData.Add(strAttName, strAttVal);
                        }
                    }
                    ElementId idtype = elem.GetTypeId();
                    if (ElementId.InvalidElementId != idtype)
                    {
                        // The cast to ElementType is not checked for null before its Parameters
                        // are read.
                        ElementType type = doc.GetElement(idtype) as ElementType;
                        foreach (Parameter parameter in type.Parameters)
                        {
                            string strKey = parameter.Definition.Name;
                            if (strParameters.IndexOf(strKey) >= 0)
                            {
                                continue;
                            }
                            strParameters.Add(strKey);

                            string strAttName = strKey ?? "";
                            string strAttVal = "";
                            if (StorageType.String == parameter.StorageType)
                            {
                                strAttVal = parameter.AsString();
                            }
                            else
                            {
                                strAttVal = parameter.AsValueString();
                            }
                            if (!string.IsNullOrEmpty(strAttVal))
                            {
                                userData.Add(strAttName, strAttVal);
                            }
                        }
                    }
                }
                else if (instancechecked == true && typechecked == false)
                {
                    foreach (Parameter parameter in elem.Parameters)
                    {
                        string strKey = parameter.Definition.Name;
                        if (strParameters.IndexOf(strKey) >= 0)
                        {
                            continue;
                        }
                        strParameters.Add(strKey);

                        string strAttName = strKey;
                        string strAttVal = "";
                        if (StorageType.String == parameter.StorageType)
                        {
                            strAttVal = parameter.AsString();
                        }
                        else
                        {
                            strAttVal = parameter.AsValueString();
                        }
                        if (!string.IsNullOrEmpty(strAttVal))
                        {
                            userData.Add(strAttName, strAttVal);
                        }
                    }
                }
                else if (instancechecked == false && typechecked == true)
                {
                    // Type-only mode: the instance parameters are not visited, so every type
                    // parameter name is free to be used.
                    ElementId idtype = elem.GetTypeId();
                    if (ElementId.InvalidElementId != idtype)
                    {
                        ElementType type = doc.GetElement(idtype) as ElementType;

                        foreach (Parameter parameter in type.Parameters)
                        {
                            string strKey = parameter.Definition.Name;
                            if (strParameters.IndexOf(strKey) >= 0)
                            {
                                continue;
                            }
                            strParameters.Add(strKey);

                            string strAttName = strKey ?? "";
                            string strAttVal = "";
                            if (StorageType.String == parameter.StorageType)
                            {
                                strAttVal = parameter.AsString();
                            }
                            else
                            {
                                strAttVal = parameter.AsValueString();
                            }
                            if (!string.IsNullOrEmpty(strAttVal))
                            {
                                userData.Add(strAttName, strAttVal);
                            }
                        }
                    }
                }
            }
            else
            {
                // Family document branch: each family type gives its own set of entries.
                List<FamilyParameter> familyParameters = new List<FamilyParameter>();
                FamilyManager fmMgr = elem.Document.FamilyManager;
                FamilyTypeSet types = fmMgr.Types;
                FamilyParameterSet parameters = fmMgr.Parameters;
                foreach (FamilyType type in types)
                {
                    // The duplicate-name list is cleared for each family type, so the same
                    // parameter name is taken again for the next type under a different key.
                    familyParameters.Clear();

                    foreach (FamilyParameter parameter in parameters)
                    {
                        // && binds tighter than ||, so this reads as (instance parameter and
                        // instances wanted) or (type parameter and types wanted).
                        if (parameter.IsInstance == true && instancechecked == true || parameter.IsInstance == false && typechecked == true)
                        {
                            if (!familyParameters.Exists(x => x.Definition.Name == parameter.Definition.Name))
                            {
                                familyParameters.Add(parameter);

                                // For a family type named "A" the prefix is "A-". An empty or
                                // whitespace-only name gives no prefix.
                                string strPrefix = !string.IsNullOrEmpty(type.Name) && !string.IsNullOrWhiteSpace(type.Name) ? type.Name + "-" : "";
                                string strKey = "";
                                if (parameter.IsInstance)
                                {
                                    // Instance keys keep a space after the prefix. Type "A" and
                                    // parameter "Width" give "A- Width". With no prefix the key is
                                    // " Width", with a leading space.
                                    strKey = strPrefix + " " + parameter.Definition.Name;
                                }
                                else if (strPrefix == null || strPrefix == "")
                                {
                                    strKey = parameter.Definition.Name;
                                }
                                else
                                {
                                    // Type keys add "Type ". Type "A" and parameter "Width" give
                                    // "A-Type Width". With no prefix the key is just "Width".
                                    strKey = strPrefix + "Type " + parameter.Definition.Name;
                                }


                                string strAttName = strKey;

                                string str = "";
                                if (StorageType.String == parameter.StorageType)
                                {
                                    str = type.AsString(parameter);
                                }
                                else
                                {
                                    str = type.AsValueString(parameter);
                                }
                                // Unlike the project branch, values are added even when they are
                                // null or empty, so every selected family parameter gets a key for
                                // each family type.
                                userData.Add(strAttName, str);
                            }
                        }
                    }
                }
            }
            return userData;
        }
        // 判断元素是否具有Solid
        public static bool HasSolid(Element element)
        {
            // Reads the element's geometry at Fine detail and passes it to the GeometryElement
            // overload. A null element, or an element with no geometry, gives false.
            if (element == null) return false;
            Options opt = new Options() { DetailLevel = ViewDetailLevel.Fine};
           
            GeometryElement ge = element.get_Geometry(opt);
            return HasSolid(ge);
        }
        public static bool HasSolid(GeometryElement ge)
        {
            if (null == ge)
            {
                return false;
            }

            // Stops at the first qualifying solid, so the rest of the geometry is not walked.
            foreach (GeometryObject go in ge)
            {
                if (go is Solid)
                {
                    Solid solid = go as Solid;
                    // A solid counts if it has at least one face or a positive volume. This lets
                    // open shells with faces but zero volume count as well.
                    if ((null != solid.Faces && solid.Faces.Size >= 1) || solid.Volume > 0)
                    {
                        return true;
                    }
                }
                else if (go is GeometryInstance)
                {
                    // Instance geometry is in the coordinates of the host model. The check
                    // recurses through nested instances to any depth.
                    if (HasSolid((go as GeometryInstance)
                      .GetInstanceGeometry()))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        // 获得APP的属性值
        public static string GetAssetPropertyValue(AssetProperty assetProp)
        {
            // Reads the "Value" property by reflection, so it works for every AssetProperty
            // subclass that has one without switching on the concrete type. It returns the first
            // match's ToString, or "" when the runtime type has no such property.
            foreach (PropertyInfo proInfo in assetProp.GetType().GetProperties())
            {
                if (proInfo.Name == "Value")
                {
                    return proInfo.GetValue(assetProp).ToString();
                }
            }
            return string.Empty;
        }
        // 根据name段获得数值
        public static string GetAssetValueByKey(Asset asset, string strKey)
        {
            // Depth-first search for the first property named strKey whose value text is not
            // empty. It checks each direct property, then that property's connected properties,
            // then recurses into any connected Asset, before it moves to the next index.
            for (int i = 0; i < asset.Size; i++)
            {
                AssetProperty assetProp = asset[i];
                // A null entry ends the whole search with "" instead of skipping to the next
                // index.
                if (assetProp == null)
                {
                    return string.Empty;
                }
                if (assetProp.Name == strKey)
                {
                    string strTmp = GetAssetPropertyValue(assetProp);
                    // A match whose value text is empty does not end the search, so a deeper
                    // property with the same name can still provide the result.
                    if (strTmp != string.Empty)
                    {
                        return strTmp;
                    }
                }

                for (int j = 0; j < assetProp.NumberOfConnectedProperties; j++)
                {
                    AssetProperty connectedProp = assetProp.GetConnectedProperty(j);
                    if (connectedProp == null)
                    {
                        return string.Empty;
                    }
                    if (connectedProp.Name == strKey)
                    {
                        string strTmp = GetAssetPropertyValue(connectedProp);
                        if (strTmp != string.Empty)
                        {
                            return strTmp;
                        }
                    }
                    if (connectedProp is Asset childAsset)
                    {
                        string assetV = GetAssetValueByKey(childAsset, strKey);
                        if (assetV != string.Empty)
                        {
                            return assetV;
                        }
                    }
                }
            }
            return string.Empty;
        }
        // 获得Asset的所有的文档
        public static string GetAllAssetValue(Asset asset, int indent)
        {
            // Builds a text dump with one "name, type, value" line per property. The indent is 2
            // spaces per indent level. A nested asset is written with indent + 2, which adds 4
            // spaces for each level.
            string str = string.Empty;
            string strIndent = new string(' ', indent * 2);
            for (int i = 0; i < asset.Size; i++)
            {
                AssetProperty ap = asset[i];


                str += strIndent + ap.Name + ", " + ap.Type.ToString() + ", " + GetAssetPropertyValue(ap) + "\n";
                for (int j = 0; j < ap.NumberOfConnectedProperties; j++)
                {
                    AssetProperty connectedProp = ap.GetConnectedProperty(j);
                    // Connected properties are written without their value and without a newline,
                    // unless they are assets, whose nested dump is followed by "\n".
                    str += strIndent + connectedProp.Name + ", " + connectedProp.Type.ToString();
                    if (connectedProp is Asset)
                    {
                        str = str + GetAllAssetValue(connectedProp as Asset, indent + 2) + "\n";
                    }
                }
            }
            return str;
        }
        // 通过名称获得Texture
        public static List<string> GetTexturePath(List<string> textureNames)
        {
            // Turns texture names into existing file paths. A name is tried as given, then in the
            // shared Autodesk textures folder, then in its "1\Mats" subfolder. Names not found in
            // any place are dropped, so the result can be shorter than the input and no longer
            // lines up with it by index.
            List<string> files = new List<string>();
            foreach (string name in textureNames)
            {
                if (File.Exists(name))
                {
                    files.Add(name);
                }
                else
                {
                    string filename = Path.Combine(@"C:\Program Files (x86)\Common Files\Autodesk Shared\Materials\Textures\", name);
                    if (File.Exists(filename))
                    {
                        files.Add(filename);
                    }
                    else
                    {
                        filename = Path.Combine(@"C:\Program Files (x86)\Common Files\Autodesk Shared\Materials\Textures\", @"1\Mats", name);
                        if (File.Exists(filename))
                        {
                            files.Add(filename);
                        }

                    }
                }
            }
            return files;
        }
        /// <summary>
        /// Copies each existing source into targetPath with all spaces removed from its file name.
        /// A file is copied, and listed in the result, only when no file with that name is already
        /// in the target. A name clash, such as "a b.png" and "ab.png", keeps only the first file.
        /// </summary>
        public static List<string> CopyTextureImage(List<string> files, string targetPath)
        {
            List<string> targetfiles = new List<string>();
            foreach (string file in files)
            {
                string filename = Path.GetFileName(file).Replace(" ", "");
                string targetFile = Path.Combine(targetPath, filename);
                if (File.Exists(file) && !File.Exists(targetFile))
                {
                    if (!File.Exists(targetFile))
                        File.Copy(file, targetFile, false);
                    targetfiles.Add(targetFile);
                }
            }
            return targetfiles;
        }
        // 导出2D图像
        public static bool ExportImage(Autodesk.Revit.DB.Document doc, string filePath)
        {
            // Writes the visible region of the active view as an image, 1920 pixels in size, to
            // filePath. The method returns true whenever ExportImage does not throw.
            ImageExportOptions option = new ImageExportOptions();
            option.ExportRange = Autodesk.Revit.DB.ExportRange.VisibleRegionOfCurrentView;
            option.FilePath = filePath;
            option.PixelSize = 1920;
            doc.ExportImage(option);
            return true;
        }
        /// <summary>
        /// Logging is opt-in: AddTimeToLog writes only when this file already exists, and never
        /// creates it.
        /// </summary>
        static string m_strLogFile = @"C:\CaldeZaExport.log";
        /// <summary>
        /// Time of day at the previous log call. It starts at zero, so the first delta equals the
        /// time since midnight.
        /// </summary>
        static TimeSpan m_tsLogLast = TimeSpan.Zero;
        public static bool AddTimeToLog(string str)
        {
            if (File.Exists(m_strLogFile) == false) return false;
            // Each line holds the current time of day, the time since the previous call, and the
            // message. For example, a call at 10:00:05 after one at 10:00:02 logs a delta of
            // 00:00:03.
            TimeSpan duration = DateTime.Now.TimeOfDay;
            TimeSpan dur = duration - m_tsLogLast;
            m_tsLogLast = duration;
            string strLog = "\n" + duration.ToString() + " " + dur.ToString() + " " + str;
            File.AppendAllText(m_strLogFile, strLog);
            return true;
        }

        // 导出3D模型
        public static bool ExportModle(Document doc, View view,
              List<ElementId> lst2DViewId,
              string outputpath,
              bool instancechecked, bool typechecked,
              Action<int, string> actionUpdate
              )
        {
            // Runs the full export into a per-file temp folder under the user's local Temp, then
            // packs the result into outputpath. Progress is reported from 0 to 100: 0 to 70 while
            // the 3D export runs, 70 to 80 for the 2D views, 80 to 98 for compression, and 100 at
            // the end. Ramp locations are written into the model first, so the 3D export context
            // can read them.
            string strFileName = Path.GetFileNameWithoutExtension(outputpath);
            // The temp folder is named after the output file without its extension, so two exports
            // with the same file name share a folder.
            string strTempPath = Path.Combine(Utils.GetTempPath(), "CALDEZAExporter", strFileName);
            if (!Directory.Exists(strTempPath))
            {
                Directory.CreateDirectory(strTempPath);
            }
            
            if (actionUpdate != null) actionUpdate(0, "开始导出...");
            AddTimeToLog("Start Export " + outputpath);

            // 导出缩略图
            string strThumbnailPath = Path.Combine(strTempPath, strFileName + "_thumbnail.jpg");
            // The thumbnail is taken from the active view, not from the view passed in.
            Utils.ExportImage(doc, strThumbnailPath);

            // ExportRoomLike信息
            ExportRoomLikeInfo.CreateSolid(doc, actionUpdate);

            // 为坡道增加Location属性
            Utils.AddRampLocation(doc);

            // A family document has an OwnerFamily, so a null OwnerFamily marks a project (rvt)
            // document. This flag chooses the parameter rules in GetUserData.
            bool isrvt = doc.OwnerFamily == null;
            string thePath = Path.Combine(strTempPath, Path.GetFileName(outputpath));
            // The context collects the JSON file paths (jsonFiles) and texture images
            // (TextureImage) that the packing steps below consume.
            CustomJsonContext context = new CustomJsonContext(doc, thePath, isrvt, instancechecked, typechecked, actionUpdate);
            CustomExporter exporter = new CustomExporter(doc, context);
            // With ShouldStopOnError false, an error on one element does not end the export.
            exporter.ShouldStopOnError = false;
            // The cast gives null if view is not a View3D.
            exporter.Export(view as View3D);



            if (actionUpdate != null) actionUpdate(70, "导出二维平面图...");
            List<View> views = new List<View>();
            foreach (var en in lst2DViewId)
            {
                var view2D = doc.GetElement(en) as View;
                // Missing ids and view templates are skipped before the 2D export.
                if (view2D == null || view2D.IsTemplate)
                    continue;
                views.Add(view2D);
            }

            // Resets the counter the 2D context uses for output file names, so every export run
            // starts its numbering from the same point.
            QuavoRia.CustomJsonContext2D.ResetFileIndex();
            for (int i = 0; i < views.Count; i++)
            {
                var view2D = views[i];

                string file = Utils.Export2DModle(doc, view2D, strTempPath);
                // An empty result (unsupported view kind) or a file already listed is skipped, so
                // each JSON file is compressed only once.
                if (file == "" || context.jsonFiles.Contains(file))
                    continue;
                context.jsonFiles.Add(file);
                // Integer division. For view 3 of 4 it gives 70 + 30 / 4 = 77, so the bar stays
                // below 80 during this phase.
                int v = 70 + 10 * i / views.Count;
                if (actionUpdate != null) actionUpdate(v, $"导出二维平面{i}/{views.Count}");
                // Lets the WinForms message loop run between views, so the progress UI can repaint
                // during a long export.
                System.Windows.Forms.Application.DoEvents();
            }

            if (actionUpdate != null) actionUpdate(80, "数据压缩...");
            AddTimeToLog("Start Zip");

            // textures becomes the list of every file packed into the final archive, and of every
            // file deleted afterwards.
            List<string> textures = new List<string>(context.TextureImage);
            textures.Add(strThumbnailPath);
            List<string> srcJsons = context.jsonFiles;
            int nZip = 0;
            foreach (string file in srcJsons)
            {
                // Each JSON is compressed next to itself under the same name with a ".xl"
                // extension.
                string targetFile = Path.ChangeExtension(file, ".xl");
                QuavoRia.ZipUtil.ZipFile(file, targetFile);
               
                // The read-only flag is cleared so that File.Delete below does not fail on this
                // file.
                if (File.GetAttributes(file).ToString().IndexOf("ReadOnly") != -1)
                {
                    File.SetAttributes(file, FileAttributes.Normal);
                }
                // Files ending in "_floor.json" are packed both raw and compressed. They return
                // before the progress update, so they do not move the bar.
                if (file.EndsWith("_floor.json"))
                {
                    textures.Add(file);//包含该文件
                    textures.Add(targetFile);
                    continue;
                }
                File.Delete(file);
                textures.Add(targetFile);
                
                nZip++;
                // For example, the 9th of 18 files gives 80 + 162 / 18 = 89.
                int v = 80 + 18 * nZip / srcJsons.Count;
                if (actionUpdate != null) actionUpdate(v, $"数据压缩{nZip}/{srcJsons.Count}");
                System.Windows.Forms.Application.DoEvents();
            }
            // One archive is written from all collected paths. Every listed file is expected to
            // exist at this point.
            QuavoRia.ZipUtil.ZipFiles(outputpath, textures.ToArray());

            // Packed files are deleted after zipping. This includes textures the context listed
            // and the thumbnail, so any texture paths that point outside the temp folder are
            // deleted too.
            foreach (string file in textures)
            {
                if (File.Exists(file))
                {
                    if (File.GetAttributes(file).ToString().IndexOf("ReadOnly") != -1)
                    {
                        File.SetAttributes(file, FileAttributes.Normal);
                    }
                    File.Delete(file);
                }
            }

            // Recursive delete clears anything the exporters left in the temp folder.
            Directory.Delete(strTempPath, true);

            if (actionUpdate != null) actionUpdate(100, "导出完成");
            AddTimeToLog("End");
            AddTimeToLog("");
            return true;
        }
        // 点类型转换
        public static CALDEZAModel.Point XYZ2Point(XYZ pt, bool switch_coordinates = true)
        {
            // Converts feet to millimetres (× 304.8). With switch_coordinates, X is negated and Y
            // and Z are swapped, which turns Revit's Z-up axes into a Y-up order. For example, (1,
            // 2, 3) ft becomes (304.8, 609.6, 914.4) and then (-304.8, 914.4, 609.6).
            CALDEZAModel.Point point = new CALDEZAModel.Point()
            {
                X = pt.X * 304.8,
                Y = pt.Y * 304.8,
                Z = pt.Z * 304.8
            };
            if (switch_coordinates)
            {
                point.X = -(point.X);
                double tmp = point.Y;
                point.Y = point.Z;
                point.Z = tmp;
            }
            return point;
        }
        // 获得TextNode的中心位置
        public static XYZ GetTextCenter(TextNode node)
        {
            // A null node gives the origin rather than an exception.
            if (node == null) return new XYZ();
            XYZ pos = node.Position;
            XYZ baseDir = node.BaseDirection;
            XYZ upDir = node.UpDirection;
            // Position is the anchor given by the alignment. Moving half the Width along the base
            // direction, and half the Height along the up direction, reaches the centre. For
            // Center and Middle, and for any other value, nothing is moved.
            switch (node.HorizontalAlignment)
            {
                case HorizontalTextAlignment.Left:
                    pos = pos + node.BaseDirection * node.Width * 0.5;
                    break;
                case HorizontalTextAlignment.Right:
                    pos = pos - node.BaseDirection * node.Width * 0.5;
                    break;
                case HorizontalTextAlignment.Center:
                default: break;
            }
            switch (node.VerticalAlignment)
            {
                case VerticalTextAlignment.Bottom:
                    pos = pos + node.UpDirection * node.Height * 0.5;
                    break;
                case VerticalTextAlignment.Top:
                    pos = pos - node.UpDirection * node.Height * 0.5;
                    break;
                case VerticalTextAlignment.Middle:
                default: break;
            }
            return pos;
        }
        // 获取Location
        public static CALDEZAModel.Location GetElementLocation(Element elem)
        {
            // Converts the element's location into the export model, with points passed through
            // XYZ2Point. It returns null for elements whose Location is neither a point nor a
            // curve.
            CALDEZAModel.Location location = null;
            if (elem.Location is Autodesk.Revit.DB.LocationPoint)
            {
                LocationPoint ltPoint = (Autodesk.Revit.DB.LocationPoint)elem.Location;
                CALDEZAModel.LocationPoint ltpt = new CALDEZAModel.LocationPoint();
                ltpt.Point = Utils.XYZ2Point(ltPoint.Point, true);
                // Any exception while reading Rotation leaves the rotation at 0, so the point
                // location is still exported.
                try
                {
                    ltpt.Rotation = ltPoint.Rotation;
                }
                catch (Exception e)
                {
                    ltpt.Rotation = 0;
                }
                location = new CALDEZAModel.Location() { Point = ltpt };
            }
            else if (elem.Location is LocationCurve)
            {
                LocationCurve ltCurve = (LocationCurve)elem.Location;
                var xLocation = new CALDEZAModel.LocationCurve();
                // An arc is stored as start, end and its midpoint at normalised parameter 0.5,
                // which is enough to rebuild the circle.
                if (ltCurve.Curve is Arc)
                {
                    var xArc = new CALDEZAModel.Arc();
                    xArc.Start = Utils.XYZ2Point(ltCurve.Curve.GetEndPoint(0), true);
                    xArc.End = Utils.XYZ2Point(ltCurve.Curve.GetEndPoint(1), true);
                    xArc.Middle = Utils.XYZ2Point(ltCurve.Curve.Evaluate(0.5, true), true);
                    xLocation.Arc = xArc;
                }
                else
                {
                    // Any curve that is not an arc, including splines and ellipses, is reduced to
                    // a straight line between its two end points.
                    var xLine = new CALDEZAModel.Line();
                    xLine.Start = Utils.XYZ2Point(ltCurve.Curve.GetEndPoint(0), true);
                    xLine.End = Utils.XYZ2Point(ltCurve.Curve.GetEndPoint(1), true);
                    xLocation.Line = xLine;
                }
                location = new CALDEZAModel.Location() { Curve = xLocation };
            }
            return location;
        }
        public static string GetTempPath()
        {
            // Built from the user profile folder rather than from the TEMP environment variable.
            // This path is the one ExportModle uses for its working folder.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "AppData", "Local", "Temp");
        }
        public static string Export2DModle(Document doc, View view, string path, string fileName = "")
        {
            // Only plan, sheet and section views are exported. Any other view gives "", which
            // ExportModle treats as "nothing written".
            if (!(view is ViewPlan || view is ViewSheet || view is ViewSection))
                return "";

            // An empty fileName is passed to the 2D context unchanged; the name of the file
            // written is read back through GetOutFile.
            QuavoRia.CustomJsonContext2D context2D = new QuavoRia.CustomJsonContext2D(doc, path, fileName);
            Autodesk.Revit.DB.CustomExporter exporter = new Autodesk.Revit.DB.CustomExporter(doc, context2D);
            exporter.ShouldStopOnError = false;
            // Pattern lines and annotation objects are included, so hatching and annotation in the
            // view reach the 2D output.
            exporter.Export2DGeometricObjectsIncludingPatternLines = true;
            exporter.Export2DIncludingAnnotationObjects = true;
            exporter.Export(view);
            return context2D.GetOutFile();
        }
        /// <summary>
        /// Returns the UniqueIds of the openings and inserts hosted by elem, such as doors and
        /// windows in a wall. The arguments to FindInserts include rectangular openings, embedded
        /// walls and shared embedded inserts, but not shadows. Null is returned, never an empty
        /// list, when the element is not a HostObject, has no inserts, or an exception is raised.
        /// </summary>
        internal static List<string> GetReleatedObj(Element elem, Document doc)
        {
            try
            {
                if (elem == null) return null;
                HostObject hostObj = elem as HostObject;
                if (hostObj == null) return null;
                List<string> lstInsertsIds = new List<string>();
                IList<ElementId> lstInserts = hostObj.FindInserts(true, false, true, true);
                foreach (ElementId id in lstInserts)
                {
                    Element idElement = doc.GetElement(id);
                    if (idElement == null) continue;
                    lstInsertsIds.Add(idElement.UniqueId);
                }
                if (lstInsertsIds.Count > 0)
                {
                    return lstInsertsIds;
                }
            }
            catch (Exception e)
            {
                return null;
            }
            return null;
        }
        // Custom Schema
        public static string s_uuidSchema = "89354cf7-ce03-4046-8470-227f66ed3718";
        /// <summary>
        /// The schema is registered per Revit session. Lookup returns it if it already exists.
        /// Otherwise it is built with the two string fields "dataObjectModel" and "dataLocation".
        /// AddRampLocation writes "dataLocation", and any reader must use the same field names.
        /// </summary>
        public static Autodesk.Revit.DB.ExtensibleStorage.Schema GetCustomSchema()
        {
            Autodesk.Revit.DB.ExtensibleStorage.Schema schema = Autodesk.Revit.DB.ExtensibleStorage.Schema.Lookup(new Guid(s_uuidSchema));
            if (schema != null) return schema;
            Autodesk.Revit.DB.ExtensibleStorage.SchemaBuilder builder = new Autodesk.Revit.DB.ExtensibleStorage.SchemaBuilder(new Guid(s_uuidSchema));
            builder.SetSchemaName("xlCustomData");
            builder.AddSimpleField("dataObjectModel", typeof(string));
            builder.AddSimpleField("dataLocation", typeof(string));
            schema = builder.Finish();
            return schema;
        }
        /// <summary>
        /// Auto type names write a "$type" entry only when an object's runtime type differs from
        /// its declared type. Null members are left out and the JSON is written on one line, which
        /// keeps the stored ramp JSON short.
        /// </summary>
        public static Newtonsoft.Json.JsonSerializerSettings s_JsonSetting = new Newtonsoft.Json.JsonSerializerSettings
        {
            TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto,
            ReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling.Ignore,
            Formatting = Newtonsoft.Json.Formatting.None,
            NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore,
            MissingMemberHandling = Newtonsoft.Json.MissingMemberHandling.Ignore
        };
        
        public static void AddRampLocation(Document doc)
        {
            // For every ramp instance, computes its location polygon and stores it as JSON in the
            // element's custom-schema entity. A ramp whose location cannot be built is left
            // without an entity.
            Autodesk.Revit.DB.ExtensibleStorage.Schema schema = GetCustomSchema();
            // ToList copies the collector's result first, so no collector is being enumerated
            // while the transactions below change the document.
            var lst = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_Ramps).WhereElementIsNotElementType().ToElements().ToList();
            for (int i = 0; i < lst.Count; i++)
            {
                var elem = lst[i];
                // GetRampLocation opens and rolls back its own transaction, so it has to run
                // before this one is started, not inside it.
                CALDEZAModel.Location lc = GetRampLocation(elem, doc);
                if (lc != null)
                {
                    string strJson = Newtonsoft.Json.JsonConvert.SerializeObject(lc, s_JsonSetting);

                    Autodesk.Revit.DB.ExtensibleStorage.Entity entity = new Autodesk.Revit.DB.ExtensibleStorage.Entity(schema);
                    entity.Set("dataLocation", strJson);
                    // SetEntity changes the model, so it needs an open transaction. A separate
                    // transaction per ramp commits each one on its own.
                    using (Transaction transaction = new Transaction(doc, "Add Custom Data"))
                    {
                        transaction.Start();
                        elem.SetEntity(entity);
                        transaction.Commit();
                    }
                }
            }
        }
        /// <summary>
        /// 获取坡道建立时使用的Location
        /// </summary>
        /// <param name="ramp"></param>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static CALDEZAModel.Location GetRampLocation(Element ramp, Document doc)
        {
            // Rebuilds the path a ramp was sketched along as a 3D polyline, with heights from its
            // top and bottom levels and offsets. The sketch lines are found through a delete that
            // is then rolled back. The points are chained in sketch order, and the height is
            // spread along the run segments, while the segments between runs stay level.
            ICollection<ElementId> modelLines = null;
            using (Transaction transaction = new Transaction(doc, "Add Custom Data"))
            {
                transaction.Start();
                // Delete returns the ids of the ramp and of every dependent element removed with
                // it, which includes its sketch model lines. RollBack then restores them all, so
                // the model is left unchanged.
                modelLines = doc.Delete(ramp.Id);
               
                transaction.RollBack();
            }
            if (modelLines == null) return null;
            List<Curve> lstCurves = new List<Curve>();
            foreach (ElementId id in modelLines)
            {
                // The rollback has brought the elements back, so GetElement finds them again.
                // Anything that is not a ModelLine, such as the ramp itself, is dropped.
                ModelLine modelLine = doc.GetElement(id) as ModelLine;
                if (modelLine == null) continue;
                LocationCurve lc = modelLine.Location as LocationCurve;
                if (lc == null) continue;
                lstCurves.Add(lc.Curve);
            }
            // SortCurves takes items out of lstCurves as it builds the chain, so lstCurves must
            // not be used afterwards.
            List<Curve> lstSorted = SortCurves(lstCurves);
            if (lstSorted.Count == 0)
                return null;
            // Chained points: the start of each curve followed by the end of the last one. For
            // example, 3 curves give 4 points, P0 to P3.
            List<XYZ> lstPoints = lstSorted.Select(e => e.GetEndPoint(0)).ToList();
            lstPoints.Add(lstSorted.Last().GetEndPoint(1));

            double dBottom = 0;
            double dTop = 0;
            // The four parameters are looked up by their Chinese names for bottom level, top
            // level, bottom offset and top offset.
            Parameter pBottomLevel = ramp.ParametersMap["底部标高"];
            Parameter pTopLevel = ramp.ParametersMap["顶部标高"];
            Parameter pBottomOffset = ramp.ParametersMap["底部偏移"];
            Parameter pTopOffset = ramp.ParametersMap["顶部偏移"];            
            ElementId bottomLevelId = pBottomLevel.AsElementId();
            ElementId topLevelId = pTopLevel.AsElementId();
            // If a level cannot be resolved, its height stays 0.
            if(bottomLevelId != null && topLevelId != null)
            {
                Level bottomLevel = doc.GetElement(bottomLevelId) as Level;
                if(bottomLevel != null)
                {
                    dBottom = bottomLevel.Elevation + pBottomOffset.AsDouble();
                }
                Level topLevel = doc.GetElement(topLevelId) as Level;
                if (topLevel != null)
                {
                    dTop = topLevel.Elevation + pTopOffset.AsDouble();
                }
            }
            double hTotal = 0;
            // Only the odd segments, P0–P1, P2–P3 and so on, count as sloped runs. The even
            // segments between them are treated as flat landings.
            for (int i = 1; i < lstPoints.Count; i += 2)
            {
                double dist = lstPoints[i].DistanceTo(lstPoints[i - 1]);
                hTotal += dist;
            }
            double newHeight = dTop - dBottom;
            // Rise per unit of run length. For example, runs of 10 and 10 with a landing of 5,
            // dBottom 0 and dTop 4 give hTotal 20 and a slope of 0.2.
            double newSlope = newHeight / hTotal;
            List<XYZ> lstPtCopy = new List<XYZ>();
            // The original coordinates are kept because lstPoints is changed in place below, and
            // the run lengths must be measured with the sketch's own Z values, not with the new
            // heights.
            lstPoints.ForEach(e =>
            {
                lstPtCopy.Add(new XYZ(e.X, e.Y, e.Z));
            });

            // The first point sits at the bottom height.
            lstPoints[0] = new XYZ(lstPoints[0].X, lstPoints[0].Y, dBottom);
            double hZ = 0;
            for (int i = 1; i < lstPoints.Count; i += 2)
            {
                double dist = lstPtCopy[i].DistanceTo(lstPtCopy[i - 1]);
                hZ += dist;
                // The end of each run rises by the total run length so far times the slope. In the
                // example, P1 gets 10 × 0.2 = 2 and P3 gets 20 × 0.2 = 4, which equals dTop.
                double nextZ = dBottom + hZ * newSlope;
                lstPoints[i] = new XYZ(lstPoints[i].X, lstPoints[i].Y, nextZ);
            }
            // Each landing start copies the height of the previous run end, which keeps landings
            // level. In the example, P2 gets 2.
            for (int i = 2; i < lstPoints.Count; i += 2)
            {
                lstPoints[i] = new XYZ(lstPoints[i].X, lstPoints[i].Y, lstPoints[i - 1].Z);
            }
            List<CALDEZAModel.Point> points = new List<CALDEZAModel.Point>();
            lstPoints.ForEach(e =>
            {
                // Points are converted to millimetres with the axes swapped, the same as every
                // other exported location.
                points.Add(Utils.XYZ2Point(e,true));
            });           
            // Only the Polygon member of the Location is set. The points form an ordered open
            // polyline; no closing point is added.
            return new CALDEZAModel.Location() { Polygon = new CALDEZAModel.LocationPolygon() { Polygon = new CALDEZAModel.Polygon() { Points = points } } };
        }

        /// <summary>
        /// Chains curves end to start, beginning with the first one. It grows the chain at the head
        /// (a curve ending where the head starts) or at the tail (a curve starting where the tail
        /// ends), and adds one curve per pass. Curves are never reversed to fit, and the input list
        /// is emptied as curves are taken. When no remaining curve connects, the loop stops, and
        /// the curves still left are not in the result.
        /// </summary>
        public static List<Curve> SortCurves(List<Curve> lstCurves)
        {
            // 将曲线按照首尾依次排列
            if (lstCurves == null || lstCurves.Count == 0)
                return new List<Curve>();
            List<Curve> lstSorted = new List<Curve>();
            // Both ends start at the same first curve, so the chain can grow in either direction
            // from it.
            Curve tailCurve = lstCurves[0];
            Curve headCurve = lstCurves[0];
            lstCurves.RemoveAt(0);
            lstSorted.Add(tailCurve);
            while (lstCurves.Count > 0)
            {
                bool bFind = false;
                for (int i = 0; i < lstCurves.Count; i++)
                {
                    // IsAlmostEqualTo compares within Revit's tolerance, so small gaps between
                    // sketch lines still connect.
                    if (headCurve.GetEndPoint(0).IsAlmostEqualTo(lstCurves[i].GetEndPoint(1)))
                    {
                        headCurve = lstCurves[i];
                        lstCurves.RemoveAt(i);
                        lstSorted.Insert(0, headCurve);
                        bFind = true;
                        break;
                    }
                    else if (tailCurve.GetEndPoint(1).IsAlmostEqualTo(lstCurves[i].GetEndPoint(0)))
                    {
                        tailCurve = lstCurves[i];
                        lstCurves.RemoveAt(i);
                        lstSorted.Add(tailCurve);
                        bFind = true;
                        break;
                    }
                }
                // With no connecting curve found, the chain is complete. The curves still left
                // over are not part of the result.
                if (bFind == false)
                {
                    break;
                }
            }
            return lstSorted;
        }
    }
}
