/*
 * Converts a System.Drawing bitmap to a frozen WPF BitmapImage by way of PNG bytes in memory, and
 * reports a successful shutdown to Revit.
 */
using System.IO;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using Application = Autodesk.Revit.ApplicationServices.Application;
using Newtonsoft.Json;
using System.Windows.Media.Imaging;
using System.Drawing;

namespace QuavoRia
{
    partial class CALDEZAApplication : IExternalApplication
    {
        public BitmapImage ToBitmapImage(Bitmap ImageOriginal)
        {
            Bitmap ImageNew = new Bitmap(ImageOriginal);

            BitmapImage image = new BitmapImage();
            using (MemoryStream stream = new MemoryStream())
            {
                ImageNew.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                ImageNew.Dispose();
                image.BeginInit();
                image.StreamSource = stream;
                // OnLoad makes EndInit read the whole stream, so the image stays valid after the
                // using block disposes it; Freeze then lets other threads use it.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.EndInit();
                image.Freeze();
            }
            return image;
        }

        public Result OnShutdown( UIControlledApplication application)
        {
            return Result.Succeeded;
        }
    }
}
