// Stand-in for Revit's API (Autodesk.Revit.ApplicationServices, Autodesk.Revit.Creation): just what the add-in and the host call.
using System.IO;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.ApplicationServices
{
    public class Application
    {
        public string AllUsersAddinsLocation { get; set; } = "";
        public string SharedParametersFilename { get; set; } = "";
        public Autodesk.Revit.Creation.Application Create { get; } = new Autodesk.Revit.Creation.Application();

        /// <summary>Opens a model file in the stand-in's JSON format.</summary>
        public Document OpenDocumentFile(string fileName) => ModelFile.Read(this, Path.GetFullPath(fileName));

        /// <summary>Parses the shared parameter file named by SharedParametersFilename; null if there is none.</summary>
        public DefinitionFile OpenSharedParameterFile() =>
            File.Exists(SharedParametersFilename) ? DefinitionFile.Read(SharedParametersFilename) : null;
    }
}

namespace Autodesk.Revit.Creation
{
    public class Application
    {
        public InstanceBinding NewInstanceBinding(CategorySet categorySet) => new InstanceBinding(categorySet);
        public TypeBinding NewTypeBinding(CategorySet categorySet) => new TypeBinding(categorySet);
    }
}
