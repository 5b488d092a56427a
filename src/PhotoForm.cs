using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Photo_Play {
    /// <summary>
    /// The main window. It opens where it was last closed, with the size and background colour
    /// kept in the user's settings, and plays the photos of a folder: each one is passed through
    /// the effects that the settings turn on and shown with the chosen transition.
    /// </summary>
    public partial class PhotoForm : Form {
        /// <summary>
        /// The command line, set by Program.Main before the form is made.
        /// </summary>
        public static string[] Args = new string[0];

        static readonly string[] PhotoTypes = { ".jpg", ".jpeg", ".png", ".bmp", ".gif" };

        UserConfig config = new UserConfig();
        internal UserData userdata;
        PhotoFX photofx = new PhotoFX();
        internal List<string> photos = new List<string>();
        internal int current = -1;
        bool busy;
        // Milliseconds since the pointer last moved over the window, and where it was then.
        int idle;
        Point pointer;

        public PhotoForm() {
            InitializeComponent();
            userdata = config.LoadConfig();
            this.Location = userdata.FormLocation;
            this.Size = userdata.FormSize;
            this.BackColor = userdata.BackgroundColor;
            transitionCTL.BackColor = userdata.BackgroundColor;
            transitionCTL.ZoomToWindow = userdata.ZoomToWindow;
            timerSlide.Interval = userdata.SlideShowInterval;
            spinInterval.Value = Math.Max(1, userdata.SlideShowInterval / 1000);
            progressBar.Visible = userdata.ShowProBar;
            clock.ShowDate = userdata.ShowDate;
            clock.ShowTime = userdata.ShowTime;
            transitionCTL.MouseMove += Pointer_MouseMove;
            panelEX.MouseMove += Pointer_MouseMove;
            foreach (Control control in panelEX.Controls) {
                control.MouseMove += Pointer_MouseMove;
            }
            for (int i = 0; i < transitionCTL.TransMode.Length; i++) {
                ToolStripMenuItem item = new ToolStripMenuItem(transitionCTL.TransMode[i]);
                item.Tag = i;
                item.Click += transitionItem_Click;
                transitionMenuItem.DropDownItems.Add(item);
            }
            UpdateMenu();
        }

        /// <summary>
        /// Playing waits for the window to be shown: TransitionCTL makes its random generator in
        /// its Load event.
        /// </summary>
        private void PhotoForm_Shown(object sender, EventArgs e) {
            OpenPhotos(Args.Length > 0 ? Args[0] : userdata.FolderPath);
        }

        private void PhotoForm_FormClosed(object sender, FormClosedEventArgs e) {
            userdata.FormLocation = this.Location;
            userdata.FormSize = this.Size;
            config.SaveConfig(userdata);
        }

        /// <summary>
        /// Lists the photos of a folder, or of the folder of a photo, which becomes FolderPath,
        /// and plays them from the first, or from that photo.
        /// </summary>
        internal void OpenPhotos(string path) {
            string start = null;
            if (File.Exists(path)) {
                start = Path.GetFullPath(path);
                path = Path.GetDirectoryName(start);
            }
            timerSlide.Stop();
            photos.Clear();
            current = -1;
            if (Directory.Exists(path)) {
                path = Path.GetFullPath(path);
                userdata.FolderPath = path;
                SearchOption where = userdata.IncludeSubFolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
                foreach (string file in Directory.GetFiles(path, "*", where)) {
                    if (Array.IndexOf(PhotoTypes, Path.GetExtension(file).ToLower()) >= 0) {
                        photos.Add(file);
                    }
                }
            }
            if (userdata.SortFolder) {
                photos.Sort(StringComparer.OrdinalIgnoreCase);
            }
            if (photos.Count == 0) {
                MessageBox.Show(String.Format("No photos were found in:\n{0}", path), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            progressBar.Maximum = photos.Count;
            ShowPhoto(Math.Max(photos.IndexOf(start), 0), 1);
            timerSlide.Start();
        }

        public void NextPhoto() {
            ShowPhoto(current + 1, 1);
        }

        public void PreviousPhoto() {
            ShowPhoto(current - 1, -1);
        }

        public void PlayPause() {
            timerSlide.Enabled = !timerSlide.Enabled;
        }

        private void timerSlide_Tick(object sender, EventArgs e) {
            NextPhoto();
        }

        /// <summary>
        /// Shows the photo at index, wrapping past either end. A file that can't be read as an
        /// image is skipped in the direction of step.
        /// </summary>
        internal void ShowPhoto(int index, int step) {
            // PhotoFX pumps messages between its effects, so a slide tick can come while a photo
            // is still being made.
            if (busy || photos.Count == 0) {
                return;
            }
            busy = true;
            for (int tries = 0; tries < photos.Count; tries++, index += step) {
                current = (index % photos.Count + photos.Count) % photos.Count;
                Image photo;
                try {
                    photo = Image.FromFile(photos[current]);
                } catch {
                    continue;
                }
                SetEffects();
                using (Image shown = photofx.ProcessImageEffect(photo)) {
                    transitionCTL.Text = userdata.ShowFileName ? Path.GetFileName(photos[current]) : "";
                    transitionCTL.Transition(shown, userdata.TransitionFrames, transitionCTL.TransModeint[userdata.Transition]);
                }
                photo.Dispose();
                break;
            }
            progressBar.Value = current + 1;
            busy = false;
        }

        /// <summary>
        /// Keeps the control bar at the bottom centre of the picture.
        /// </summary>
        private void PlaceBar(object sender, EventArgs e) {
            panelEX.Location = new Point((transitionCTL.ClientSize.Width - panelEX.Width) / 2,
                                         transitionCTL.ClientSize.Height - panelEX.Height - 8);
        }

        private void buttonMini_MouseClick(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left) {
                panelEX.MiniMode = !panelEX.MiniMode;
                PlaceBar(sender, e);
            }
        }

        private void buttonOpen_MouseClick(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left) {
                using (FolderBrowserDialog dialog = new FolderBrowserDialog()) {
                    dialog.SelectedPath = userdata.FolderPath;
                    if (dialog.ShowDialog(this) == DialogResult.OK) {
                        OpenPhotos(dialog.SelectedPath);
                    }
                }
            }
        }

        private void buttonPrevious_MouseClick(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left) {
                PreviousPhoto();
            }
        }

        private void buttonPlay_MouseClick(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left) {
                PlayPause();
            }
        }

        private void buttonNext_MouseClick(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left) {
                NextPhoto();
            }
        }

        private void spinInterval_ValueChanged(object sender, EventArgs e) {
            userdata.SlideShowInterval = (int)spinInterval.Value * 1000;
            timerSlide.Interval = userdata.SlideShowInterval;
        }

        /// <summary>
        /// ProgressBarTX has set its Value from the click by now; the photo at that place is
        /// shown.
        /// </summary>
        private void progressBar_MouseDown(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left) {
                ShowPhoto(Math.Min((int)progressBar.Value, photos.Count - 1), 1);
            }
        }

        /// <summary>
        /// A pointer move over the window brings the control bar back at full opacity.
        /// </summary>
        private void Pointer_MouseMove(object sender, MouseEventArgs e) {
            // A control that appears under a resting pointer gets a move too; only a real move
            // counts.
            if (Cursor.Position == pointer) {
                return;
            }
            pointer = Cursor.Position;
            idle = 0;
            if (panelEX.Opacity < 1) {
                SetBarOpacity(1);
                panelEX.Visible = true;
            }
        }

        /// <summary>
        /// After 3 seconds without a pointer move the bar fades out in steps and is hidden at 0.
        /// </summary>
        private void timerFade_Tick(object sender, EventArgs e) {
            idle += timerFade.Interval;
            if (idle >= 3000 && panelEX.Visible) {
                SetBarOpacity(panelEX.Opacity - 0.1f);
                panelEX.Visible = panelEX.Opacity > 0;
            }
        }

        void SetBarOpacity(float opacity) {
            panelEX.Opacity = opacity;
            buttonPrevious.Opacity = opacity;
            buttonPlay.Opacity = opacity;
            buttonNext.Opacity = opacity;
            progressBar.Opacity = opacity;
        }

        /// <summary>
        /// Checks the right-click menu's items as the settings stand.
        /// </summary>
        void UpdateMenu() {
            foreach (ToolStripMenuItem item in transitionMenuItem.DropDownItems) {
                item.Checked = (int)item.Tag == userdata.Transition;
            }
            roundedImageMenuItem.Checked = userdata.RoundedImage;
            roundedCornersMenuItem.Checked = userdata.RoundedCorners;
            fadeEdgesMenuItem.Checked = userdata.FadeEdges;
            colorFrameMenuItem.Checked = userdata.ColorFrame;
            grayScaleMenuItem.Checked = userdata.GrayScale;
            transparencyMenuItem.Checked = userdata.Transparency;
            zoomMenuItem.Checked = userdata.ZoomToWindow;
        }

        /// <summary>
        /// The picked transition, an index into TransMode and TransModeint, runs from the next
        /// photo on.
        /// </summary>
        private void transitionItem_Click(object sender, EventArgs e) {
            userdata.Transition = (int)((ToolStripMenuItem)sender).Tag;
            UpdateMenu();
        }

        private void effectMenuItem_Click(object sender, EventArgs e) {
            userdata.RoundedImage = roundedImageMenuItem.Checked;
            userdata.RoundedCorners = roundedCornersMenuItem.Checked;
            userdata.FadeEdges = fadeEdgesMenuItem.Checked;
            userdata.ColorFrame = colorFrameMenuItem.Checked;
            userdata.GrayScale = grayScaleMenuItem.Checked;
            userdata.Transparency = transparencyMenuItem.Checked;
        }

        private void zoomMenuItem_Click(object sender, EventArgs e) {
            userdata.ZoomToWindow = zoomMenuItem.Checked;
            transitionCTL.ZoomToWindow = userdata.ZoomToWindow;
            transitionCTL.Reset();
        }

        void SetEffects() {
            photofx.EffectRoundedImage = userdata.RoundedImage;
            photofx.EffectRoundedCorners = userdata.RoundedCorners;
            photofx.EffectFadeEdges = userdata.FadeEdges;
            photofx.EffectColorFrame = userdata.ColorFrame;
            photofx.EffectGrayScale = userdata.GrayScale;
            photofx.EffectTransparency = userdata.Transparency;
            photofx.EffectNone = !(userdata.RoundedImage || userdata.RoundedCorners || userdata.FadeEdges
                                   || userdata.ColorFrame || userdata.GrayScale || userdata.Transparency);
            photofx.Radius = userdata.Radius;
            photofx.FadeSize = userdata.FadeEdgeSize;
            photofx.FrameSize = userdata.ColorFrameSize;
            photofx.FrameColor = userdata.FrameColor;
            photofx.Transparency = userdata.TransparencyPercent / 100f;
        }
    }
}
