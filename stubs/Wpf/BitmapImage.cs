// Stand-in for WPF's System.Windows.Media.Imaging.BitmapImage (Mono has no WPF): decodes with System.Drawing.
using System.IO;

namespace System.Windows.Media.Imaging
{
    public enum BitmapCacheOption
    {
        OnLoad = 1
    }

    public class BitmapImage
    {
        public Stream StreamSource { get; set; }

        public BitmapCacheOption CacheOption { get; set; }

        /// <summary>The decoded picture, for the host to show.</summary>
        public System.Drawing.Image Image { get; private set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            // Copied into a Bitmap of its own so the stream may be closed afterwards.
            StreamSource.Position = 0;
            using (var decoded = System.Drawing.Image.FromStream(StreamSource))
            {
                Image = new System.Drawing.Bitmap(decoded);
            }
        }

        public void Freeze()
        {
            // Nothing changes the image after EndInit here.
        }
    }
}
