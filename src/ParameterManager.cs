/*
 * Stores and reloads a map from category names to lists of parameter names. The map lives in a
 * JSON file called parameterlist.json, in a subfolder of the user's local AppData folder.
 * SaveConfig writes an array of one-key objects, and LoadConfig reads that same shape back.
 */
namespace QuavoRia
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;


    /// <summary>
    /// Keeps a map of category name to parameter names in parameterlist.json under the local
    /// AppData CALDEZA folder.
    /// </summary>
    class ParameterManager
    {
        private string strConfigPath;
        public ParameterManager()
        {
            strConfigPath = Path.GetTempPath();         // 这里为AppData\Local\Temp\
            // GetTempPath ends in a separator. Without trimming it, GetParent would return Temp
            // itself rather than Local.
            strConfigPath = strConfigPath.TrimEnd('\\');
            DirectoryInfo directoryInfo = Directory.GetParent(strConfigPath);
            strConfigPath = directoryInfo.FullName;     // 为AppData\Local
            strConfigPath += @"\XLBIM";

            if (!Directory.Exists(strConfigPath))
            {
                // The folder is created here so later SaveConfig calls can create the file without
                // checking for it.
                Directory.CreateDirectory(strConfigPath);
            }

            strConfigPath += @"\parameterlist.json";
        }

        /// <summary>
        /// If the file is absent, this returns an empty map. Otherwise it expects an array of
        /// objects that map names to string arrays. For example, [{"Walls":["Mark","Comments"]}]
        /// gives Walls → [Mark, Comments].
        /// </summary>
        public Dictionary<string, List<string>> LoadConfig()
        {
            Dictionary<string, List<string>> mapParams = new Dictionary<string, List<string>>();
            if (!File.Exists(strConfigPath))
            {
                return mapParams;
            }

            TextReader textReader = new StringReader(File.ReadAllText(strConfigPath));
            var jsonArray = JArray.Load(new JsonTextReader(textReader));
            int nCount = jsonArray.Count;
            for (int i = 0; i < nCount; i++)
            {
                foreach (var category in jsonArray[i].ToObject<JObject>())
                {
                    var categoryKey = category.Key;
                    var attributes = category.Value.ToObject<JArray>();
                    int nAttributeCount = attributes.Count;
                    List<string> lstParamNames = new List<string>();
                    for (int j = 0; j < nAttributeCount; j++)
                    {
                        lstParamNames.Add(attributes[j].ToString());
                    }
                    // Dictionary.Add throws if the same category name appears twice in the file,
                    // even in separate objects.
                    mapParams.Add(categoryKey, lstParamNames);
                }
            }
            textReader.Close();

            return mapParams;
        }

        public void SaveConfig(Dictionary<string, List<string>> mapParams)
        {
            // File.CreateText replaces any existing file, so the whole map is rewritten each time.
            JsonTextWriter writer = new JsonTextWriter(File.CreateText(strConfigPath));
            var enumerator = mapParams.GetEnumerator();
            JArray outputArray = new JArray();
            while (enumerator.MoveNext())
            {
                JObject obj = new JObject();
                JArray attributeArray = new JArray();
                foreach (var strParamName in enumerator.Current.Value)
                {
                    attributeArray.Add(strParamName);
                }
                // Each entry becomes its own single-key object, which is the shape LoadConfig
                // reads back.
                obj[enumerator.Current.Key] = attributeArray;
                outputArray.Add(obj);
            }
            outputArray.WriteTo(writer);

            writer.Close();
        }// END SaveConfig       



    }
}
