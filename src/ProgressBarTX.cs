/*
 * A WinForms control that draws a horizontal fill whose width is Value as a share of Maximum,
 * shaded top to bottom from blue to ForeColor at the set opacity. Each property setter clamps its
 * input and calls Invalidate, so OnPaint redraws with the new state. When SetValueOnClick is on, a
 * left mouse press sets Value from the click's x position.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;


namespace Photo_Play
{
    public class ProgressBarTX : UserControl
    {
        /// <summary>
        /// Upper bound that Value is clamped to; the default is 100.
        /// </summary>
        private int max = 100;
        private float opacity = 1.0f;
        private float val;

        private bool setvalueonclick;
        private IContainer components;

        public ProgressBarTX()
        {
            InitializeComponent();
            this.MouseDown += new MouseEventHandler(ProgressBarTX_MouseDown);
        }

        public float Value
        {
            get { return val; }
            set
            {
                // Keeps Value within 0 to max; with max 100, a value of 150 is stored as 100.
                if (value < 0)
                {
                    value = 0;
                }
                else if (value > max)
                {
                    value = max;
                }


                val = value;
                Invalidate();
            }
        }

        public int Maximum
        {
            get { return max; }
            set
            {
                if (value < 0)
                {
                    value = 0;
                }

                max = value;
                Invalidate();
            }
        }

        public bool SetValueOnClick
        {
            get { return setvalueonclick; }
            set
            {
                setvalueonclick = value;
                Invalidate();
            }
        }

        public float Opacity
        {
          get { return opacity; }
          set
          {
            if (value < 0) value = 0;
            else if(value > 1) value = 1;

            // Between 0.3 and 0.7 the border style is left as it was.
            if(value < 0.3) BorderStyle = BorderStyle.None;
            else if(value > 0.7) BorderStyle = BorderStyle.FixedSingle;
            
            opacity = value;
            Invalidate();
          }
        }

        protected override void OnPaint(PaintEventArgs e)
        {          
            base.OnPaint(e);

          LinearGradientBrush b = new LinearGradientBrush(new Rectangle(0, 0, Width, Height), Color.FromArgb((int)(opacity * 255), 0, 0, 255), Color.FromArgb((int)(opacity * 255), this.ForeColor), LinearGradientMode.Vertical);

          // With val 25, max 100 and Width 200, the fill is 50 pixels wide.
          int wdth = (int)(val / max * Width);
          e.Graphics.FillRectangle(b, 0, 0, wdth, Height);
          // A new brush is made on each paint, so it is released here.
          b.Dispose();
        }

        private void ProgressBarTX_MouseDown(object sender, MouseEventArgs e)
        {
            // Clicks are ignored when Maximum is 0.
            if (max > 0 && e.Button == MouseButtons.Left && setvalueonclick)
            {
                // A click at x 50 on a 250-wide bar with max 100 gives 20.
                Value = ((float)e.X / Width) * max;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ProgressBarTX
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.DoubleBuffered = true;
            this.Name = "ProgressBarTX";
            this.Size = new System.Drawing.Size(250, 20);
            this.ResumeLayout(false);

        }
    }
}
