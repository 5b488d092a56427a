/*
 * Program starts a Windows Forms application showing PhotoForm after handing it the command-line
 * arguments, and PhotoFX holds effect settings and turns an image into a new processed bitmap.
 * Callers set the Effect flags and the numeric properties, then call ProcessImageEffect. That
 * method copies the input and passes the copy through each enabled effect in a fixed order. Each
 * effect builds a fresh bitmap, and Next disposes the one it was made from. The pixel effects lock
 * a bitmap as 32bpp ARGB, copy its bytes into an array, edit them and copy them back, and the UI
 * message queue is pumped between steps.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using System.Drawing.Imaging;

namespace Photo_Play {
internal static class Program {

               /// <summary>
               /// Windows Forms needs a single-threaded apartment on the UI thread for COM-based
               /// features such as the clipboard and common dialogs.
               /// </summary>
               [STAThread]
               static void Main(string[] args) {
                              // The arguments are stored in a static before the form is
                              // constructed, so they are already set while its constructor runs.
                              PhotoForm.Args = args;
                              // Both calls must come before the first window is created;
                              // SetCompatibleTextRenderingDefault throws if a window already
                              // exists.
                              Application.EnableVisualStyles();
                              Application.SetCompatibleTextRenderingDefault(false);
                              Application.Run(new PhotoForm());
               }
}


/// <summary>
/// Numeric settings are percentages of the image's average side, (Width + Height) / 2, turned into
/// pixels inside each effect. The same setting therefore gives proportionally sized results on
/// small and large images.
/// </summary>
class PhotoFX {
               /// <summary>
               /// The flags combine freely, except that efxrimage suppresses the rounded-corner and
               /// fade steps and efxnone suppresses everything.
               /// </summary>
               bool efxnone, efxrimage, efxrcorners, efxfadeedges, efxcolframe;
               bool efxgrayscale, efxtransparency;
               int fadesize = 5;
               int framesize = 5;
               int radius = 5;
               /// <summary>
               /// Multiplies every pixel's alpha byte in TransparencyImage, so 1 leaves alpha
               /// unchanged.
               /// </summary>
               float opacity = 1;
               Color framecolor = Color.White;

               public PhotoFX() {
               }

               /// <summary>
               /// Clamping to 0..1 keeps alpha times opacity within a byte; for example 1.5 is
               /// stored as 1 and -0.2 as 0.
               /// </summary>
               public float Transparency {
                              set {
                                             if (value < 0) {
                                                            value = 0;
                                             } else if (value > 1) {
                                                            value = 1;
                                             }
                                             opacity = value;
                              }
                              get { return opacity; }
               }

               /// <summary>
               /// Kept to 0..20 percent of the average side; for a 200x100 image the largest band
               /// is 150 * 20 / 100 = 30 pixels.
               /// </summary>
               public int FadeSize {
                              set {
                                             if (value < 0) {
                                                            value = 0;
                                             } else if (value > 20) {
                                                            value = 20;
                                             }
                                             fadesize = value;
                              }
                              get { return fadesize; }
               }

               /// <summary>
               /// Same 0..20 percent range as FadeSize, applied to the border width in
               /// ColorFrameImage.
               /// </summary>
               public int FrameSize {
                              set {
                                             if (value < 0) {
                                                            value = 0;
                                             } else if (value > 20) {
                                                            value = 20;
                                             }
                                             framesize = value;
                              }
                              get { return framesize; }
               }

               /// <summary>
               /// Kept to 0..100 percent; RoundedCorners then limits the resulting corner diameter
               /// to the image's width and height.
               /// </summary>
               public int Radius {
                              set {
                                             if (value < 0) {
                                                            value = 0;
                                             } else if (value > 100) {
                                                            value = 100;
                                             }
                                             radius = value;
                              }
                              get { return radius; }
               }

               public Color FrameColor {
                              set { framecolor = value; }
                              get { return framecolor; }
               }

               /// <summary>
               /// When set, ProcessImageEffect returns its input untouched whatever the other flags
               /// say.
               /// </summary>
               public bool EffectNone {
                              set { efxnone = value; }
                              get { return efxnone; }
               }

               public bool EffectRoundedImage {
                              set { efxrimage = value; }
                              get { return efxrimage; }
               }

               public bool EffectRoundedCorners {
                              set { efxrcorners = value; }
                              get { return efxrcorners; }
               }

               public bool EffectFadeEdges {
                              set { efxfadeedges = value; }
                              get { return efxfadeedges; }
               }



               public bool EffectColorFrame {
                              set { efxcolframe = value; }
                              get { return efxcolframe; }
               }
   


               public bool EffectGrayScale {
                              set { efxgrayscale = value; }
                              get { return efxgrayscale; }
               }
   


               public bool EffectTransparency {
                              set { efxtransparency = value; }
                              get { return efxtransparency; }
               }
   

               /// <summary>
               /// Steps run as grayscale, circular crop, rounded corners, edge fade, color frame,
               /// then transparency. Each step reads the previous step's output, and the
               /// transparency step scales alpha already lowered by the fade or cleared by a crop.
               /// </summary>
               public Image ProcessImageEffect(Image image) {
   
                              // This path hands back the caller's own object rather than a copy;
                              // every other path returns a new bitmap.
                              if (efxnone)
                                             return image;

                              // Working on a copy means the first Next disposes this copy and
                              // never the caller's image.
                              Bitmap bmp = new Bitmap(image);

 
                              if (efxgrayscale) {
                                             bmp = Next(bmp, GrayScaleImage(bmp));
                                             // DoEvents lets the form repaint and handle input
                                             // between steps, and the short sleep yields the
                                             // thread briefly.
                                             Application.DoEvents();
                                             Thread.Sleep(2);
                              }
                              
                              if (efxrimage) {
                                             bmp = Next(bmp, RoundedImage(bmp));
                                             Application.DoEvents();
                                             Thread.Sleep(2);
                              }

                              // A circular crop already clips the image, so corners and fade are
                              // applied only when it is off.
                              if (efxrcorners && !efxrimage) {
                                             bmp = Next(bmp, RoundedCorners(bmp, radius));
                                             Application.DoEvents();
                                             Thread.Sleep(2);
                              }

                              if (efxfadeedges && !efxrimage) {
                                             bmp = Next(bmp, FadeImageEdge(bmp, fadesize));
                                             Application.DoEvents();
                                             Thread.Sleep(2);
                              }

                              // The frame enlarges the bitmap, so corners are rounded again
                              // afterwards to round the frame's outer edge as well as the inner
                              // image.
                              if (efxcolframe) {
                                             bmp = Next(bmp, ColorFrameImage(bmp, framecolor, framesize));
                                             if (efxrcorners && !efxrimage) {
                                                            bmp = Next(bmp, RoundedCorners(bmp, radius));
                                                            Application.DoEvents();
                                                            Thread.Sleep(2);
                                             }
                                             Application.DoEvents();
                                             Thread.Sleep(2);
                              }

                              // Runs last so the opacity also covers the frame added above.
                              if (efxtransparency) {
                                             bmp = Next(bmp, TransparencyImage(bmp, opacity));
                                             Application.DoEvents();
                                             Thread.Sleep(2);
                              }


                              return bmp;
               }

               /// <summary>
               /// Each effect gives back a new bitmap, which takes the place of the one that it
               /// was made from; that one is freed.
               /// </summary>
               static Bitmap Next(Bitmap from, Image result) {
                              // The cast holds because every effect method in this class returns a
                              // Bitmap.
                              from.Dispose();
                              return (Bitmap)result;
               }


               Image RoundedCorners(Image ImageBase, int rad) {

                              // The percentage becomes pixels from the average side; Radius 5 on a
                              // 200x100 image gives 150 * 5 / 100 = 7.5, truncated to 7.
                              rad = (int)((ImageBase.Width + ImageBase.Height) / 2f * rad / 100);

                              // A minimum of 1 keeps the arcs non-empty, and the upper limits keep
                              // a corner arc from exceeding either side.
                              rad = rad < 1 ? 1 : rad;
                              rad = rad > ImageBase.Width ? ImageBase.Width : rad;
                              rad = rad > ImageBase.Height ? ImageBase.Height : rad;



                              // The canvas is cleared to fully transparent below, so anything
                              // outside the path stays see-through.
                              Bitmap RC = new Bitmap(ImageBase.Width, ImageBase.Height);
                              Graphics g = Graphics.FromImage(RC);
                              // The texture brush tiles from the canvas origin, so a filled pixel
                              // at (x, y) takes the source pixel at (x, y) with no shift.
                              Brush brush = new TextureBrush(ImageBase);
                              GraphicsPath gp = new GraphicsPath();

                              g.Clear(Color.FromArgb(0, 0, 0, 0));
                              g.SmoothingMode = SmoothingMode.AntiAlias;

                              try {
                                             // rad is the diameter of each corner ellipse. The
                                             // arcs go top-left, top-right, bottom-right and
                                             // bottom-left, and the path joins their ends with
                                             // straight edges.
                                             gp.AddArc(0, 0, rad, rad, 180, 90);
                                             gp.AddArc(RC.Width - rad, 0, rad, rad, 270, 90);
                                             gp.AddArc(RC.Width - rad, RC.Height - rad, rad, rad, 0, 90);
                                             gp.AddArc(0, RC.Height - rad, rad, rad, 90, 90);
                              } catch {}


                              // Filling the path copies the source only inside the rounded
                              // rectangle; antialiasing gives the curved edges partial alpha.
                              g.FillPath(brush, gp);
                              g.Dispose();
                              brush.Dispose();
                              gp.Dispose();

                              return RC;

               }

               Image RoundedImage(Image ImageBase) {

                              // The shorter side sets the square canvas and the circle's diameter.
                              int size = ImageBase.Width <= ImageBase.Height ? ImageBase.Width : ImageBase.Height;

                              Bitmap FormedImage = new Bitmap(size, size);
                              Graphics g = Graphics.FromImage(FormedImage);

                              // The offsets are zero or negative, centring the crop; a 300x200
                              // image gives size 200, X = -50 and Y = 0.
                              int X = (size - ImageBase.Width) / 2;
                              int Y = (size - ImageBase.Height) / 2;

                              g.DrawImage(ImageBase, X, Y);

                              // The brush is made from the square after the image is drawn on it
                              // and before the clear below empties the canvas, so only the circle
                              // filled from the brush remains.
                              Brush brush = new TextureBrush(FormedImage);
                              GraphicsPath gp = new GraphicsPath();

                              g.Clear(Color.FromArgb(0, 0, 0, 0));
                              g.SmoothingMode = SmoothingMode.AntiAlias;

                              try {
                                             // All four arcs share one size-by-size ellipse at the
                                             // origin, so their quarters join into a full circle
                                             // touching the square's edges.
                                             gp.AddArc(0, 0, size, size, 180, 90);
                                             gp.AddArc(FormedImage.Width - size, 0, size, size, 270, 90);
                                             gp.AddArc(FormedImage.Width - size, FormedImage.Height - size, size, size, 0, 90);
                                             gp.AddArc(0, FormedImage.Height - size, size, size, 90, 90);
                              } catch {}

                              g.FillPath(brush, gp);
                              g.Dispose();
                              brush.Dispose();
                              gp.Dispose();
                              return FormedImage;

               }

               Image ColorFrameImage(Image ImageBase, Color col, int fsize) {

                              // Frame thickness in pixels; FrameSize 5 on a 200x100 image gives 7,
                              // and at least 1 pixel is always used.
                              fsize = (int)((ImageBase.Width + ImageBase.Height) / 2f * fsize / 100);
                              fsize = fsize < 1 ? 1 : fsize;

                              // These are the size the image is stretched to, already 2 * fsize
                              // larger than the source; the canvas below is another 2 * fsize
                              // larger.
                              int width = (int)(ImageBase.Width + fsize * 2f);
                              int height = (int)(ImageBase.Height + fsize * 2f);

                              Bitmap bmp = new Bitmap(1, 1);

                              try {

                                             // The 1x1 placeholder is freed once the frame is made.
                                             Bitmap framed = new Bitmap(width + fsize * 2, height + fsize * 2);
                                             bmp.Dispose();
                                             bmp = framed;
                                             Graphics g = Graphics.FromImage(bmp);
                                             g.Clear(col);
                                             g.SmoothingMode = SmoothingMode.AntiAlias;
                                             // The image is stretched to width by height at
                                             // (fsize, fsize), leaving a band of col on every
                                             // side. A 200x100 image gives a 228x128 canvas with
                                             // the image drawn at 214x114 and a 7-pixel border.
                                             g.DrawImage(ImageBase, fsize, fsize, width, height);
                                             g.Dispose();
                              } catch {}

                              //clear corners
                              if (efxrimage) {
                                             // Cropping the framed square to a circle turns the
                                             // border into a ring; Next disposes the square frame
                                             // bitmap.
                                             return Next(bmp, RoundedImage(bmp));
                              }
                              return bmp;
               }

               Image FadeImageEdge(Image ImageBase, int fadsize) {

                              // Band width in pixels; FadeSize 5 on a 200x100 image gives 7, and
                              // the band is limited to the image's width and height.
                              fadsize = (int)((ImageBase.Width + ImageBase.Height) / 2f * fadsize / 100);
                              // The band is kept within the image, as the rounded corners' arcs are.
                              fadsize = fadsize > ImageBase.Width ? ImageBase.Width : fadsize;
                              fadsize = fadsize > ImageBase.Height ? ImageBase.Height : fadsize;

                              // In 32bpp ARGB memory each pixel is blue, green, red, alpha, so
                              // only the byte at offset 3 of each pixel changes here.
                              Bitmap BitmapFadedEdge = new Bitmap(ImageBase, ImageBase.Width, ImageBase.Height);
                              BitmapData bitmapData = BitmapFadedEdge.LockBits(new Rectangle(0, 0, BitmapFadedEdge.Width,
                                                  BitmapFadedEdge.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);

                              IntPtr scan0 = bitmapData.Scan0;

                              Int32 stride = bitmapData.Stride;

                              // At 32 bits per pixel the stride is width * 4 with no padding, so
                              // rows lie back to back in the array.
                              Int32 bit_length = Math.Abs(stride) * BitmapFadedEdge.Height;

                              byte[] rgbValues = new byte[bit_length];

                              System.Runtime.InteropServices.Marshal.Copy(scan0, rgbValues, 0, bit_length);

                              // avg is the alpha factor, rising by 1/fadsize per row or column and
                              // capped at 1.
                              float avg = 1f / fadsize;

                              int i = 0;
                              int j = 0;


                              try {
                                             // Top band: row k of the first fadsize rows is scaled
                                             // by (k + 1) / fadsize; with a band of 4 the rows get
                                             // 0.25, 0.5, 0.75 and 1.
                                             while (j < bitmapData.Stride * fadsize) {

                                                            rgbValues[j + 3] = (byte)(rgbValues[j + 3] * avg);

                                                            j += 4; // next pixel
                                                            i += 4;

                                                            // At the end of a row the factor steps up for the
                                                            // next row.
                                                            if (i >= bitmapData.Stride) {

                                                                           i = 0; // next line
                                                                           avg += 1f / fadsize;
                                                                           avg = avg < 1f ? avg : 1f;
                                                            }
                                             }

                                             j = 0;
                                             // Each pass handles one row, fading its leftmost and
                                             // rightmost fadsize pixels together.
                                             while (j < rgbValues.Length) {

                                                            avg = (1f / fadsize);
                                                            // i is the offset from the row start to the first
                                                            // pixel of the right band, and stays fixed while j
                                                            // walks the left band.
                                                            i = (bitmapData.Stride - (fadsize * 4));
                                                            for (int x = 0; x < fadsize; x++) {

                                                                           // Left column x gets (x + 1) / fadsize while its
                                                                           // partner in the right band gets 1 - (x + 1) /
                                                                           // fadsize. With a band of 4 the right side goes
                                                                           // 0.75, 0.5, 0.25, 0, so the outermost pixel becomes
                                                                           // fully transparent.
                                                                           rgbValues[j + 3] = (byte)(rgbValues[j + 3] * avg); // original alpha
                                                                           rgbValues[i + j + 3] = (byte)(rgbValues[i + j + 3] * (1f - avg)); // mirrored/opposite alpha


                                                                           j += 4; // next pixel
                                                                           avg += 1f / fadsize;
                                                                           avg = avg < 1f ? avg : 1f;
                                                            }

                                                            // After the inner loop j sits fadsize pixels into
                                                            // the row, so adding the rest of the stride lands on
                                                            // the next row's start.
                                                            j += bitmapData.Stride - (fadsize * 4); // next row
                                             }

                                             i = 0;
                                             avg = (1f / fadsize);

                                             // Bottom band: starts fadsize rows from the end, and
                                             // row k is scaled by 1 - (k + 1) / fadsize, so the
                                             // last row reaches 0.
                                             j = rgbValues.Length - (bitmapData.Stride * fadsize);
                                             while (j < rgbValues.Length) {

                                                            rgbValues[j + 3] = (byte)(rgbValues[j + 3] * (1f - avg)); // mirror alpha array
                                                            j += 4; // next pixel
                                                            i += 4;

                                                            if (i >= bitmapData.Stride) {

                                                                           i = 0; // next line
                                                                           avg += 1f / fadsize;
                                                                           avg = avg < 1f ? avg : 1f;
                                                            }
                                             }
                              } catch {}
                              // Copy the RGB values back to the bitmap
                              System.Runtime.InteropServices.Marshal.Copy(rgbValues, 0, scan0, bit_length);

                              BitmapFadedEdge.UnlockBits(bitmapData);

                              return BitmapFadedEdge;
               }

               /// <summary>
               /// Replaces blue, green and red with a weighted sum of 0.30 red, 0.59 green and 0.11
               /// blue, leaving alpha alone. The weights add to 1, so the result fits a byte; red
               /// 200, green 100 and blue 50 give 60 + 59 + 5.5 = 124.5, stored as 124.
               /// </summary>
               Image GrayScaleImage(Image ImageBase) {

                              Bitmap GrayScale = new Bitmap(ImageBase, ImageBase.Width, ImageBase.Height);
                              BitmapData bitmapData = GrayScale.LockBits(new Rectangle(0, 0, GrayScale.Width,
                                                  GrayScale.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);

                              IntPtr scan0 = bitmapData.Scan0;

                              Int32 stride = bitmapData.Stride;

                              int bit_length = Math.Abs(stride) * GrayScale.Height;

                              byte[] rgbValues = new byte[bit_length];

                              System.Runtime.InteropServices.Marshal.Copy(scan0, rgbValues, 0, bit_length);

                              byte gray;

                              for (int b = 0; b < rgbValues.Length; b += 4) {
                                             gray = (byte)(rgbValues[b] * .11 + rgbValues[b + 1] * .59 + rgbValues[b + 2] * .30);
                                             rgbValues[b] = rgbValues[b + 1] = rgbValues[b + 2] = gray;
                              }

                              System.Runtime.InteropServices.Marshal.Copy(rgbValues, 0, scan0, bit_length);

                              GrayScale.UnlockBits(bitmapData);

                              return GrayScale;
               }

               /// <summary>
               /// Scales every alpha byte by op; alpha 255 with op 0.5 becomes 127.
               /// </summary>
               Image TransparencyImage(Image ImageBase, float op) {

                              Bitmap Transparency = new Bitmap(ImageBase, ImageBase.Width, ImageBase.Height);
                              BitmapData bitmapData = Transparency.LockBits(new Rectangle(0, 0, Transparency.Width,
                                                  Transparency.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);

                              IntPtr scan0 = bitmapData.Scan0;

                              Int32 stride = bitmapData.Stride;

                              int bit_length = Math.Abs(stride) * Transparency.Height;

                              byte[] rgbValues = new byte[bit_length];

                              System.Runtime.InteropServices.Marshal.Copy(scan0, rgbValues, 0, bit_length);


                              for (int b = 0; b < rgbValues.Length; b += 4) {
                                             rgbValues[b + 3] = (byte)(rgbValues[b + 3] * op);
                              }

                              System.Runtime.InteropServices.Marshal.Copy(rgbValues, 0, scan0, bit_length);

                              Transparency.UnlockBits(bitmapData);

                              return Transparency;
               }

               /// <summary>
               /// Copies the image and sets alpha to 0 for each pixel whose blue, green and red
               /// bytes all differ from the three values compared; any pixel matching at least one
               /// keeps its alpha.
               /// </summary>
               Image ClearImageFrame(Image ImageFrame) {
                              Bitmap _ImageFrame = new Bitmap(ImageFrame, ImageFrame.Width, ImageFrame.Height);
                              BitmapData bitmapData = _ImageFrame.LockBits(new Rectangle(0, 0, _ImageFrame.Width,
                                                  _ImageFrame.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);

                              IntPtr scan0 = bitmapData.Scan0;

                              Int32 stride = bitmapData.Stride;

                              int bit_length = Math.Abs(stride) * _ImageFrame.Height;

                              byte[] rgbValues = new byte[bit_length];

                              System.Runtime.InteropServices.Marshal.Copy(scan0, rgbValues, 0, bit_length);

                              for (int b = 0; b < rgbValues.Length; b += 4) {
                                             if (rgbValues[b] != 255 && rgbValues[b + 1] != 176 && rgbValues[b + 2] != 64)
                                                            rgbValues[b + 3] = 0;
                              }

                              System.Runtime.InteropServices.Marshal.Copy(rgbValues, 0, scan0, bit_length);

                              _ImageFrame.UnlockBits(bitmapData);

                              return _ImageFrame;
               }
}

}
