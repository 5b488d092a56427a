/*
 * Keeps per-user settings as XML in a file named after the current Windows user, under the roaming
 * application-data folder. The path methods build on one another: profile folder, then config
 * subfolder, then full file name. LoadConfig reads that file, and on any failure falls back to
 * defaults and writes them through SaveConfig. SaveConfig creates the config folder when it is
 * missing.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Drawing;
using System.Windows.Forms;

namespace Photo_Play
{
    class UserConfig
    {

        /// <summary>
        /// The result ends with a backslash, so callers append names directly.
        /// </summary>
        public String GetAppProfileDir()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Branovia\\Photo Play\\";
        }
        public String GetConfigDir()
        {
            return GetAppProfileDir() + "Config\\";
        }
        public String GetConfigFile()
        {
            return Environment.UserName + ".cfg";
        }
        public String GetFileName()
        {
            return GetConfigDir() + GetConfigFile();
        }
        public UserData LoadConfig()
        {
            UserData userdata;

            XmlSerializer x = new XmlSerializer(typeof(UserData));
            try
            {
                // FileMode.Open throws when the file is missing, which sends control to the catch
                // below.
                using (FileStream fs = new FileStream(GetFileName(), FileMode.Open))
                {
                    userdata = (UserData)x.Deserialize(fs);
                    fs.Close();
                }
                return userdata;
            }
            catch
            {
                // Any failure lands here, including a missing file and malformed XML.
                MessageBox.Show(String.Format("Unable to open configuration file:\n{0}.\nDefault values will be loaded", GetFileName()), "Branovia Photo Play", MessageBoxButtons.OK, MessageBoxIcon.Information);
                userdata = new UserData();
                userdata.FrameColor = Color.Maroon;
                userdata.BackgroundColor = Color.Black;
                // Writing the defaults lets a later load read them, if the write succeeds.
                this.SaveConfig(userdata);
                return userdata;
            }


        }

        public void SaveConfig(UserData d)
        {
            XmlSerializer x = new XmlSerializer(typeof(UserData));
            try
            {
                // StreamWriter creates or overwrites the file. A missing folder raises
                // DirectoryNotFoundException instead.
                TextWriter w = new StreamWriter(GetFileName());
                x.Serialize(w, d);
                w.Close();
            }
            catch (FileNotFoundException)
            {
                FileStream fs = new FileStream(GetFileName(), FileMode.Create);
                TextWriter w = new StreamWriter(fs);
                x.Serialize(w, d);
                w.Close();
                fs.Close();
            }
            catch (DirectoryNotFoundException)
            {
                // CreateDirectory also creates any missing parent folders, such as the profile
                // folder on first run.
                Directory.CreateDirectory(GetConfigDir());
                FileStream fs = new FileStream(GetFileName(), FileMode.Create);
                TextWriter w = new StreamWriter(fs);
                x.Serialize(w, d);
                w.Close();
                fs.Close();
            }
            catch (Exception x2)
            {
                // Nothing is written in this case.
                MessageBox.Show(x2.ToString());

            }
        }





    }
}
