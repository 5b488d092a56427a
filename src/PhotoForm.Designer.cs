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
            this.SuspendLayout();
            // 
            // transitionCTL
            // 
            this.transitionCTL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.transitionCTL.Name = "transitionCTL";
            // 
            // timerSlide
            // 
            this.timerSlide.Tick += new System.EventHandler(this.timerSlide_Tick);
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
            this.ResumeLayout(false);

        }

        #endregion

        internal TransitionCTL transitionCTL;
        internal System.Windows.Forms.Timer timerSlide;
    }
}
