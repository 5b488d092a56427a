namespace Photo_Play {
    partial class PhotoForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.transitionCTL = new Photo_Play.TransitionCTL();
            this.timerSlide = new System.Windows.Forms.Timer(this.components);
            this.panelEX = new Photo_Play.PanelEX();
            this.buttonMini = new Photo_Play.ButtonBoxCTL();
            this.buttonOpen = new Photo_Play.ButtonBoxCTL();
            this.buttonPrevious = new Photo_Play.ButtonCTLNG();
            this.buttonPlay = new Photo_Play.ButtonCTL();
            this.buttonNext = new Photo_Play.ButtonCTLNG();
            this.spinInterval = new Photo_Play.SpinControlEX();
            this.progressBar = new Photo_Play.ProgressBarTX();
            this.clock = new Photo_Play.DateTimeCTL();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.timerFade = new System.Windows.Forms.Timer(this.components);
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.transitionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.effectsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.roundedImageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.roundedCornersMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fadeEdgesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.colorFrameMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.grayScaleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.transparencyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinInterval)).BeginInit();
            this.transitionCTL.SuspendLayout();
            this.panelEX.SuspendLayout();
            this.SuspendLayout();
            // 
            // transitionCTL
            // 
            this.transitionCTL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.transitionCTL.ContextMenuStrip = this.contextMenu;
            this.transitionCTL.Controls.Add(this.panelEX);
            this.transitionCTL.Name = "transitionCTL";
            this.transitionCTL.TextBottomSpace = 80;
            this.transitionCTL.Resize += new System.EventHandler(this.PlaceBar);
            // 
            // panelEX
            // 
            this.panelEX.Controls.Add(this.buttonMini);
            this.panelEX.Controls.Add(this.buttonOpen);
            this.panelEX.Controls.Add(this.buttonPrevious);
            this.panelEX.Controls.Add(this.buttonPlay);
            this.panelEX.Controls.Add(this.buttonNext);
            this.panelEX.Controls.Add(this.spinInterval);
            this.panelEX.Controls.Add(this.progressBar);
            this.panelEX.Controls.Add(this.clock);
            this.panelEX.Image = Photo_Play.Properties.Resources.Bar;
            this.panelEX.MiniModeWidth = 40;
            this.panelEX.Name = "panelEX";
            // 
            // buttonMini
            // 
            this.buttonMini.Image = Photo_Play.Properties.Resources.Mini;
            this.buttonMini.AutoFit = true;
            this.buttonMini.Location = new System.Drawing.Point(4, 4);
            this.buttonMini.Name = "buttonMini";
            this.toolTip.SetToolTip(this.buttonMini, "Mini bar");
            this.buttonMini.MouseClick += new System.Windows.Forms.MouseEventHandler(this.buttonMini_MouseClick);
            // 
            // buttonOpen
            // 
            this.buttonOpen.Image = Photo_Play.Properties.Resources.OpenFolder;
            this.buttonOpen.AutoFit = true;
            this.buttonOpen.Location = new System.Drawing.Point(40, 4);
            this.buttonOpen.Name = "buttonOpen";
            this.toolTip.SetToolTip(this.buttonOpen, "Open Folder");
            this.buttonOpen.MouseClick += new System.Windows.Forms.MouseEventHandler(this.buttonOpen_MouseClick);
            // 
            // buttonPrevious
            // 
            this.buttonPrevious.Image = Photo_Play.Properties.Resources.Previous;
            this.buttonPrevious.ImageOver = Photo_Play.Properties.Resources.ButtonOver;
            this.buttonPrevious.ImageDown = Photo_Play.Properties.Resources.ButtonDown;
            this.buttonPrevious.AutoFit = true;
            this.buttonPrevious.EnableFading = true;
            this.buttonPrevious.Location = new System.Drawing.Point(76, 4);
            this.buttonPrevious.Name = "buttonPrevious";
            this.toolTip.SetToolTip(this.buttonPrevious, "Previous");
            this.buttonPrevious.MouseClick += new System.Windows.Forms.MouseEventHandler(this.buttonPrevious_MouseClick);
            // 
            // buttonPlay
            // 
            this.buttonPlay.Image = Photo_Play.Properties.Resources.PlayPause;
            this.buttonPlay.ImageOver = Photo_Play.Properties.Resources.ButtonOver;
            this.buttonPlay.ImageDown = Photo_Play.Properties.Resources.ButtonDown;
            this.buttonPlay.AutoFit = true;
            this.buttonPlay.EnableFading = true;
            this.buttonPlay.Location = new System.Drawing.Point(112, 4);
            this.buttonPlay.Name = "buttonPlay";
            this.toolTip.SetToolTip(this.buttonPlay, "Play/Pause");
            this.buttonPlay.MouseClick += new System.Windows.Forms.MouseEventHandler(this.buttonPlay_MouseClick);
            // 
            // buttonNext
            // 
            this.buttonNext.Image = Photo_Play.Properties.Resources.Next;
            this.buttonNext.ImageOver = Photo_Play.Properties.Resources.ButtonOver;
            this.buttonNext.ImageDown = Photo_Play.Properties.Resources.ButtonDown;
            this.buttonNext.AutoFit = true;
            this.buttonNext.EnableFading = true;
            this.buttonNext.Location = new System.Drawing.Point(148, 4);
            this.buttonNext.Name = "buttonNext";
            this.toolTip.SetToolTip(this.buttonNext, "Next");
            this.buttonNext.MouseClick += new System.Windows.Forms.MouseEventHandler(this.buttonNext_MouseClick);
            // 
            // spinInterval
            // 
            this.spinInterval.Location = new System.Drawing.Point(188, 10);
            this.spinInterval.Maximum = new decimal(new int[] {999, 0, 0, 0});
            this.spinInterval.Minimum = new decimal(new int[] {1, 0, 0, 0});
            this.spinInterval.Name = "spinInterval";
            this.spinInterval.Size = new System.Drawing.Size(64, 20);
            this.spinInterval.Symbol = "sec";
            this.toolTip.SetToolTip(this.spinInterval, "Slide show interval");
            this.spinInterval.ValueChanged += new System.EventHandler(this.spinInterval_ValueChanged);
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(4, 46);
            this.progressBar.Name = "progressBar";
            this.progressBar.SetValueOnClick = true;
            this.progressBar.Size = new System.Drawing.Size(264, 14);
            this.progressBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.progressBar_MouseDown);
            // 
            // clock
            // 
            this.clock.Location = new System.Drawing.Point(276, 4);
            this.clock.Name = "clock";
            this.clock.Size = new System.Drawing.Size(200, 60);
            // 
            // timerFade
            // 
            this.timerFade.Enabled = true;
            this.timerFade.Tick += new System.EventHandler(this.timerFade_Tick);
            // 
            // timerSlide
            // 
            this.timerSlide.Tick += new System.EventHandler(this.timerSlide_Tick);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.transitionMenuItem,
            this.effectsMenuItem,
            this.zoomMenuItem});
            this.contextMenu.Name = "contextMenu";
            // 
            // transitionMenuItem
            // 
            this.transitionMenuItem.Name = "transitionMenuItem";
            this.transitionMenuItem.Text = "Transition";
            // 
            // effectsMenuItem
            // 
            this.effectsMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.roundedImageMenuItem,
            this.roundedCornersMenuItem,
            this.fadeEdgesMenuItem,
            this.colorFrameMenuItem,
            this.grayScaleMenuItem,
            this.transparencyMenuItem});
            this.effectsMenuItem.Name = "effectsMenuItem";
            this.effectsMenuItem.Text = "Effects";
            // 
            // roundedImageMenuItem
            // 
            this.roundedImageMenuItem.CheckOnClick = true;
            this.roundedImageMenuItem.Name = "roundedImageMenuItem";
            this.roundedImageMenuItem.Text = "Rounded Image";
            this.roundedImageMenuItem.Click += new System.EventHandler(this.effectMenuItem_Click);
            // 
            // roundedCornersMenuItem
            // 
            this.roundedCornersMenuItem.CheckOnClick = true;
            this.roundedCornersMenuItem.Name = "roundedCornersMenuItem";
            this.roundedCornersMenuItem.Text = "Rounded Corners";
            this.roundedCornersMenuItem.Click += new System.EventHandler(this.effectMenuItem_Click);
            // 
            // fadeEdgesMenuItem
            // 
            this.fadeEdgesMenuItem.CheckOnClick = true;
            this.fadeEdgesMenuItem.Name = "fadeEdgesMenuItem";
            this.fadeEdgesMenuItem.Text = "Fade Edges";
            this.fadeEdgesMenuItem.Click += new System.EventHandler(this.effectMenuItem_Click);
            // 
            // colorFrameMenuItem
            // 
            this.colorFrameMenuItem.CheckOnClick = true;
            this.colorFrameMenuItem.Name = "colorFrameMenuItem";
            this.colorFrameMenuItem.Text = "Color Frame";
            this.colorFrameMenuItem.Click += new System.EventHandler(this.effectMenuItem_Click);
            // 
            // grayScaleMenuItem
            // 
            this.grayScaleMenuItem.CheckOnClick = true;
            this.grayScaleMenuItem.Name = "grayScaleMenuItem";
            this.grayScaleMenuItem.Text = "Gray Scale";
            this.grayScaleMenuItem.Click += new System.EventHandler(this.effectMenuItem_Click);
            // 
            // transparencyMenuItem
            // 
            this.transparencyMenuItem.CheckOnClick = true;
            this.transparencyMenuItem.Name = "transparencyMenuItem";
            this.transparencyMenuItem.Text = "Transparency";
            this.transparencyMenuItem.Click += new System.EventHandler(this.effectMenuItem_Click);
            // 
            // zoomMenuItem
            // 
            this.zoomMenuItem.CheckOnClick = true;
            this.zoomMenuItem.Name = "zoomMenuItem";
            this.zoomMenuItem.Text = "Zoom to Window";
            this.zoomMenuItem.Click += new System.EventHandler(this.zoomMenuItem_Click);
            // 
            // PhotoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 381);
            this.Controls.Add(this.transitionCTL);
            this.Name = "PhotoForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Branovia Photo Play";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PhotoForm_FormClosed);
            this.Shown += new System.EventHandler(this.PhotoForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.spinInterval)).EndInit();
            this.contextMenu.ResumeLayout(false);
            this.panelEX.ResumeLayout(false);
            this.transitionCTL.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        internal TransitionCTL transitionCTL;
        internal System.Windows.Forms.Timer timerSlide;
        internal PanelEX panelEX;
        internal ButtonBoxCTL buttonMini;
        internal ButtonBoxCTL buttonOpen;
        internal ButtonCTLNG buttonPrevious;
        internal ButtonCTL buttonPlay;
        internal ButtonCTLNG buttonNext;
        internal SpinControlEX spinInterval;
        internal ProgressBarTX progressBar;
        internal DateTimeCTL clock;
        internal System.Windows.Forms.ToolTip toolTip;
        internal System.Windows.Forms.Timer timerFade;
        internal System.Windows.Forms.ContextMenuStrip contextMenu;
        internal System.Windows.Forms.ToolStripMenuItem transitionMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem effectsMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem roundedImageMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem roundedCornersMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem fadeEdgesMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem colorFrameMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem grayScaleMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem transparencyMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem zoomMenuItem;
    }
}
