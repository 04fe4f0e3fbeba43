/*
 * Reads and writes the XML configuration that lists, for each Revit category, the custom
 * parameters to create: uuid, name, data type, parameter group, instance or type binding, whether
 * required, and a default value. LoadConfig turns each child of the root into an
 * ElementConfigModel whose children become ParamterModel objects, resolving the type and group
 * strings back through the Utils maps, and SaveConfig writes the same shape back. The two path
 * helpers fix where the config lives, beside the add-ins, and where the temporary shared-parameter
 * text file that AddParameter rewrites per category is kept.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using QuavoRia.Models;

namespace QuavoRia
{
    /// <summary>
    ///     自定义参数管理
    /// </summary>
    class AttConfigManager
    {
        private readonly Document m_doc;
        public string strConfigPath;    // 参数属性配置文件路径
        /// <summary>
        /// Filled from the static GetSharedFilePath, so it is the same file AddParameter assigns to
        /// SharedParametersFilename.
        /// </summary>
        public String strSharedParamFile;    // 共享参数临时文件

        /// <summary>
        /// Both lookup maps are initialised here because LoadConfig resolves the type and group
        /// attribute strings through them.
        /// </summary>
        public AttConfigManager(Document document)
        {
            m_doc = document;
            Utils.InitMap();
            AttributeDialog.InitParameterMap();
            // Both paths are fixed when the manager is built, and working out the shared path also
            // creates its folder if it is missing.
            strConfigPath = GetConfigPath();
            strSharedParamFile = GetSharedFilePath();
        }

        /// <summary>
        ///     加载图元属性的配置文件
        /// </summary>
        public List<ElementConfigModel> LoadConfig()
        {
            List<ElementConfigModel> elementConfigList = new List<ElementConfigModel>();
            // A missing config is not an error: callers get an empty list and so have no
            // categories to process.
            if (!File.Exists(strConfigPath))
            {
                return elementConfigList;
            }
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, no external DTDs or entities are fetched while the file loads.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(strConfigPath);
            XmlElement root = xmlDoc.DocumentElement;
            if (root == null)
            {
                // This path returns null rather than an empty list.
                return null;
            }
            // Every child of the root is read as one category, whatever its element name; its name
            // attribute has to match a category name for the lookups in AddParameter.
            foreach (XmlElement el in root)
            {
                String strCategoryName = el.GetAttribute("name");
                ElementConfigModel model = new ElementConfigModel();
                model.categoryName = strCategoryName;
                foreach (XmlElement childEl in el)
                {
                    // GetAttribute returns an empty string, not null, for an absent attribute, so
                    // a missing uuid or attname becomes empty.
                    ParamterModel param = new ParamterModel(childEl.GetAttribute("uuid"));
                    param.attName = childEl.GetAttribute("attname");
                    string strType = childEl.GetAttribute("type");
                    // First throws InvalidOperationException when the type string matches no value
                    // in Utils.typeMap, so one unknown type aborts the whole load; the same holds
                    // for grouptype below.
                    KeyValuePair<ParameterType, string> kpta = Utils.typeMap.First(
                       t => { return strType.Equals(t.Value); });
                    param.type = kpta.Key;
                    string strgrouptype = childEl.GetAttribute("grouptype");
                    KeyValuePair<BuiltInParameterGroup, string> kpgm = Utils.typeGroupMap.
                        First(t => { return strgrouptype.Equals(t.Value); });
                    param.groupType = kpgm.Key;
                    // Only the exact string "1" counts as true; "true" or a missing attribute
                    // gives false.
                    param.bInstance = childEl.GetAttribute("instance").Equals("1") ? true : false;
                    param.bNecessary = childEl.GetAttribute("necessary").Equals("1") ? true : false;
                    string strDefaultValue = childEl.GetAttribute("defaultvalue");
                    // defaultValue ends up as an int, double, bool or string, depending on which
                    // type list holds the parameter type; for an int type, "" gives 0, "12" gives
                    // 12, and "abc" makes Convert.ToInt32 throw FormatException.
                    if (AttributeDialog.arrIntType.Contains(param.type))
                    {
                        if (strDefaultValue.Equals(""))
                        {
                            param.defaultValue = 0;
                        }
                        else
                        {
                            param.defaultValue = Convert.ToInt32(strDefaultValue);
                        }
                    }
                    else if (AttributeDialog.arrDoubleType.Contains(param.type))
                    {
                        if (strDefaultValue.Equals(""))
                        {
                            param.defaultValue = 0.0;
                        }
                        else
                        {
                            // Parsed under the current culture, the same culture SaveConfig uses
                            // to write doubles.
                            param.defaultValue = Convert.ToDouble(strDefaultValue);
                        }
                    }
                    else if (AttributeDialog.arrBoolType.Contains(param.type))
                    {
                        // Any value other than "1", including an empty one, yields false.
                        param.defaultValue = strDefaultValue.Equals("1");
                    } 
                    else
                    {
                        param.defaultValue = strDefaultValue;
                    }
                    model.AddAttribute(param);
                }
                elementConfigList.Add(model);
            }
            return elementConfigList;
        }

        //
        // 摘要: 保存参数配置信息 包括组合名称，参数名称，参数类型
        // 参数列表: elementConfigList: 参数配置列表
        public void SaveConfig(List<ElementConfigModel> elementConfigList)
        {
            //创建XmlDocument类的实例  
            XmlDocument xmlDoc = new XmlDocument();
            //创建xml文件声明  
            XmlDeclaration dec = xmlDoc.CreateXmlDeclaration("1.0", "gb2312", null);
            xmlDoc.AppendChild(dec);
            //创建xml元素  
            XmlElement root = xmlDoc.CreateElement("root");
            xmlDoc.AppendChild(root);
            //写入多个节点    
            int cnt = elementConfigList.Count;
            for (int i = 0; i < cnt; i++)
            {
                ElementConfigModel elementConfig = elementConfigList[i];
                XmlElement el = xmlDoc.CreateElement("element");
                el.SetAttribute("name", elementConfig.categoryName);
                List<ParamterModel> arrAttribute = elementConfig.attList;
                // A category whose attList is null is left out of the saved file entirely instead
                // of being written as an empty element.
                if (arrAttribute != null)
                {
                    for (int k = 0; k < arrAttribute.Count; k++)
                    {
                        ParamterModel baseParams = arrAttribute[k];
                        XmlElement records = xmlDoc.CreateElement("param");
                        records.SetAttribute("uuid", baseParams.uuid);
                        records.SetAttribute("attname", baseParams.attName);
                        // Indexing the maps throws KeyNotFoundException for a type or group that
                        // is not in them.
                        records.SetAttribute("type", Utils.typeMap[baseParams.type]);
                        records.SetAttribute("grouptype", Utils.typeGroupMap[baseParams.groupType]);
                        records.SetAttribute("instance", baseParams.bInstance ? "1" : "0");
                        records.SetAttribute("necessary", baseParams.bNecessary ? "1" : "0");
                        // Convert.ToString uses the current culture, so doubles round-trip through
                        // LoadConfig only under the same culture.
                        records.SetAttribute("defaultvalue", baseParams.defaultValue is bool b ? (b ? "1" : "0") : Convert.ToString(baseParams.defaultValue));
                        el.AppendChild(records);
                    }
                    root.AppendChild(el);
                }
            }
            // Overwrites the config in the add-ins folder; Save throws if that QuavoRia folder
            // does not exist.
            xmlDoc.Save(strConfigPath);
        }

        /// <summary>
        ///     获取自定义配置文件路径
        /// </summary>
        /// <returns></returns>
        public string GetConfigPath()
        {
            // One path for every user of this Revit install; ImportConfigCommand and
            // ExportConfigCommand copy to and from it.
            return Path.Combine(m_doc.Application.AllUsersAddinsLocation, "QuavoRia", "revitElementAttConfig.xml");
        }

        public static String GetSharedFilePath()
        {
            String sharedFilePath;
            sharedFilePath = Path.GetTempPath();
            sharedFilePath = sharedFilePath.TrimEnd(new char[] { '\\' }); //末尾不能有\，否则会出错
            // Without the separator, GetParent of "...\Temp" gives the folder above Temp.
            sharedFilePath = Directory.GetParent(sharedFilePath).FullName;
            sharedFilePath = sharedFilePath + "\\CALDEZA";
            if (!Directory.Exists(sharedFilePath))
            {
                Directory.CreateDirectory(sharedFilePath); //创建目录
            }
            sharedFilePath = sharedFilePath + "\\SharedParameter.txt";
            return sharedFilePath;
        }

    }
}
