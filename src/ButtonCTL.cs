/*
 * A Windows Forms button drawn entirely from bitmaps, each centred in the control, whose mouse
 * handlers switch a state field between idle, hover and pressed and then repaint. OnPaint picks
 * the bitmap for the current state. With fading on, it shows ImageOver or ImageDown on hover or
 * press, and an opacity-scaled copy of Image when idle. With fading off, it shows a glow composite
 * that the mouse handlers build into bmp: a yellow gradient and radial glow on hover, or a
 * GlowColor tint when pressed, with corners rounded by a texture-filled path. The control keeps
 * its own copies of all images and frees each one it replaces.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Photo_Play
{
	public class ButtonCTL : System.Windows.Forms.UserControl {
		/// <summary>
		/// State codes held in mStatus; OnPaint treats MOUSEMOVE as hover, MOUSEDOWN as pressed and
		/// anything else as idle.
		/// </summary>
		private const int BUTTONMOUSEDOWN = 300;
		private const int BUTTONMOUSEUP   = 301;
		private const int BUTTONMOUSEMOVE = 302;
		private const int BUTTONMOUSELEAVE= 303;
		private Bitmap image;
		private Bitmap imageover;
		private Bitmap imagedown;
		/// <summary>
		/// Composite for the hover or pressed state when fading is off, rebuilt by MouseMove and
		/// MouseDown; its size also sets the corner radius used by MouseDown and ButtonGlow.
		/// </summary>
		private Bitmap bmp;
		private Color glowcolor = Color.Yellow;
		/// <summary>
		/// mdstatus stays true from a left press until the next MouseUp; while it is set, move and
		/// leave events do not change the state.
		/// </summary>
		private bool autofit, mdstatus;
		private bool enablefading;
		private float opacity = 1.0f;
		private System.ComponentModel.IContainer components;

		private int mStatus = BUTTONMOUSELEAVE;

		public ButtonCTL() {
			// The InitializeComponent call is required for Windows Forms designer support.
			//
			InitializeComponent();


			this.MouseDown += new System.Windows.Forms.MouseEventHandler(ButtonCTL_MouseDown);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(ButtonCTL_MouseUp);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(ButtonCTL_MouseMove);
			this.MouseLeave += new System.EventHandler(ButtonCTL_MouseLeave);

			// The fields are still null here, so this makes blank placeholders of the client size
			// (32x32 from InitializeComponent), letting the setters, the mouse handlers and
			// Dispose free the previous bitmap without a null check.
			if (image == null) {
				image = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
				imageover = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
				imagedown = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
				bmp = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
				this.Invalidate();
			}
		}

		public Bitmap Image {
			get {return image;}
			set {
				// A copy is stored, so later changes to the caller's bitmap do not reach the
				// button. The copy that it replaces is freed.
				Bitmap old = image;
				image = new Bitmap(value);
				old.Dispose();
				if (autofit) {AutoFitControl ();}
				this.Invalidate();
			}
		}

		public Bitmap ImageOver {
			get {return imageover;}
			set {
				Bitmap old = imageover;
				imageover = new Bitmap(value);
				old.Dispose();
				this.Invalidate();
			}
		}

		public Bitmap ImageDown {
			get {return imagedown;}
			set {
				Bitmap old = imagedown;
				imagedown = new Bitmap(value);
				old.Dispose();
				this.Invalidate();
			}
		}

		public bool AutoFit {
			get {return autofit;}
			set {
				// The resize happens before the flag is set, so the OnResize it raises does not
				// call AutoFitControl a second time.
				if (value) {AutoFitControl ();}
				autofit = value;
				this.Invalidate();
			}
		}

		public Color GlowColor {
			get {return glowcolor;}
			set {
				glowcolor = value;
				this.Invalidate();
			}
		}

		public bool EnableFading {
			get {return enablefading;}
			// No repaint here; the change shows at the next repaint.
			set {enablefading = value;}
		}

		public float Opacity {
			get {return opacity;}
			set {
				// Clamped to 0..1, e.g. 1.5 becomes 1. Only FadeControl reads it, so it shows only
				// with fading on and the button idle.
				if (value < 0.0f) {
					value = 0.0f;
				}
				else if (value > 1.0f) {
					value = 1.0f;
				}
				opacity = value;
				this.Invalidate();
			}
		}

		private void AutoFitControl() {
			// Adds the border thickness on both sides, 1 pixel each for FixedSingle and 2 for
			// Fixed3D, so a 48x48 image with Fixed3D gives a 52x52 control.
			int border = 0;
			if (this.BorderStyle == BorderStyle.FixedSingle) {
				border = 2;
			}
			else if (this.BorderStyle == BorderStyle.Fixed3D) {
				border = 4;
			}
			this.Width = image.Width + border;
			this.Height = image.Height + border;
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) {
			base.OnPaint(e);
			e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
			if (enablefading) {
				if (mStatus == BUTTONMOUSEMOVE) {
					// Centring uses (client - image) / 2, so a 32-pixel image in a 40-pixel client
					// is drawn at 4; a larger image gets a negative offset and is cropped evenly
					// on both sides.
					if (imageover != null) {e.Graphics.DrawImage(imageover, (this.ClientSize.Width - imageover.Width) / 2, (this.ClientSize.Height - imageover.Height) / 2);}
				}
				else if (mStatus == BUTTONMOUSEDOWN) {
					if (imagedown != null) {e.Graphics.DrawImage(imagedown, (this.ClientSize.Width - imagedown.Width) / 2, (this.ClientSize.Height - imagedown.Height) / 2);}
				}
				else {
					if (image != null) {
						// A new faded copy is made on every paint and freed right after drawing.
						using (Bitmap faded = FadeControl(image)) {
							e.Graphics.DrawImage(faded, (this.ClientSize.Width - image.Width) / 2, (this.ClientSize.Height - image.Height) / 2);
						}
					}
				}
			}
			else {
				if (mStatus == BUTTONMOUSEMOVE || mStatus == BUTTONMOUSEDOWN) {
					// Drawn without a null check; the constructor's placeholder means bmp exists
					// even before any mouse event.
					e.Graphics.DrawImage(bmp, (this.ClientSize.Width - bmp.Width) / 2, (this.ClientSize.Height - bmp.Height) / 2);
				}
				else {
					if (image != null) {
						e.Graphics.DrawImage(image, (this.ClientSize.Width - image.Width) / 2, (this.ClientSize.Height - image.Height) / 2);
					}
				}
			}
		}

		protected override void OnResize(System.EventArgs e) {
			base.OnResize(e);
			if (autofit) {AutoFitControl ();}
			this.Invalidate();
		}

		private void ButtonCTL_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			if (e.Button == MouseButtons.Left) {
				// The radius is 5% of the old bmp's width plus height, e.g. 32x32 gives 3 (a
				// 6-pixel arc once RoundedCorners doubles it); the old bmp is freed only
				// afterwards because ButtonGlow also reads its size.
				mStatus = BUTTONMOUSEDOWN;
				mdstatus = true;
				Bitmap old = bmp;
				bmp = RoundedCorners(ButtonGlow(glowcolor), (int)((bmp.Width + bmp.Height) * 0.05f));
				old.Dispose();
				this.Invalidate();
			}
		}

		private void ButtonCTL_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
			if (mdstatus) {
				// Release returns to idle even if the pointer is still over the button; the next
				// MouseMove rebuilds the hover glow.
				mStatus = BUTTONMOUSELEAVE;
				mdstatus = false;
				this.Invalidate();
			}
		}
		private void ButtonCTL_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
			// The glow is rebuilt only on entering hover, not on every move, and not while
			// pressed.
			if (mStatus != BUTTONMOUSEMOVE && ! mdstatus) {
				mStatus = BUTTONMOUSEMOVE;
				bmp.Dispose();
				bmp = ImageGlow(image);
				this.Invalidate();
			}
		}
		private void ButtonCTL_MouseLeave(object sender, System.EventArgs e) {
			if (mStatus != BUTTONMOUSELEAVE && ! mdstatus) {
				mStatus = BUTTONMOUSELEAVE;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Lays GlowColor tints over a copy of Image, same size: first a rounded copy of Image on a
		/// 96-alpha tint background, then the same buffer cleared to a plain 64-alpha tint and
		/// drawn again.
		/// </summary>
		private Bitmap ButtonGlow(Color gcol) {
			Bitmap TmpBitmap = new Bitmap(image);
			Graphics grTmp = Graphics.FromImage(TmpBitmap);
			Bitmap Tmpimg = new Bitmap(image.Width, image.Height);
			Graphics grTmp2 = Graphics.FromImage(Tmpimg);
			grTmp2.Clear(Color.FromArgb(96, gcol));
			grTmp2.DrawImage(image, 0, 0);
			grTmp.DrawImage(RoundedCorners(Tmpimg, (int)((bmp.Width + bmp.Height) * 0.05f)), 0, 0);
			// Clearing without redrawing Image leaves a flat tint, so this pass adds a uniform
			// rounded wash over the result.
			grTmp2.Clear(Color.FromArgb(64, gcol));
			grTmp.DrawImage(RoundedCorners(Tmpimg, (int)((bmp.Width + bmp.Height) * 0.05f)), 0, 0);
			grTmp.Dispose();
			grTmp2.Dispose();
			Tmpimg.Dispose();
			return TmpBitmap;
		}

		/// <summary>
		/// Builds the hover composite in three layers on a transparent bitmap the size of img: a
		/// vertical pale-to-strong yellow gradient with 5% rounded corners, GlowImage's radial glow
		/// with 10% corners, then img on top. These colours are fixed and ignore GlowColor.
		/// </summary>
		private Bitmap ImageGlow(Bitmap img) {
			Bitmap TmpBitmap = new Bitmap(img.Width, img.Height);
			Bitmap TmpGlowBitmap = new Bitmap(img.Width, img.Height);
			Rectangle GlowRect = new Rectangle(0, 0, TmpGlowBitmap.Width, TmpGlowBitmap.Height);
			Graphics grTmp = Graphics.FromImage(TmpBitmap);
			Graphics grTmp2 = Graphics.FromImage(TmpGlowBitmap);
			grTmp2.FillRectangle(new LinearGradientBrush(GlowRect, Color.FromArgb(96, 255, 255, 128), Color.FromArgb(160, 255, 255, 0), LinearGradientMode.Vertical), 0, 0, TmpGlowBitmap.Width, TmpGlowBitmap.Height);
			grTmp.DrawImage(RoundedCorners(TmpGlowBitmap, (int)((TmpGlowBitmap.Width + TmpGlowBitmap.Height) * 0.05f)), 0, 0);
			grTmp2.Clear(Color.FromArgb(0, 0, 0, 0));
			grTmp2.DrawImage(GlowImage(TmpGlowBitmap), 0, 0);
			grTmp.DrawImage(RoundedCorners(TmpGlowBitmap, (int)((TmpGlowBitmap.Width + TmpGlowBitmap.Height) * 0.1f)), 0, 0);
			grTmp.DrawImage(img, 0, 0);
			grTmp.Dispose();
			grTmp2.Dispose();
			TmpGlowBitmap.Dispose();
			return TmpBitmap;
		}

		/// <summary>
		/// Returns a new bitmap of the same size where ImageBase shows inside a rounded rectangle
		/// and the corners are transparent; rad is doubled because AddArc takes the square bounding
		/// each quarter circle, so the argument acts as the corner radius.
		/// </summary>
		private Bitmap RoundedCorners(Image ImageBase, int rad) {
			rad = 2 * rad;
			var TmpImg = new Bitmap(ImageBase.Width, ImageBase.Height);
			var TmpGrp = Graphics.FromImage (TmpImg);
			Brush brushTexture = new TextureBrush(ImageBase);
			GraphicsPath TmpPath = new GraphicsPath();

			TmpGrp.Clear(Color.FromArgb(0, 0, 0, 0));
			TmpGrp.SmoothingMode = SmoothingMode.AntiAlias;
			TmpGrp.CompositingQuality = CompositingQuality.HighQuality;
			TmpGrp.InterpolationMode = InterpolationMode.HighQualityBicubic;
			// The arcs go clockwise from the top-left, and the path joins consecutive arcs with
			// straight edges that FillPath closes; the texture brush tiles from the origin, so
			// each pixel stays where it was.
			TmpPath.AddArc(0, 0, rad, rad, 180, 90);
			TmpPath.AddArc(TmpImg.Width - rad, 0, rad, rad, 270, 90);
			TmpPath.AddArc(TmpImg.Width - rad, TmpImg.Height - rad, rad, rad, 0, 90);
			TmpPath.AddArc(0, TmpImg.Height - rad, rad, rad, 90, 90);
			TmpGrp.FillPath(brushTexture, TmpPath);
			TmpGrp.Dispose();
			brushTexture.Dispose();
			TmpPath.Dispose();
  	    	return TmpImg;
		}

		/// <summary>
		/// Fills the bitmap with a path gradient, semi-transparent yellow at the centre fading to
		/// fully transparent at the edge; a one-element SurroundColors gives that colour to every
		/// boundary point.
		/// </summary>
		private Bitmap GlowImage(Bitmap bmpsrc) {
			Graphics g;
			Rectangle GlowRect;
			GraphicsPath path = new GraphicsPath();
			Color[] colors = {Color.FromArgb(0, 0, 0, 0)};
			PathGradientBrush pthGrBrush;
			Bitmap bmp = new Bitmap(bmpsrc.Width, bmpsrc.Height);
			g = Graphics.FromImage(bmp);
			GlowRect = new Rectangle(0, 0, bmpsrc.Width, bmpsrc.Height);
			path.AddRectangle(GlowRect);
			pthGrBrush = new PathGradientBrush(path);
			pthGrBrush.CenterColor = Color.FromArgb(128, 255, 255, 64);
			pthGrBrush.SurroundColors = colors;
			g.SmoothingMode = SmoothingMode.HighQuality;
			g.FillRectangle(pthGrBrush, GlowRect);
			g.Dispose();
			pthGrBrush.Dispose();
			path.Dispose();
			return bmp;
		}

		/// <summary>
		/// Returns a copy of img with each pixel's alpha scaled by opacity; the caller disposes it.
		/// In 32bppArgb the bytes run B, G, R, A, so every fourth byte from offset 3 is alpha:
		/// alpha 255 at opacity 0.5 becomes 127, since the cast truncates 127.5.
		/// </summary>
		private Bitmap FadeControl(Bitmap img) {
			Bitmap TempFImage = new Bitmap(img);
			System.Drawing.Imaging.BitmapData TmpFdata = TempFImage.LockBits(new Rectangle(0, 0, TempFImage.Width, TempFImage.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			IntPtr TmpFptr = TmpFdata.Scan0;
			// With 4 bytes per pixel the rows need no padding, so stride times height covers
			// exactly the pixels.
			int TmpFlen = (System.Math.Abs(TmpFdata.Stride) * TempFImage.Height);
			byte[] TmpFrgbra = new byte[TmpFlen];
			System.Runtime.InteropServices.Marshal.Copy(TmpFptr, TmpFrgbra, 0, TmpFlen);

			for (int x = 0; x < TmpFrgbra.Length; x += 4) {
				TmpFrgbra[x + 3] = (byte)(TmpFrgbra[x + 3] * opacity);
			}
			System.Runtime.InteropServices.Marshal.Copy(TmpFrgbra, 0, TmpFptr, TmpFlen);
			TempFImage.UnlockBits(TmpFdata);
			return TempFImage;
		}



		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			// Frees the four bitmaps the control owns; the constructor ensures none is null.
			if (disposing) {
				image.Dispose();
				imageover.Dispose();
				imagedown.Dispose();
				bmp.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// A transparent background and double buffering let the centred images and glow blend over
		/// the parent without flicker; the 32x32 default also sizes the constructor's placeholders.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			//
			// ButtonCTL
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.DoubleBuffered = true;
			this.Name = "ButtonCTL";
			this.Size = new System.Drawing.Size(32, 32);
			this.ResumeLayout(false);
		}
	}
}
