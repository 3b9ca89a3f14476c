using System.Drawing;

namespace GTPacker.Properties
{
    /// <summary>
    /// Pictures embedded in the program (Properties/*.png). FileNotFound and FileNotFound_j are
    /// blank placeholders that the preview draws when an image file is missing.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap FileNotFound
        {
            get { return picture("FileNotFound.png"); }
        }

        internal static Bitmap FileNotFound_j
        {
            get { return picture("FileNotFound_j.png"); }
        }

        private static Bitmap picture(string name)
        {
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("GTPacker.Properties." + name));
        }
    }
}
