/*
 * Gives each test its own copy of the sample model. Open loads Sample.json from the test output
 * folder, lets the caller edit it, writes it out and opens it as the active document. Run executes
 * a command inside DialogDriver.Run and returns the result that Execute assigned, or Failed if it
 * assigned none.
 */
using System;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Newtonsoft.Json.Linq;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace QuavoRia.Tests
{
    // Writes a model file (the sample, optionally edited) into a fresh folder and opens it as the host does,
    // with an add-ins folder holding QuavoRia/.
    public static class TestModel
    {
        public static UIApplication Open(Action<JObject> edit = null)
        {
            string dir = Path.Combine(Path.GetTempPath(), "QuavoRiaTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "Addins", "QuavoRia"));
            JObject model = JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sample.json")));
            // Edits apply to the parsed JSON before it is written, so the document opens with them
            // already in place.
            edit?.Invoke(model);
            string path = Path.Combine(dir, "Model.json");
            File.WriteAllText(path, model.ToString());
            var app = new RevitApplication { AllUsersAddinsLocation = Path.Combine(dir, "Addins") };
            return new UIApplication(app) { ActiveUIDocument = new UIDocument(app.OpenDocumentFile(path)) };
        }

        public static Result Run(IExternalCommand command, UIApplication uiapp)
        {
            string message = "";
            Result result = Result.Failed;
            // The message the command sets is discarded, and only the Result is returned.
            DialogDriver.Run(() => result = command.Execute(new ExternalCommandData(uiapp), ref message, new ElementSet()));
            return result;
        }
    }
}
