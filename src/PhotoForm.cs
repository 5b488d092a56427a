using System;
using System.Windows.Forms;

namespace Photo_Play {
    /// <summary>
    /// The main window. It opens where it was last closed, with the size and background colour
    /// kept in the user's settings.
    /// </summary>
    public partial class PhotoForm : Form {
        /// <summary>
        /// The command line, set by Program.Main before the form is made.
        /// </summary>
        public static string[] Args = new string[0];

        UserConfig config = new UserConfig();
        internal UserData userdata;

        public PhotoForm() {
            InitializeComponent();
            userdata = config.LoadConfig();
            this.Location = userdata.FormLocation;
            this.Size = userdata.FormSize;
            this.BackColor = userdata.BackgroundColor;
        }

        private void PhotoForm_FormClosed(object sender, FormClosedEventArgs e) {
            userdata.FormLocation = this.Location;
            userdata.FormSize = this.Size;
            config.SaveConfig(userdata);
        }
    }
}
