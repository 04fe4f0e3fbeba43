// Example host: does Revit's part for the add-in (reads the manifest, starts the application, opens a model,
// shows the ribbon's buttons and runs their commands). Revit itself is not here; see the README.
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

/// <summary>
/// [STAThread] puts the thread in a single-threaded apartment, which Windows Forms needs for its
/// dialogs and clipboard.
/// </summary>
static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        string baseDir = AppDomain.CurrentDomain.BaseDirectory;
        var app = new RevitApplication();
        // The setting is a folder relative to the executable's folder. GetFullPath makes it
        // absolute, so the assembly path built from it below is absolute too.
        app.AllUsersAddinsLocation = Path.GetFullPath(Path.Combine(baseDir, ConfigurationManager.AppSettings["AllUsersAddinsLocation"]));
        // Only the first element of the GetFiles array is read. If the folder has no .addin file,
        // the indexer throws before any add-in code runs.
        XElement manifest = XDocument.Load(Directory.GetFiles(app.AllUsersAddinsLocation, "*.addin")[0]).Root.Element("AddIn");
        Assembly addinAssembly = Assembly.LoadFrom(Path.Combine(app.AllUsersAddinsLocation, manifest.Element("Assembly").Value));
        // Passing true lets Activator use a non-public parameterless constructor.
        var addin = (IExternalApplication)Activator.CreateInstance(addinAssembly.GetType(manifest.Element("FullClassName").Value), true);
        var ribbon = new UIControlledApplication(app);
        // OnStartup has to run before the loop below reads ribbon.Panels, because it is the call
        // that creates the tab, the panel and the buttons.
        addin.OnStartup(ribbon);

        var uiapp = new UIApplication(app);
        // The first command-line argument is the model path. With no arguments, Sample.json beside
        // the executable is opened.
        uiapp.ActiveUIDocument = new UIDocument(app.OpenDocumentFile(args.Length > 0 ? args[0] : Path.Combine(baseDir, "Sample.json")));

        var form = new Form { Text = uiapp.ActiveUIDocument.Document.Title, Width = 900, Height = 200 };
        var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill };
        // Only PushButton items become form buttons. Other ribbon item kinds are not shown.
        foreach (PushButton item in ribbon.Panels.SelectMany(p => p.Items).OfType<PushButton>())
        {
            var button = new Button { Text = item.ItemText, Image = item.LargeImage.Image, TextImageRelation = TextImageRelation.ImageAboveText, AutoSize = true };
            // The assembly is loaded and the class is looked up at each click, not at startup,
            // which is also when Revit resolves a command.
            button.Click += (s, e) => Run(uiapp, Assembly.LoadFrom(item.AssemblyName).GetType(item.ClassName));
            buttons.Controls.Add(button);
        }
        form.Controls.Add(buttons);
        // OnShutdown gets the same UIControlledApplication that OnStartup got.
        form.FormClosed += (s, e) => addin.OnShutdown(ribbon);
        System.Windows.Forms.Application.Run(form);
    }

    // Runs a command as Revit does: a failed result or an exception is shown to the user.
    static void Run(UIApplication uiapp, Type commandType)
    {
        string message = "";
        try
        {
            var command = (IExternalCommand)Activator.CreateInstance(commandType, true);
            // message starts empty, so a Failed result opens a message box only if the command
            // wrote text into message. Succeeded or Cancelled results show nothing.
            if (command.Execute(new ExternalCommandData(uiapp), ref message, new ElementSet()) == Result.Failed && message != "")
                MessageBox.Show(message, commandType.Name);
        }
        catch (Exception ex)
        {
            // Failures in creating the command are caught here as well as failures in running it,
            // for example a class that does not implement IExternalCommand. The full exception
            // text is shown.
            MessageBox.Show(ex.ToString(), commandType.Name);
        }
    }
}
