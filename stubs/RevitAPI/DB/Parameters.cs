// Stand-in for Revit's API (Autodesk.Revit.DB parameters, definitions, bindings, global parameters): just what the add-in calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Parameter
    {
        internal object m_value;

        internal Parameter(Element element, Definition definition, StorageType storageType)
        {
            Element = element;
            Definition = definition;
            StorageType = storageType;
        }

        internal Element Element { get; }
        public Definition Definition { get; }
        public StorageType StorageType { get; }
        public bool IsReadOnly { get; internal set; }

        public string AsString() => StorageType == StorageType.String ? m_value as string : null;
        public int AsInteger() => m_value is int i ? i : 0;
        public double AsDouble() => m_value is double d ? d : (m_value is int i ? i : 0);
        public ElementId AsElementId() => m_value as ElementId ?? ElementId.InvalidElementId;

        /// <summary>The value as shown in a Chinese Revit: numbers in the document's display unit.</summary>
        public string AsValueString()
        {
            if (m_value == null) return null;
            switch (StorageType)
            {
                case StorageType.Integer:
                    if (Definition.ParameterType == ParameterType.YesNo) return AsInteger() != 0 ? "是" : "否";
                    return AsInteger().ToString();
                case StorageType.Double:
                    double v = AsDouble();
                    UnitType? ut = Units.UnitTypeOf(Definition.ParameterType);
                    if (ut != null && Element.Document != null)
                    {
                        v = Units.ToDisplay(v, Element.Document.GetUnits().GetFormatOptions(ut.Value).DisplayUnits);
                    }
                    return Math.Round(v, 3).ToString(CultureInfo.InvariantCulture);
                case StorageType.ElementId:
                    Element e = Element.Document?.GetElement(AsElementId());
                    return e != null ? e.Name : "";
                default:
                    return m_value as string;
            }
        }

        public bool Set(int value) => SetValue(StorageType == StorageType.Double ? (object)(double)value : value);
        public bool Set(double value) => SetValue(StorageType == StorageType.Integer ? (object)(int)value : value);
        public bool Set(string value) => SetValue(value);

        private bool SetValue(object value)
        {
            if (IsReadOnly) return false;
            object old = m_value;
            m_value = value;
            Element.Document?.Record(() => m_value = old);
            return true;
        }

        internal static StorageType StorageOf(ParameterType type)
        {
            switch (type)
            {
                case ParameterType.Text:
                case ParameterType.URL:
                case ParameterType.MultilineText:
                case ParameterType.LoadClassification:
                case ParameterType.ReinforcementCover:
                case ParameterType.PipeSize:
                case ParameterType.PipeDimension:
                case ParameterType.HVACDuctSize:
                case ParameterType.SectionDimension:
                case ParameterType.SectionProperty:
                case ParameterType.ElectricalConduitSize:
                case ParameterType.Invalid:
                    return StorageType.String;
                case ParameterType.Integer:
                case ParameterType.YesNo:
                case ParameterType.NumberOfPoles:
                    return StorageType.Integer;
                case ParameterType.Material:
                case ParameterType.FamilyType:
                    return StorageType.ElementId;
                default:
                    return StorageType.Double;
            }
        }
    }

    public class ParameterMap : IEnumerable<Parameter>
    {
        private readonly List<Parameter> m_items = new List<Parameter>();
        internal ParameterMap(IEnumerable<Parameter> items)
        {
            foreach (var p in items)
            {
                if (!Contains(p.Definition.Name)) m_items.Add(p);
            }
        }
        public bool Contains(string key) => m_items.Any(p => p.Definition.Name == key);
        public Parameter this[string key]
        {
            get
            {
                Parameter p = m_items.FirstOrDefault(x => x.Definition.Name == key);
                if (p == null) throw new KeyNotFoundException(key);
                return p;
            }
        }
        public IEnumerator<Parameter> GetEnumerator() => m_items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => m_items.GetEnumerator();
    }

    public class Definition
    {
        internal Definition()
        {
        }
        public string Name { get; internal set; }
        public ParameterType ParameterType { get; internal set; }
    }

    public class ExternalDefinition : Definition
    {
        public Guid GUID { get; internal set; }
    }

    /// <summary>The document's definition of a bound parameter, shared or not, as the binding map hands out its keys.</summary>
    public class InternalDefinition : Definition
    {
        internal Definition m_source;
        public ElementId Id { get; internal set; }
    }

    public class ParameterElement : Element
    {
    }

    public class SharedParameterElement : ParameterElement
    {
    }

    public class Definitions : IEnumerable<Definition>
    {
        internal readonly List<Definition> m_items = new List<Definition>();
        public IEnumerator<Definition> GetEnumerator() => m_items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => m_items.GetEnumerator();
    }

    public class DefinitionGroup
    {
        internal string Name { get; set; }
        public Definitions Definitions { get; } = new Definitions();
    }

    public class DefinitionGroups : IEnumerable<DefinitionGroup>
    {
        internal readonly List<DefinitionGroup> m_items = new List<DefinitionGroup>();
        public DefinitionGroup this[string name] => m_items.FirstOrDefault(g => g.Name == name);
        public IEnumerator<DefinitionGroup> GetEnumerator() => m_items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => m_items.GetEnumerator();
    }

    /// <summary>A shared parameter file as the add-in writes it: tab-separated GROUP and PARAM lines.</summary>
    public class DefinitionFile
    {
        public DefinitionGroups Groups { get; } = new DefinitionGroups();

        /// <summary>
        /// Of each PARAM line, this stub keeps only the GUID, name, type and group. Revit's
        /// ExternalDefinition also carries the line's visibility and description, which are not
        /// read here.
        /// </summary>
        internal static DefinitionFile Read(string path)
        {
            var file = new DefinitionFile();
            var ids = new Dictionary<string, DefinitionGroup>();
            foreach (string line in File.ReadAllLines(path))
            {
                string[] f = line.Split('\t');
                if (f[0] == "GROUP" && f.Length >= 3)
                {
                    var g = new DefinitionGroup { Name = f[2] };
                    ids[f[1]] = g;
                    file.Groups.m_items.Add(g);
                }
                else if (f[0] == "PARAM" && f.Length >= 5)
                {
                    DefinitionGroup g;
                    if (!ids.TryGetValue(f[4], out g)) continue;
                    string type = f[3].Replace("_", "");
                    var pt = Enum.GetValues(typeof(ParameterType)).Cast<ParameterType>()
                        .FirstOrDefault(t => string.Equals(t.ToString(), type, StringComparison.OrdinalIgnoreCase));
                    g.Definitions.m_items.Add(new ExternalDefinition
                    {
                        GUID = new Guid(f[1]), Name = f[2], ParameterType = pt,
                    });
                }
            }
            return file;
        }
    }

    public class CategorySet : IEnumerable<Category>
    {
        private readonly List<Category> m_items = new List<Category>();
        public bool Insert(Category category)
        {
            if (category == null || Contains(category)) return false;
            m_items.Add(category);
            return true;
        }
        public bool Contains(Category category) => m_items.Any(c => c.Id == category.Id);
        public IEnumerator<Category> GetEnumerator() => m_items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => m_items.GetEnumerator();
    }

    public abstract class Binding
    {
    }

    public abstract class ElementBinding : Binding
    {
        public CategorySet Categories { get; internal set; }
    }

    public class InstanceBinding : ElementBinding
    {
        internal InstanceBinding(CategorySet categories)
        {
            Categories = categories;
        }
    }

    public class TypeBinding : ElementBinding
    {
        internal TypeBinding(CategorySet categories)
        {
            Categories = categories;
        }
    }

    /// <summary>
    /// Project and shared parameters bound to categories. Inserting gives every element (instance binding) or
    /// type (type binding) of the categories the parameter, empty; removing takes it away again.
    /// </summary>
    public class BindingMap
    {
        private readonly Document m_doc;
        internal readonly List<KeyValuePair<Definition, Binding>> m_items = new List<KeyValuePair<Definition, Binding>>();

        internal BindingMap(Document doc)
        {
            m_doc = doc;
        }

        private int IndexOf(Definition d) => m_items.FindIndex(kv => Same(kv.Key, d));

        private static bool Same(Definition a, Definition b)
        {
            a = (a as InternalDefinition)?.m_source ?? a;
            b = (b as InternalDefinition)?.m_source ?? b;
            if (a is ExternalDefinition ea && b is ExternalDefinition eb) return ea.GUID == eb.GUID;
            return a == b || (!(a is ExternalDefinition) && !(b is ExternalDefinition) && a.Name == b.Name);
        }

        public bool Contains(Definition key) => IndexOf(key) >= 0;

        /// <summary>
        /// The parameterGroup argument is ignored in this stub. Revit places the bound parameter in
        /// that group.
        /// </summary>
        public bool Insert(Definition key, Binding item, BuiltInParameterGroup parameterGroup)
        {
            if (Contains(key)) return false;
            var kv = new KeyValuePair<Definition, Binding>(key, item);
            m_items.Add(kv);
            var added = new List<Parameter>();
            var eb = item as ElementBinding;
            foreach (Element e in m_doc.Elements)
            {
                if (e.Category == null || !eb.Categories.Contains(e.Category)) continue;
                if ((e is ElementType) != (item is TypeBinding)) continue;
                if (e.get_Parameter(key) != null) continue;
                added.Add(e.AddParameter(key, Parameter.StorageOf(key.ParameterType)));
            }
            m_doc.Record(() =>
            {
                m_items.Remove(kv);
                added.ForEach(p => p.Element.m_params.Remove(p));
            });
            return true;
        }

        public bool Remove(Definition key)
        {
            int i = IndexOf(key);
            if (i < 0) return false;
            var kv = m_items[i];
            m_items.RemoveAt(i);
            var removed = new List<KeyValuePair<int, Parameter>>();
            foreach (Element e in m_doc.Elements)
            {
                int j = e.m_params.FindIndex(p => Same(p.Definition, kv.Key));
                if (j < 0) continue;
                removed.Add(new KeyValuePair<int, Parameter>(j, e.m_params[j]));
                e.m_params.RemoveAt(j);
            }
            m_doc.Record(() =>
            {
                m_items.Insert(i, kv);
                removed.ForEach(r => r.Value.Element.m_params.Insert(r.Key, r.Value));
            });
            return true;
        }

        /// <summary>Hands out each key as the document's definition, whose parameter element (shared or not) is made once.</summary>
        public DefinitionBindingMapIterator ForwardIterator() => new DefinitionBindingMapIterator(m_items.Select(kv =>
            new KeyValuePair<Definition, Binding>(Internal(kv.Key), kv.Value)).ToList());

        private readonly Dictionary<Definition, InternalDefinition> m_internal = new Dictionary<Definition, InternalDefinition>();

        private InternalDefinition Internal(Definition d)
        {
            InternalDefinition i;
            if (m_internal.TryGetValue(d, out i) && m_doc.GetElement(i.Id) != null) return i;
            Element pe = d is ExternalDefinition ? new SharedParameterElement() : new ParameterElement();
            pe.Name = d.Name;
            m_doc.AddElement(pe);
            return m_internal[d] = new InternalDefinition { Name = d.Name, ParameterType = d.ParameterType, m_source = d, Id = pe.Id };
        }
    }

    public class DefinitionBindingMapIterator
    {
        private readonly List<KeyValuePair<Definition, Binding>> m_items;
        private int m_pos = -1;
        internal DefinitionBindingMapIterator(List<KeyValuePair<Definition, Binding>> items)
        {
            m_items = items;
        }
        public bool MoveNext() => ++m_pos < m_items.Count;
        public Definition Key => m_items[m_pos].Key;
        public object Current => m_items[m_pos].Value;
    }

    public abstract class ParameterValue
    {
        internal object m_value;

        /// <summary>The value kept in the storage of the type: 0, 0.0 or "" for none.</summary>
        internal static ParameterValue Of(ParameterType type, object value)
        {
            StorageType st = Parameter.StorageOf(type);
            // Types stored as ElementId, such as Material or FamilyType, end up as a
            // StringParameterValue here. Revit holds those values in an ElementIdParameterValue.
            return st == StorageType.Integer ? new IntegerParameterValue(Convert.ToInt32(value)) : st == StorageType.Double
                ? new DoubleParameterValue(Convert.ToDouble(value)) : (ParameterValue)new StringParameterValue(Convert.ToString(value));
        }
    }

    public class IntegerParameterValue : ParameterValue
    {
        public IntegerParameterValue(int value)
        {
            m_value = value;
        }
        public int Value => (int)m_value;
    }

    public class DoubleParameterValue : ParameterValue
    {
        public DoubleParameterValue(double value)
        {
            m_value = value;
        }
        public double Value => (double)m_value;
    }

    public class StringParameterValue : ParameterValue
    {
        public StringParameterValue(string value)
        {
            m_value = value;
        }
        public string Value => (string)m_value;
    }

    public class GlobalParameter : Element
    {
        internal Definition m_definition;
        internal ParameterValue m_value;

        public Definition GetDefinition() => m_definition;
        public ParameterValue GetValue() => m_value;

        public void SetValue(ParameterValue value)
        {
            ParameterValue old = m_value;
            m_value = value;
            Document?.Record(() => m_value = old);
        }

        /// <summary>
        /// No name check is made in this stub, so a second global parameter with the same name is
        /// added alongside the first. Revit's Create rejects a name already in use.
        /// </summary>
        public static GlobalParameter Create(Document document, string name, ParameterType datatype)
        {
            var gp = new GlobalParameter { Name = name, m_definition = new Definition { Name = name, ParameterType = datatype } };
            gp.m_value = ParameterValue.Of(datatype, null);
            document.AddElement(gp);
            return gp;
        }
    }

    public static class GlobalParametersManager
    {
        public static ElementId FindByName(Document document, string name)
        {
            Element gp = document.Elements.FirstOrDefault(e => e is GlobalParameter && e.Name == name);
            return gp?.Id ?? ElementId.InvalidElementId;
        }
    }
}
