/*
 * Describes one parameter to configure: name, group, instance or type binding, Revit value type,
 * default and whether it is required. The uuid is its identity for the list operations on the
 * category config.
 */
using System;
using Autodesk.Revit.DB;

namespace QuavoRia.Models
{
    class ParamterModel
    {
        public string uuid;
        public string attName;
        public BuiltInParameterGroup groupType;
        public bool bInstance;
        public ParameterType type;
        public object defaultValue;
        public bool bNecessary;
        public ParamterModel()
        {
            // A fresh GUID string per new model keeps each one distinct when the config list
            // matches by uuid.
            uuid = Guid.NewGuid().ToString();
            attName = "";
            type = Autodesk.Revit.DB.ParameterType.Integer;
            groupType = BuiltInParameterGroup.PG_MATERIALS;
            defaultValue = null;
            bNecessary = true;
            bInstance = false;
        }
        /// <summary>
        /// The copy keeps the same uuid, so it replaces rather than adds beside the original.
        /// </summary>
        public ParamterModel(ParamterModel m)
        {
            uuid = m.uuid;
            attName = m.attName;
            type = m.type;
            groupType = m.groupType;
            // Only the reference is copied, so a mutable default object is shared between the copy
            // and the source.
            defaultValue = m.defaultValue;
            bNecessary = m.bNecessary;
            bInstance = m.bInstance;
        }
        /// <summary>
        /// Builds a model carrying a known uuid; unlike the parameterless constructor, attName
        /// starts as null rather than empty.
        /// </summary>
        public ParamterModel(string uuid)
        {
            this.uuid = uuid;
            attName = null;
            type = Autodesk.Revit.DB.ParameterType.Integer;
            groupType = BuiltInParameterGroup.PG_MATERIALS;
            defaultValue = null;
            bNecessary = true;
            bInstance = false;
        }
    }
}
