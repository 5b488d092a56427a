/*
 * Exposes the window's embedded PNG pictures as Bitmap properties, each getter reading its picture
 * from the assembly's manifest resources through one shared loader.
 */
using System.Drawing;

namespace Photo_Play.Properties {
    /// <summary>
    /// The pictures embedded from the Resources folder. They are blank one-colour placeholders
    /// for missing art.
    /// </summary>
    internal static class Resources {
        /// <summary>
        /// Every property read builds a new Bitmap, so two reads of the same name give two separate
        /// objects, each owned by whoever asked.
        /// </summary>
        internal static Bitmap Error {
            get { return Load("Error"); }
        }

        internal static Bitmap Bar {
            get { return Load("Bar"); }
        }

        internal static Bitmap Mini {
            get { return Load("Mini"); }
        }

        internal static Bitmap OpenFolder {
            get { return Load("OpenFolder"); }
        }

        internal static Bitmap Previous {
            get { return Load("Previous"); }
        }

        internal static Bitmap Next {
            get { return Load("Next"); }
        }

        internal static Bitmap PlayPause {
            get { return Load("PlayPause"); }
        }

        internal static Bitmap ButtonOver {
            get { return Load("ButtonOver"); }
        }

        internal static Bitmap ButtonDown {
            get { return Load("ButtonDown"); }
        }

        /// <summary>
        /// The resource name is the namespace prefix, the given name and .png, so Bar becomes
        /// Photo_Play.Resources.Bar.png; with no matching resource the stream is null and the
        /// constructor throws.
        /// </summary>
        static Bitmap Load(string name) {
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("Photo_Play.Resources." + name + ".png"));
        }
    }
}
