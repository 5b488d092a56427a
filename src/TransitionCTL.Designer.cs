namespace Photo_Play {
    partial class TransitionCTL {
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.Timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // Timer
            // 
            this.Timer.Interval = 1;
            this.Timer.Tick += new System.EventHandler(this.Timer_Tick);
            // 
            // TransitionCTL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.DoubleBuffered = true;
            this.Name = "TransitionCTL";
            this.Size = new System.Drawing.Size(100, 75);
            this.Load += new System.EventHandler(this.TransitionCTL_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Timer Timer;
        public readonly string[] TransMode = {"None"
                                           ,"Random"
                                           ,"Blinds"
                                           ,"Box"
                                           ,"Fade"
                                           ,"Flip"
                                           ,"Slide"
                                           ,"Spin"
                                           ,"Stretch"
                                           ,"Wipe"};
        public readonly int[] TransModeint = {TRANSITNONE
                                            ,TRANSITRAND
                                            ,TRANSITBLINDS
                                            ,TRANSITBOX
                                            ,TRANSITFADE
                                            ,TRANSITFLIP
                                            ,TRANSITSLIDE
                                            ,TRANSITSPIN
                                            ,TRANSITSTRETCH
                                            ,TRANSITWIPE};
    }
}
