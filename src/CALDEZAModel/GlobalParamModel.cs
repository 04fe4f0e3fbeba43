using System.Collections.Generic;
using Newtonsoft.Json;

namespace CALDEZAModel
{
    /// <summary>
    /// Kind of a global attribute. The basic panel and the electric panel spell the same kinds
    /// differently, so each kind has both names.
    /// </summary>
    public enum ParameterType
    {
        TYPE_TEXT = 0,
        String = TYPE_TEXT,
        TYPE_BOOLEAN = 1,
        Boolean = TYPE_BOOLEAN,
        TYPE_INTERGER = 2,
        Int = TYPE_INTERGER,
        TYPE_LENGTH = 3,
        Length = TYPE_LENGTH,
        Height = 4,
        TYPE_TIME = 5,
        TYPE_ELECTRICAL_POTENTIAL = 6
    }

    /// <summary>
    /// A node of the global attribute tree. A group's Val is the list of its children, a leaf's
    /// Val is its value (string, bool, int or double).
    /// </summary>
    public class GlobalParamModel
    {
        public GlobalParamModel()
        {
        }

        public GlobalParamModel(GlobalParamModel parent)
        {
            Parent = parent;
        }

        [JsonIgnore]
        public GlobalParamModel Parent { get; }

        public string name { get; set; }
        public ParameterType type { get; set; }
        [JsonProperty(TypeNameHandling = TypeNameHandling.None)]
        public object Val { get; set; }
        public string unitname { get; set; }

        /// <summary>
        /// Appends every leaf below this node to list, depth first.
        /// </summary>
        public void getChildList(ref List<GlobalParamModel> list)
        {
            List<GlobalParamModel> children = Val as List<GlobalParamModel>;
            if (children == null) return;
            foreach (var child in children)
            {
                if (child.Val is List<GlobalParamModel>)
                {
                    child.getChildList(ref list);
                }
                else
                {
                    list.Add(child);
                }
            }
        }
    }
}
