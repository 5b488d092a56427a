/*
 * Plain container for an app name, version, URL and file name, each starting empty.
 */
namespace Photo_Play {
    public class VersionData {
        public string
            AppName,
            Version,
            URL,
            FileName;

        public VersionData()
        {
            AppName = "";
            Version = "";
            URL = "";
            FileName = "";
        }
    }
}
