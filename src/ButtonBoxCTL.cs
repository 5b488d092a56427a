/*
 * Shows a picture centred in a small control and makes it act as a button, repainting it in three
 * states: plain, hovered and pressed. The mouse handlers move one status field between those
 * states. On entering hover or press they call ButtonGlow, which writes a copy of the picture
 * tinted toward the glow colour into a second bitmap of the same size. OnPaint draws either that
 * tinted copy or the untouched picture, so the tint is computed once per state change rather than
 * on every paint. From a left press until the next release, hover and leave events are ignored.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Photo_Play {
     public class ButtonBoxCTL : UserControl {    
          /// <summary>
          /// Status codes held in mStatus; OnPaint draws the tinted copy for the move and down
          /// codes and the plain picture for anything else.
          /// </summary>
          protected const int BUTTONMOUSEDOWN = 300;
          protected const int BUTTONMOUSEUP = 301;
          protected const int BUTTONMOUSEMOVE = 302;
          protected const int BUTTONMOUSELEAVE = 303;
          /// <summary>
          /// Starts in the leave state, so the first paint shows the plain picture.
          /// </summary>
          private int mStatus = BUTTONMOUSELEAVE;  
          /// <summary>
          /// True from a left press until the next mouse-up; while set, move and leave events leave
          /// mStatus alone, so the pressed tint stays even if the pointer wanders off.
          /// </summary>
          private bool mdstatus;
          protected Color glowcolor = Color.Blue;
          /// <summary>
          /// Lock results and byte buffers for ButtonGlow; each call fills them afresh, so nothing
          /// carries over between calls.
          /// </summary>
          private BitmapData BaseData;
          private BitmapData BmpData;
          private IntPtr ptrBase;
          private IntPtr ptrBmp;
          private int bytesBase;
          private int bytesBmp;
          private byte[] addressBase;
          private byte[] addressBmp;
          /// <summary>
          /// Tinted copy drawn in the hover and pressed states; it must match image's size, because
          /// ButtonGlow locks it with image's rectangle.
          /// </summary>
          private Bitmap bmp;
          protected Bitmap image;
          protected bool autofit;
          private System.ComponentModel.IContainer components;

          public ButtonBoxCTL() {
               InitializeComponent();
               this.MouseDown += new MouseEventHandler(ButtonCTL_MouseDown);
               this.MouseUp += new MouseEventHandler(ButtonCTL_MouseUp);
               this.MouseMove += new MouseEventHandler(ButtonCTL_MouseMove);
               this.MouseLeave += new EventHandler(ButtonCTL_MouseLeave);             
               // The field has no initializer, so this branch runs on every construction and gives
               // image and bmp blank bitmaps at the client size, which the Image setter and
               // Dispose then free without a null check.
               if (image == null) {
                    image = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
                    bmp = new Bitmap(image.Width, image.Height);
                    this.Invalidate();
               }
          }

          public Bitmap Image {
               get {
                    return image;
               }
               set {
                    // The picture is copied, so the control does not share the caller's bitmap.
                    // The bitmaps that it replaces are freed.
                    Bitmap old = image;
                    image = new Bitmap(value);
                    old.Dispose();
                    bmp.Dispose();
                    // Recreated at the new picture's size for ButtonGlow; it stays blank until the
                    // next hover or press fills it.
                    bmp = new Bitmap(image.Width,image.Height);
                    if (autofit) {
                        AutoFitControl();
                    }                    
                    this.Invalidate();
               }
          }
          public bool AutoFit {
               get {
                    return autofit;
               }
               set {
                    if (value) {
                         AutoFitControl();    
                    }
                    autofit = value;
                    // The one-pixel change raises OnResize, which refits and removes the extra
                    // pixel. With autofit off nothing would take it away, so it is not made.
                    if (autofit) {
                         this.Width = this.Width + 1;
                    }
               }                              
          }
          public Color GlowColor {
               get {
                    return glowcolor;
               }
               set {
                    // A new colour only shows after the next hover or press runs ButtonGlow; the
                    // repaint here redraws whatever tint bmp already holds.
                    glowcolor = value;                    
                    this.Invalidate();
               }
          }
          /// <summary>
          /// Sizes the control to the picture plus the border drawn around it, 2 pixels for a
          /// single line and 4 for a 3D border; a 48×32 picture with a 3D border gives a 52×36
          /// control.
          /// </summary>
          protected void AutoFitControl() {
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
          protected override void OnPaint(PaintEventArgs e) {
               base.OnPaint(e);
               if (mStatus == BUTTONMOUSEMOVE) {
                    // Integer centring: a 31-pixel-wide picture in a 40-pixel client area starts
                    // at x = (40 − 31) / 2 = 4; a picture larger than the client area gets a
                    // negative offset and is clipped on both sides.
                    e.Graphics.DrawImage(bmp,(this.ClientSize.Width - bmp.Width) / 2,(this.ClientSize.Height - bmp.Height) / 2); 
               }
               else if (mStatus == BUTTONMOUSEDOWN) {      
                    e.Graphics.DrawImage(bmp,(this.ClientSize.Width - bmp.Width) / 2,(this.ClientSize.Height - bmp.Height) / 2); 
               } else {                          
                    if (image != null) {                                                          
                         e.Graphics.DrawImage(image,(this.ClientSize.Width - image.Width) / 2,(this.ClientSize.Height - image.Height) / 2); 
                    }                      
               }                
          }
          protected override void OnResize(EventArgs e) {
               base.OnResize(e);
               // With autofit on, any resize is answered by fitting back to the picture, so the
               // size follows the picture rather than the caller.
               if (autofit) {
                    AutoFitControl();
               }                              
               this.Invalidate();
          }
          private void ButtonCTL_MouseDown(Object sender, MouseEventArgs e) {
               // Only the left button presses; the weaker 0.4 blend keeps more of the picture than
               // the 0.6 hover tint.
               if (e.Button == MouseButtons.Left) {
                    mStatus = BUTTONMOUSEDOWN;
                    mdstatus = true;
                    ButtonGlow(glowcolor,0.4F);
                    this.Invalidate();
               }
          }
          private void ButtonCTL_MouseUp(Object sender, MouseEventArgs e) {             
               // A release of any button ends a press, and the state drops to leave even if the
               // pointer is still over the control; the next mouse move brings back the hover
               // tint.
               if (mdstatus) {
                    mStatus = BUTTONMOUSELEAVE;
                    mdstatus = false;
                    this.Invalidate();
               }
          }
          private void ButtonCTL_MouseMove(Object sender, MouseEventArgs e) {
               // Acts once on entering hover, so the tint is not recomputed on every move event.
               if (mStatus != BUTTONMOUSEMOVE && !mdstatus) {
                    mStatus = BUTTONMOUSEMOVE;    
                    ButtonGlow(glowcolor,0.6F);
                    this.Invalidate();
               }  
          }
          private void ButtonCTL_MouseLeave(Object sender, EventArgs e) {
               if (mStatus != BUTTONMOUSELEAVE && !mdstatus) {
                    mStatus = BUTTONMOUSELEAVE;
                    this.Invalidate();
               }
          }                    
          /// <summary>
          /// Reads image and writes bmp as 32-bit ARGB, whose bytes lie in memory as blue, green,
          /// red, alpha; both are copied to managed arrays and blended, and only bmp's array is
          /// copied back.
          /// </summary>
          private void ButtonGlow(Color gcol,float blend) {              
              BaseData = image.LockBits(new Rectangle(0,0,image.Width,image.Height),ImageLockMode.ReadOnly,System.Drawing.Imaging.PixelFormat.Format32bppArgb);
              BmpData = bmp.LockBits(new Rectangle(0,0,image.Width,image.Height),ImageLockMode.ReadWrite,System.Drawing.Imaging.PixelFormat.Format32bppArgb);
              ptrBase = BaseData.Scan0;
              ptrBmp = BmpData.Scan0; 
              // Stride can be negative for bottom-up bitmaps, so its absolute value times the
              // height gives the buffer length, including any row padding.
              bytesBase = Math.Abs(BaseData.Stride) * image.Height;
              addressBase = new byte[bytesBase];
              bytesBmp = Math.Abs(BmpData.Stride) * image.Height;
              addressBmp = new byte[bytesBmp];                
              Marshal.Copy(ptrBase,addressBase,0,bytesBase);
              Marshal.Copy(ptrBmp,addressBmp,0,bytesBmp);
              for (int i = 0;i<addressBase.Length;i = i + 4) {                    
                   // Fully transparent pixels are skipped and keep whatever bmp held, so the tint
                   // follows the picture's shape.
                   if (addressBase[i + 3] != 0) {
                        // Each channel moves linearly toward the glow colour: with blend 0.6, blue
                        // 200 and a glow blue of 255 give 200 × 0.4 + 255 × 0.6 = 233.
                        addressBmp[i  ] =  (byte)(addressBase[i] * (1.0F - blend) + (gcol.B * blend));
                        addressBmp[i + 1] =  (byte)(addressBase[i + 1] * (1.0F - blend) + (gcol.G * blend)); 
                        addressBmp[i + 2] =  (byte)(addressBase[i + 2] * (1.0F - blend) + (gcol.R * blend));
                        // Alpha is copied unchanged, so semi-transparent edges keep their original
                        // transparency.
                        addressBmp[i + 3] =  addressBase[i + 3];                        
                   }                    
              }
              Marshal.Copy(addressBmp,0,ptrBmp,bytesBmp);
              // Both bitmaps are unlocked here, before OnPaint draws bmp.
              image.UnlockBits(BaseData);
              bmp.UnlockBits(BmpData);             
          }                         
          /// <summary>
          /// Also frees the two bitmaps the control holds; because the setters copy, neither
          /// belongs to a caller.
          /// </summary>
          protected override void Dispose( bool disposing ) {
               if( disposing ) {
                    if (components != null) {
                         components.Dispose();
                    }
                    image.Dispose();
                    bmp.Dispose();
               }
               base.Dispose( disposing );
          }
          private void InitializeComponent() {
               this.SuspendLayout();
               this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
               this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
               this.BackColor = System.Drawing.Color.Transparent;
               this.DoubleBuffered = true;
               this.Name = "ButtonBoxCTL";
               this.Size = new System.Drawing.Size(32, 32);
               this.ResumeLayout(false);
          }
     }
}
