// Stand-in for Revit's API (Autodesk.Revit.DB.ExtensibleStorage, Autodesk.Revit.DB.Visual, appearance assets): just what the add-in calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    /// <summary>Schemas live for the session, as in Revit: a GUID can be built only once.</summary>
    public class Schema
    {
        internal static readonly Dictionary<Guid, Schema> s_schemas = new Dictionary<Guid, Schema>();
        internal readonly List<string> m_fields = new List<string>();

        internal Guid GUID { get; set; }
        internal string SchemaName { get; set; }

        public static Schema Lookup(Guid guid)
        {
            Schema s;
            return s_schemas.TryGetValue(guid, out s) ? s : null;
        }
    }

    public class SchemaBuilder
    {
        private readonly Schema m_schema;

        public SchemaBuilder(Guid guid)
        {
            if (Schema.s_schemas.ContainsKey(guid))
            {
                throw new Autodesk.Revit.Exceptions.ArgumentException("A schema with this GUID already exists.");
            }
            m_schema = new Schema { GUID = guid };
        }

        public void SetSchemaName(string name)
        {
            m_schema.SchemaName = name;
        }

        /// <summary>
        /// Only the field name is recorded and its type is ignored, so any type is accepted and
        /// stored values are never checked against it, while Revit rejects types that a simple
        /// field cannot hold.
        /// </summary>
        public void AddSimpleField(string fieldName, Type fieldType)
        {
            m_schema.m_fields.Add(fieldName);
        }

        public Schema Finish()
        {
            Schema.s_schemas[m_schema.GUID] = m_schema;
            return m_schema;
        }
    }

    public class Entity
    {
        internal readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

        internal Entity() { }

        public Entity(Schema schema)
        {
            Schema = schema;
        }

        internal Schema Schema { get; }

        public bool IsValid() => Schema != null;

        /// <summary>
        /// Only the field name is checked; Revit also requires the value's type to match the
        /// field's declared type.
        /// </summary>
        public void Set<FieldType>(string fieldName, FieldType value)
        {
            if (!Schema.m_fields.Contains(fieldName))
            {
                throw new Autodesk.Revit.Exceptions.ArgumentException("No field " + fieldName);
            }
            m_values[fieldName] = value;
        }

        public FieldType Get<FieldType>(string fieldName)
        {
            object v;
            return m_values.TryGetValue(fieldName, out v) ? (FieldType)v : default(FieldType);
        }
    }
}

namespace Autodesk.Revit.DB.Visual
{
    public enum AssetPropertyType
    {
        String, Asset,
    }

    public class AssetProperty
    {
        internal readonly List<AssetProperty> m_connected = new List<AssetProperty>();
        public string Name { get; internal set; }
        public AssetPropertyType Type { get; internal set; }
        public int NumberOfConnectedProperties => m_connected.Count;
        public AssetProperty GetConnectedProperty(int index) => m_connected[index];
    }

    public class AssetPropertyString : AssetProperty
    {
        public string Value { get; set; }
    }

    public class Asset : AssetProperty
    {
        internal readonly List<AssetProperty> m_props = new List<AssetProperty>();
        public int Size => m_props.Count;
        public AssetProperty this[int index] => m_props[index];
    }
}

namespace Autodesk.Revit.DB
{
    public class AppearanceAssetElement : Element
    {
        internal Visual.Asset m_asset = new Visual.Asset { Type = Visual.AssetPropertyType.Asset };
        public Visual.Asset GetRenderingAsset() => m_asset;
    }

    public class LinePatternSegment
    {
        internal LinePatternSegment(double length)
        {
            Length = length;
        }
        public double Length { get; }
    }

    public class LinePattern
    {
        internal List<LinePatternSegment> m_segments;
        public IList<LinePatternSegment> GetSegments() => m_segments.ToList();
    }

    public class LinePatternElement : Element
    {
        internal LinePattern m_pattern;
        public LinePattern GetLinePattern() => m_pattern;
    }
}
