// Stand-in for Revit's API (Autodesk.Revit.Exceptions): just what the add-in and the stand-in throw.
namespace Autodesk.Revit.Exceptions
{
    public class ArgumentException : System.ApplicationException
    {
        public ArgumentException(string message) : base(message) { }
    }
}
