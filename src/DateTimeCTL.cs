/*
 * A transparent clock control that shows the date, the time or both as gradient text with a light
 * halo, the date row above the time row, each centred horizontally. A 500 ms timer refreshes the
 * two cached strings and repaints, except in design mode. OnPaint measures each string, has
 * CreateBitmap render it into a bitmap of that size, and draws the result; CreateBitmap gets its
 * halo from SetTextBackground, which marks the pixels next to every drawn text pixel.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Photo_Play
{
	public class DateTimeCTL : System.Windows.Forms.UserControl {
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer timerDateTime;

		/// <summary>
		/// Cached text, set in the constructor and on each timer tick, so OnPaint only draws it.
		/// </summary>
		private string strdate = "";
		private string strtime = "";
		/// <summary>
		/// Bottom and top colours of the vertical gradient used to fill the text.
		/// </summary>
		private Color gradientto = Color.FromArgb(255, 64, 196, 255);
		private Color gradientfrom = Color.FromArgb(255, 32, 64, 176);
		private bool showdate = true, showtime = true;

		public DateTimeCTL() {
			// The InitializeComponent call is required for Windows Forms designer support.
			InitializeComponent ();
			strdate = DateTime.Today.ToString("ddd MMM, dd yyy");
			strtime = DateTime.Now.ToLongTimeString();
		}

		public bool ShowDate {
			get {return showdate;}
			// ShowDate and ShowTime do not repaint; the change appears at the next timer-driven
			// repaint.
			set {showdate = value;}
		}

		public bool ShowTime {
			get {return showtime;}
			set {showtime = value;}
		}

		public Color GradientTo {
			get {return gradientto;}
			set {
				gradientto = value;
				this.Invalidate();
			}
		}

		public Color GradientFrom {
			get {return gradientfrom;}
			set {
				gradientfrom = value;
				this.Invalidate();
			}
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) {
			base.OnPaint(e);
			SizeF sizef;
			Font fn;
			int bmpx0 = 0, bmpy0 = 0;
			int rectheight = 0;
			e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
			if (showdate) {
				fn = new Font("Arial", 18, System.Drawing.FontStyle.Bold, GraphicsUnit.Pixel);
				sizef = e.Graphics.MeasureString(strdate, fn);
				// Centres the row, e.g. a 100-pixel string in a 160-pixel control starts at 30;
				// bmpy0 keeps the date row's height so the time row can sit below it.
				bmpx0 = (int)((this.ClientSize.Width - sizef.Width) / 2);
				bmpy0 = (int)sizef.Height;
				using (Bitmap text = CreateBitmap(strdate, fn, sizef)) {
					e.Graphics.DrawImage(text, bmpx0, 0);
				}
				fn.Dispose();
			}
			if (showtime) {
				fn = new Font("Arial", 24, System.Drawing.FontStyle.Bold, GraphicsUnit.Pixel);
				sizef = e.Graphics.MeasureString(strtime, fn);
				bmpx0 = (int)((this.ClientSize.Width - sizef.Width) / 2);
				// Without a date row, the time row starts at the top.
				bmpy0 = showdate ? bmpy0 : 0;
				using (Bitmap text = CreateBitmap(strtime, fn, sizef)) {
					e.Graphics.DrawImage(text, bmpx0, bmpy0);
				}
				fn.Dispose();
			}
		}

		private void timerDateTime_Tick(object sender, System.EventArgs e) {
			// In the designer the strings keep the values set at construction.
			if (! this.DesignMode) {
				strdate = DateTime.Today.ToString("ddd MMM, dd yyy");
				strtime = DateTime.Now.ToLongTimeString();
				this.Invalidate();
			}
		}

		/// <summary>
		/// Renders text into a bitmap sized to the measured string, truncated to whole pixels. The
		/// halo from SetTextBackground is scaled up twice and drawn back at half size, which
		/// returns it to the original size while resampling it, and the gradient text is drawn
		/// again on top. The caller disposes the result.
		/// </summary>
		private Bitmap CreateBitmap(string text, Font font, System.Drawing.SizeF sizef) {
			Bitmap TmpBmp = new Bitmap((int)sizef.Width, (int)sizef.Height);
			using (Bitmap TxtBmp = new Bitmap((int)sizef.Width, (int)sizef.Height)) {
				using (Graphics g = Graphics.FromImage(TxtBmp)) {
					LinearGradientBrush GBrs = new LinearGradientBrush(new Rectangle(0, 0, (int)sizef.Width, (int)sizef.Height), gradientfrom, gradientto, LinearGradientMode.Vertical);
					g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
					g.SmoothingMode = SmoothingMode.HighQuality;
					g.CompositingQuality = CompositingQuality.HighQuality;
					g.InterpolationMode = InterpolationMode.HighQualityBicubic;
					g.DrawString(text, font, GBrs, new PointF(0, 0));
					using (Bitmap Halo = SetTextBackground(TxtBmp))
					using (Bitmap TxtB = new Bitmap(Halo, new Size(TxtBmp.Width * 2, TxtBmp.Height * 2))) {
						using (Graphics g2 = Graphics.FromImage(TmpBmp)) {
							g2.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
							g2.SmoothingMode = SmoothingMode.HighQuality;
							g2.CompositingQuality = CompositingQuality.HighQuality;
							g2.InterpolationMode = InterpolationMode.HighQualityBicubic;
							g2.DrawImage(TxtB, 0, 0, TxtB.Width / 2, TxtB.Height / 2);
							g2.DrawString(text, font, GBrs, new PointF(0, 0));
						}
					}
					GBrs.Dispose();
				}
			}
			return TmpBmp;
		}

		/// <summary>
		/// Returns a same-size bitmap that is transparent except for a light grey, mostly opaque
		/// halo: for each source pixel with a non-zero B, G or R byte, its neighbours above, left,
		/// right and below are set, while the pixel itself stays transparent and the text drawn
		/// later covers it.
		/// </summary>
		private Bitmap SetTextBackground(Bitmap Image) {
			Bitmap TempFImage = new Bitmap(Image.Width, Image.Height);
			System.Drawing.Imaging.BitmapData TmpFdata = TempFImage.LockBits(new Rectangle(0, 0, TempFImage.Width, TempFImage.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			System.Drawing.Imaging.BitmapData TmpFdata2 = Image.LockBits(new Rectangle(0, 0, Image.Width, Image.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			IntPtr TmpFptr = TmpFdata.Scan0;
			int TmpFlen = (System.Math.Abs(TmpFdata.Stride) * TempFImage.Height);
			byte[] TmpFrgba = new byte[TmpFlen];
			System.Runtime.InteropServices.Marshal.Copy(TmpFptr, TmpFrgba, 0, TmpFlen);
			IntPtr TmpFptr2 = TmpFdata2.Scan0;
			int TmpFlen2 = (System.Math.Abs(TmpFdata2.Stride) * Image.Height);
			byte[] TmpFrgba2 = new byte[TmpFlen2];
			System.Runtime.InteropServices.Marshal.Copy(TmpFptr2, TmpFrgba2, 0, TmpFlen2);

			// One row in bytes, so subtracting or adding it reaches the pixel above or below. The
			// loop starts two rows plus one pixel in and stops about two rows before the end,
			// keeping every neighbour write inside the buffer: with a stride of 400, x runs from
			// 804 to below length - 796.
			int xOffset = System.Math.Abs(TmpFdata2.Stride);
			int x0, x1;
			x0 = xOffset * 2 + 4;
			x1 = TmpFrgba2.Length - (xOffset * 2 - 4);
			for (int x = x0; x < x1; x += 4) {
				// The transparent background is all-zero bytes, so any colour in B, G or R marks
				// drawn text; a pixel with only alpha set counts as background.
				if (TmpFrgba2[x + 0] != 0 || TmpFrgba2[x + 1] != 0 || TmpFrgba2[x + 2] != 0) {
					TmpFrgba[(x - xOffset) + 0] = 202;
					TmpFrgba[(x - xOffset) + 1] = 202;
					TmpFrgba[(x - xOffset) + 2] = 202;
					TmpFrgba[(x - xOffset) + 3] = 196;
					TmpFrgba[(x - 4) + 0] = 202;
					TmpFrgba[(x - 4) + 1] = 202;
					TmpFrgba[(x - 4) + 2] = 202;
					TmpFrgba[(x - 4) + 3] = 196;
					TmpFrgba[(x + 4) + 0] = 202;
					TmpFrgba[(x + 4) + 1] = 202;
					TmpFrgba[(x + 4) + 2] = 202;
					TmpFrgba[(x + 4) + 3] = 196;
					TmpFrgba[(x + xOffset) + 0] = 202;
					TmpFrgba[(x + xOffset) + 1] = 202;
					TmpFrgba[(x + xOffset) + 2] = 202;
					TmpFrgba[(x + xOffset) + 3] = 196;
				}
			}
			System.Runtime.InteropServices.Marshal.Copy(TmpFrgba, 0, TmpFptr, TmpFlen);
			TempFImage.UnlockBits(TmpFdata);
			Image.UnlockBits(TmpFdata2);
			return TempFImage;
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The timer belongs to components, so Dispose frees it with the control; it starts enabled
		/// with a 500 ms interval.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timerDateTime = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			//
			// timerDateTime
			//
			this.timerDateTime.Enabled = true;
			this.timerDateTime.Interval = 500;
			this.timerDateTime.Tick += new System.EventHandler(this.timerDateTime_Tick);
			//
			// DateTimeCTL
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.DoubleBuffered = true;
			this.Name = "DateTimeCTL";
			this.Size = new System.Drawing.Size(160, 60);
			this.ResumeLayout(false);
		}
	}
}
