/*
 * Declares the shapes written to the exported model file. The root holds metadata, geometry
 * buffers, materials and an object tree whose nodes refer to geometries and materials by uuid. It
 * also holds the texts and view frame of a 2D export and the global attribute trees of a 3D
 * export. The classes only hold data: the exporter fills them and Newtonsoft.Json serializes them.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CALDEZAModel
{
    /// <summary>
    /// A model in the three.js JSON object format: metadata, geometries, materials and the object
    /// tree, plus the texts and the view of a 2D export and the global attributes of a 3D export.
    /// </summary>
    public class Json4ThreeModel
    {
        public MetadataModel metadata { get; set; }
        public List<GeometryModel> geometries { get; set; }
        public List<MaterialModel> materials { get; set; }
        /// <summary>
        /// "object" is a C# keyword, so the property is named obj and renamed back to "object" for
        /// JSON.
        /// </summary>
        [JsonProperty("object")]
        public ObjectModel obj { get; set; }
        public List<TextModel> texts { get; set; }
        public ViewModel view { get; set; }
        /// <summary>
        /// The 3D export puts two trees here, the basic attributes first and the electric ones
        /// second.
        /// </summary>
        public List<GlobalParamModel> globalParams { get; set; }
    }

    public class MetadataModel
    {
        public double version { get; set; }
        public string type { get; set; }
    }

    public static class Constant
    {
        /// <summary>
        /// A single shared instance. Every model that points at it refers to the same object, so
        /// changing its fields changes them for every export.
        /// </summary>
        public static readonly MetadataModel Metadata = new MetadataModel()
        {
            version = 4.5,
            type = "Object"
        };
    }

    public class ObjectModel
    {
        public string uuid { get; set; }
        public string name { get; set; }
        public string type { get; set; }
        /// <summary>
        /// Uuid of an entry in the root's geometries list.
        /// </summary>
        public string geometry { get; set; }
        /// <summary>
        /// Uuid of an entry in the root's materials list. The 3D export gives an element one mesh
        /// child per material.
        /// </summary>
        public string material { get; set; }
        public List<ObjectModel> children { get; set; }
        public Dictionary<string, string> userData { get; set; }
        public Location location { get; set; }
        public List<string> releatedObj { get; set; }
    }

    public class GeometryModel
    {
        public string uuid { get; set; }
        public string type { get; set; }
        public GeometryDataModel data { get; set; }
    }

    public class GeometryDataModel
    {
        public AttributeModel attributes { get; set; }
        /// <summary>
        /// Three vertex numbers per triangle, each an offset into the position buffer. For example,
        /// the facet 0,1,2 of a polymesh appended after 4 earlier vertices is stored as 4,5,6.
        /// </summary>
        public GeometryBasicModel index { get; set; }
    }

    public class AttributeModel
    {
        public GeometryBasicModel position { get; set; }
        public GeometryBasicModel normal { get; set; }
        public GeometryBasicModel uv { get; set; }
        public GeometryBasicModel lineDistance { get; set; }
    }

    public class GeometryBasicModel
    {
        /// <summary>
        /// Number of values per vertex: 3 for position and normal, 2 for uv, 1 for index. A
        /// triangle's three positions therefore take 9 values.
        /// </summary>
        public int itemSize { get; set; }
        /// <summary>
        /// Name of the typed array that the reader builds from array, such as "Float32Array" or
        /// "Uint32Array".
        /// </summary>
        public string type { get; set; }
        /// <summary>
        /// All buffers are held as doubles, including the whole-number indices.
        /// </summary>
        public List<double> array { get; set; }
        public bool normalized { get; set; }
    }

    public class MaterialModel
    {
        public string uuid { get; set; }
        public string name { get; set; }
        public string type { get; set; }
        public int color { get; set; }
        public double? opacity { get; set; }
        public bool? transparent { get; set; }
        /// <summary>
        /// File name of the texture image, which lies beside the model in the package.
        /// </summary>
        public string map { get; set; }
        /// <summary>
        /// The 3D export's mesh materials leave uniforms and the two shaders unset.
        /// </summary>
        public Uniforms uniforms { get; set; }
        public string vertexShader { get; set; }
        public string fragmentShader { get; set; }
    }

    public class Uniforms
    {
        public UniformValue<List<int>> diffuse { get; set; }
        public UniformValue<double> opacity { get; set; }
        public UniformValue<List<double>> vecDashSize { get; set; }
    }

    /// <summary>
    /// Wraps a value so that it serializes as {"value": ...}.
    /// </summary>
    public class UniformValue<T>
    {
        public T value { get; set; }
    }

    public class TextModel
    {
        public string uuid { get; set; }
        public string hostId { get; set; }
        public string type { get; set; }
        public string content { get; set; }
        public string color { get; set; }
        public string fontName { get; set; }
        public double height { get; set; }
        public Point point { get; set; }
        public double rotation { get; set; }
        public double widthFactor { get; set; }
    }

    public class ViewModel
    {
        public Point right { get; set; }
        public Point up { get; set; }
        public Point viewDirection { get; set; }
    }
}
