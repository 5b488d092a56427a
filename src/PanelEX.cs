/*
 * A Panel that draws a stored bitmap centred in its client area, faded by scaling each pixel's
 * alpha by an opacity between 0 and 1. Setting Image resizes the panel to the bitmap and repaints,
 * and setting Opacity clamps the value and repaints. MiniMode narrows the panel to MiniModeWidth
 * and stops the image from being drawn. On each paint, OnPaint gets a faded copy from FadeControl
 * and disposes that copy once it has been drawn.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Photo_Play
{
    public class PanelEX : Panel
    {
        private Bitmap image;

        public PanelEX()
        {
            InitializeComponent();

            //enable double buffering when created
            this.SetStyle(ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer, true);
            // InitializeComponent has already set the size, so this starts as a blank bitmap
            // matching the 250 by 60 client area.
            image = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
        }
        public float Opacity
        {
            get 
            {
                return opacity;
            }
            set
            {
                //Make sure that the value always stays between 0 and 1
                if (value < 0)
                {
                    value = 0;
                }
                else if (value > 1)
                {
                    value = 1;
                }
                opacity = value;
                this.Invalidate();
            }
        }

        public Bitmap Image
        {
            get
            {
                return image;
            }
            set
            {
                image = value;
                this.Width = image.Width;
                this.Height = image.Height;
                this.Invalidate();
            }
        }
        public bool MiniMode
        {
            get
            {
                return minimode;
            }
            set
            {
                minimode = value;
                ModeSize();
            }
        }
        public int MiniModeWidth
        {
            get
            {
                return minimodewidth;
            }
            set
            {
                // Changing this does not resize the panel; the new width only applies the next
                // time MiniMode is set.
                minimodewidth = value;
            }
        }
        private void ModeSize()
        {
            if (minimode)
            {
                this.Width = minimodewidth;
            }
            else
            {
                if (image != null)
                {
                    this.Width = image.Width;
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (image != null && !minimode)
            {
                Bitmap faded = FadeControl(image);
                // The offsets use integer division: a 300-wide client with a 200-wide image draws
                // at x = 50, and an image larger than the client gets a negative offset, so it is
                // cropped equally on both sides.
                e.Graphics.DrawImage(faded, (this.ClientSize.Width - image.Width)/2, (this.ClientSize.Height - image.Height)/2);
                // Only a faded copy is freed here; the stored bitmap is drawn as it is.
                if (faded != image)
                {
                    faded.Dispose();
                }
            }
        }
        private Bitmap FadeControl(Bitmap img) 
        {
            if (opacity == 1)
            {
                // At full opacity the original is returned without copying, which is why OnPaint
                // compares references before disposing.
                return img;
            }
            else
            {
                Bitmap clone = new Bitmap(img);

                // Locking as Format32bppArgb gives 4 bytes per pixel in blue, green, red, alpha
                // order, so offset 3 within each group is alpha.
                System.Drawing.Imaging.BitmapData bmpData = clone.LockBits(new Rectangle(0, 0, clone.Width, clone.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
                IntPtr scan0 = bmpData.Scan0;
                // Stride is negative for bottom-up bitmaps, so its absolute value is used for the
                // byte count.
                int numBytes = Math.Abs(bmpData.Stride) * clone.Height;
                byte[] argbValues = new byte[numBytes];
                Marshal.Copy(scan0, argbValues, 0, numBytes);

                for (int counter = 0; counter < argbValues.Length; counter += 4)
                {
                    // The product is truncated, not rounded: alpha 255 at opacity 0.5 becomes 127.
                    argbValues[counter + 3] = (byte)(argbValues[counter + 3] * opacity);        //Alpha
                }
                // The edited bytes must be copied back before UnlockBits to be stored in the
                // clone.
                Marshal.Copy(argbValues, 0, scan0, numBytes);

                clone.UnlockBits(bmpData);
                return clone;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Starting at 1 means FadeControl skips the copy until Opacity is changed.
        /// </summary>
        private float opacity = 1.0F;
        private bool minimode;
        private int minimodewidth;
 

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PanelEX
            // 
            this.Name = "PanelEX";
            this.Size = new System.Drawing.Size(250, 60);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
