using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using QuavoRia.Models;

namespace QuavoRia
{
    /// <summary>
    ///    刷新图元基本属性
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    class AddParameter : IExternalCommand
    {
        private List<String> arrParameterTypePrefix;
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        { 
            arrParameterTypePrefix = new List<String>();
            arrParameterTypePrefix.Add("HVAC");
            arrParameterTypePrefix.Add("Electrical");
            arrParameterTypePrefix.Add("Piping");

            Autodesk.Revit.ApplicationServices.Application app = commandData.Application.Application;
            Autodesk.Revit.UI.UIDocument activeUiDoc = commandData.Application.ActiveUIDocument;
            Document doc = activeUiDoc.Document;

            System.Collections.IEnumerator iterator = doc.Settings.Categories.GetEnumerator();
            if (Utils.categoryMap == null)
            {
                Utils.categoryMap = new Dictionary<BuiltInCategory, string>();
                while (iterator.MoveNext())
                {
                    Category c = ((Category)iterator.Current);
                    Utils.categoryMap.Add((BuiltInCategory)c.Id.IntegerValue, c.Name);
                }
            }
            AttributeDialog.InitParameterMap();
            // 参数属性配置文件路径
            AttConfigManager mg = new AttConfigManager(activeUiDoc.Document);
            Utils.InitMap();
            app.SharedParametersFilename = AttConfigManager.GetSharedFilePath();

            // 加载参数配置数据: 元素id 参数uuid 参数名 参数类型 参数组类型 是否实例参数 默认值为空 
            List<ElementConfigModel> categorizes = mg.LoadConfig();
            Transaction tAdd = new Transaction(doc, System.Guid.NewGuid().GetHashCode().ToString());
            tAdd.Start();
            int index = 1;
            foreach (var config in categorizes)
            {
                // 创建共享参数文件
                using var file = CreateSharedParamterFile(app.SharedParametersFilename, index, config.categoryName);
                CategorySet categorySet = new CategorySet();
                KeyValuePair<BuiltInCategory, String> Keyvalue = Utils.categoryMap.First(c => { return c.Value.Equals(config.categoryName); });;
                Category category = doc.Settings.Categories[Keyvalue.Key];
                categorySet.Insert(category);
                 
                // 创建共享参数
                List<ParamterModel> attList = config.attList;
                foreach (ParamterModel att in attList)
                {
                    AddSharedParameter(file, att.uuid, att.attName, Utils.typeMap[att.type], index);
                }
                file.Flush();
                file.Close();

                // 往类别内插入参数
                var definitions = app.OpenSharedParameterFile().Groups[config.categoryName].Definitions;
                foreach (ExternalDefinition d in definitions)
                {
                    ParamterModel pm = attList.Find(att => {
                        return att.attName.Equals(d.Name);
                        });
                    BuiltInParameterGroup group = pm.groupType;
                    bool instance = pm.bInstance;
                    ElementBinding eb = null;
                    if (instance) {
                        eb = app.Create.NewInstanceBinding(categorySet);
                    }else {
                        eb = app.Create.NewTypeBinding(categorySet);
                    }
                    if (doc.ParameterBindings.Contains(d)) {
                        doc.ParameterBindings.Remove(d);
                    }
                    if (!doc.ParameterBindings.Insert(d, eb, group)) // 插入参数到类别
                    {
                        throw new Exception("Failed to bind definition to category");
                    }
                }
            }
            tAdd.Commit();

            Transaction tSet = new Transaction(doc, System.Guid.NewGuid().GetHashCode().ToString());
            tSet.Start();
            foreach (var config in categorizes)
            {
                using var file = CreateSharedParamterFile(app.SharedParametersFilename, index, config.categoryName);
                CategorySet categorySet = new CategorySet();
                KeyValuePair<BuiltInCategory, string> kv = Utils.categoryMap.First(
                   c => { return c.Value.Equals(config.categoryName); }); ;
                Category category = doc.Settings.Categories[kv.Key];
                categorySet.Insert(category);

                List<ParamterModel> attList = config.attList;
                // 创建共享参数文件
                foreach (ParamterModel att in attList)
                {
                    AddSharedParameter(file, att.uuid, att.attName, Utils.typeMap[att.type], index);
                }
                file.Flush();
                file.Close();

                var definitions = app.OpenSharedParameterFile().Groups[config.categoryName].Definitions;

                var list = new FilteredElementCollector(doc).OfCategory(kv.Key).WhereElementIsNotElementType().ToElements().ToList();
                foreach (var element in list)
                {
                    if (element.GroupId ==null || element.GroupId ==ElementId.InvalidElementId )
                    {
                        var defEnum = definitions.GetEnumerator();
                        List<string> setNames = new List<string>();
                        while (defEnum.MoveNext())
                        {
                            Definition def = defEnum.Current;
                            ParamterModel pm = attList.Find(att => { return att.attName.Equals(def.Name); });
                            if (pm != null && !pm.defaultValue.Equals(""))
                            {
                                if (pm.bInstance)
                                {
                                    Parameter attribute = element.get_Parameter(def);
                                    if (attribute != null && !attribute.IsReadOnly)
                                    {
                                        if (AttributeDialog.arrBoolType.Contains(def.ParameterType))
                                        {
                                            if (pm.defaultValue.Equals(false))
                                            {
                                                attribute.Set(0);
                                            }
                                            else
                                            {
                                                attribute.Set(1);
                                            }
                                        }
                                        else if (attribute.StorageType == StorageType.Double)
                                        {
                                            double val = Convert.ToDouble(pm.defaultValue);
                                            double cVal = Utils.ConvertDoubleValue(doc, val, def.ParameterType);
                                            attribute.Set(cVal);
                                        }
                                        else if (attribute.StorageType == StorageType.Integer)
                                        {
                                            int val = Convert.ToInt32(pm.defaultValue);
                                            attribute.Set(val);
                                        }
                                        else
                                        {
                                            attribute.Set(pm.defaultValue.ToString());
                                        }
                                    }
                                }
                                else {
                                    if (!setNames.Contains(def.Name)) {
                                        var typeids = element.GetValidTypes().ToList();
                                        foreach (var typeId in typeids)
                                        {
                                            var typeElement = doc.GetElement(typeId);
                                            Parameter attribute = typeElement.get_Parameter(def);
                                            if (attribute != null && !attribute.IsReadOnly)
                                            {
                                                if (AttributeDialog.arrBoolType.Contains(def.ParameterType))
                                                {
                                                    if (pm.defaultValue.Equals(false))
                                                    {
                                                        attribute.Set(0);
                                                    }
                                                    else
                                                    {
                                                        attribute.Set(1);
                                                    }
                                                }
                                                else if (attribute.StorageType == StorageType.Double)
                                                {
                                                    double val = Convert.ToDouble(pm.defaultValue);
                                                    double cVal = Utils.ConvertDoubleValue(doc, val, def.ParameterType);
                                                    attribute.Set(cVal);
                                                }
                                                else if (attribute.StorageType == StorageType.Integer)
                                                {
                                                    int val = Convert.ToInt32(pm.defaultValue);
                                                    attribute.Set(val);
                                                }
                                                else
                                                {
                                                    attribute.Set(pm.defaultValue.ToString());
                                                }
                                            }
                                        }
                                        setNames.Add(def.Name);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            tSet.Commit();

            if (MessageBox.Show("参数设置已经完成，是否保存当前文档?", "提示", MessageBoxButton.OKCancel) == MessageBoxResult.OK) {
                doc.Save();
            }

            return Autodesk.Revit.UI.Result.Succeeded;
        }


        protected void RemoveParameters(UIApplication uiapp, List<ElementConfigModel> configList) { 

            Autodesk.Revit.ApplicationServices.Application app = uiapp.Application;
            UIDocument activeUiDoc = uiapp.ActiveUIDocument;
            Document doc = activeUiDoc.Document;

            Transaction tDel = new Transaction(doc, "1234");
            tDel.Start();
            // 创建共享参数文件
            int index = 1;
            foreach (var config in configList)
            {
                using var file = CreateSharedParamterFile(app.SharedParametersFilename, index, config.categoryName);
                CategorySet categorySet = new CategorySet();
                KeyValuePair<BuiltInCategory, String> Keyvalue = Utils.categoryMap.First(c => { return c.Value.Equals(config.categoryName); });
                Category category = doc.Settings.Categories[Keyvalue.Key];
                categorySet.Insert(category);

                List<ParamterModel> attList = config.attList;
                foreach (ParamterModel att in attList)
                {
                    AddSharedParameter(file, att.uuid, att.attName, Utils.typeMap[att.type], index);
                }
                file.Flush();
                file.Close();
                // 删除类别内参数
                var definitions = app.OpenSharedParameterFile().Groups[config.categoryName].Definitions;
                foreach (ExternalDefinition d in definitions)
                {
                    ParamterModel pm = attList.Find(att => { return att.attName.Equals(d.Name); });
                    BuiltInParameterGroup group = pm.groupType;
                    bool instance = pm.bInstance;

                    if (doc.ParameterBindings.Contains(d))
                    {
                        doc.ParameterBindings.Remove(d);
                    }
                    else {
                        Definition def = findDefineByName(doc.ParameterBindings, d.Name);
                        if (def != null)
                        {
                            doc.ParameterBindings.Remove(def);
                        }
                    }

                }
            }
            tDel.Commit();

        }

        /// <summary>
        /// 创建共享参数文件
        /// </summary>
        /// <param name="strFileName"></param>
        /// <param name="groupid"></param>
        /// <param name="groupname"></param>
        /// <returns></returns>
        public StreamWriter CreateSharedParamterFile(String strFileName, int groupid, String groupname)
        {
            StreamWriter file = new StreamWriter(
              new FileStream(strFileName, System.IO.FileMode.Create), System.Text
                .Encoding.Unicode);
            file.WriteLine("# This is a Revit shared parameter file.");
            file.WriteLine("# Do not edit manually.");
            file.WriteLine("*META\tVERSION\tMINVERSION");
            file.WriteLine("META\t2\t1");
            file.WriteLine("*GROUP\tID\tNAME");
            file.WriteLine(String.Format("GROUP\t{0}\t{1}", groupid, groupname));
            file.WriteLine("*PARAM\tGUID\tNAME\tDATATYPE\tDATACATEGORY\tGROUP\tVISIBLE");
            return file;
        }

        public void AddSharedParameter(StreamWriter file, String guid, String paraName, String dataType, int groupid)
        {
              String formattedType = dataType;
                foreach (String prefix in arrParameterTypePrefix)
                {
                    if (dataType.StartsWith(prefix))
                    {
                        formattedType = String.Format(prefix + "_" + dataType.Substring(prefix.Length));
                        break;
                    }
                }
            formattedType = formattedType.ToUpper();
            file.WriteLine(String.Format("PARAM\t{0}\t{1}\t{2}\t{3}\t1\t1", guid, paraName, formattedType, groupid));
        }


    /// <summary>
    /// 根据键名找到Definition
    /// </summary>
    /// <param name="m"></param>
    /// <param name="name"></param>
    /// <returns></returns>
        public Definition findDefineByName(BindingMap m, String name)
        {
            Definition definition = null;
            DefinitionBindingMapIterator iterator = m.ForwardIterator();
            while (iterator.MoveNext())
            {
                Definition key = iterator.Key;
                if (key.Name.Equals(name))
                {
                    definition = key;
                }
            }
            return definition;
        }

        /// <summary>
        /// 根据键id找到Definition
        /// </summary>
        /// <param name="m"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public Definition findDefineById(BindingMap m, Guid id)
        {
            Definition definition = null;
            DefinitionBindingMapIterator iterator = m.ForwardIterator();
            while (iterator.MoveNext())
            {
                ExternalDefinition key = iterator.Key as ExternalDefinition;
                if (key != null && id.Equals(key.GUID))
                {
                    definition = key;
                }
            }
            return definition;
        }
    }
}
