using System.Drawing;

namespace Photo_Play.Properties {
    /// <summary>
    /// The pictures embedded from the Resources folder. They are blank one-colour placeholders
    /// for missing art.
    /// </summary>
    internal static class Resources {
        internal static Bitmap Error {
            get { return Load("Error"); }
        }

        static Bitmap Load(string name) {
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("Photo_Play.Resources." + name + ".png"));
        }
    }
}
