/*
 * Draws a button from up to three supplied pictures: a normal one, one shown while the pointer
 * hovers and one shown while the left button is held. The mouse handlers move a status field
 * between those states, and OnPaint picks the matching picture and centres it in the client area.
 * In the normal state the picture can be drawn faded: FadeControl builds a temporary copy whose
 * alpha is scaled by Opacity, rebuilt and disposed on each such paint. From a left press until the
 * following release, hover and leave events do not change the state.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;

namespace Photo_Play {
     public class ButtonCTLNG : UserControl {
          private const int BUTTONMOUSEDOWN = 300;
          private const int BUTTONMOUSEUP = 301;
          private const int BUTTONMOUSEMOVE = 302;
          private const int BUTTONMOUSELEAVE = 303;          
          /// <summary>
          /// Starts in the leave state, so the normal picture is shown first.
          /// </summary>
          private int mStatus = BUTTONMOUSELEAVE;
          private Bitmap image;
          /// <summary>
          /// Each of the three pictures is centred by its own size, so they need not match.
          /// </summary>
          private Bitmap imageover;
          private Bitmap imagedown;
          private bool autofit;
          /// <summary>
          /// True between a left press and the next mouse-up; it stops move and leave from
          /// replacing the pressed picture.
          /// </summary>
          private bool mdstatus;
          private bool enablefading;
          /// <summary>
          /// Alpha multiplier for the faded normal picture, kept within 0 to 1 by the Opacity
          /// setter.
          /// </summary>
          private float opacity = 1F;
          private Bitmap bmp;
          private System.ComponentModel.IContainer components;

          public ButtonCTLNG() {
               InitializeComponent();
               this.MouseDown += new MouseEventHandler(ButtonCTL_MouseDown);
               this.MouseUp += new MouseEventHandler(ButtonCTL_MouseUp);
               this.MouseMove += new MouseEventHandler(ButtonCTL_MouseMove);
               this.MouseLeave += new EventHandler(ButtonCTL_MouseLeave);
               // Always true here, since the field has no initializer; the blank bitmaps give the
               // picture setters and Dispose an object to free.
               if (image == null) {
                    image = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
                    imageover = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
                    imagedown = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
                    bmp = new Bitmap(this.ClientSize.Width,this.ClientSize.Height);
                    this.Invalidate();
               }
          }

          public Bitmap Image {
               get {                     
                    return image;
               }
               set {
                    // Each picture setter copies its bitmap rather than keeping the caller's
                    // instance, and frees the copy that it replaces.
                    Bitmap old = image;
                    image = new Bitmap(value);
                    old.Dispose();
                    if (autofit) {
                        AutoFitControl();
                    }                                        
                    this.Invalidate();
               }
          }
          public Bitmap ImageOver {
               get {
                    return imageover;
               }
               set {
                    Bitmap old = imageover;
                    imageover = new Bitmap(value);
                    old.Dispose();
                    this.Invalidate();
               }
          }
          public Bitmap ImageDown {
               get {                     
                    return imagedown;
               }
               set {
                    Bitmap old = imagedown;
                    imagedown = new Bitmap(value);
                    old.Dispose();
                    this.Invalidate();
               }
          }                            
          public bool AutoFit {
               get {                       
                    return autofit;
               }
               set {
                    // Fits at once when turned on; once the flag is set, OnResize keeps refitting
                    // on every later resize.
                    if (value) {
                         AutoFitControl();    
                    }
                    autofit = value;                    
                    this.Invalidate();
               }                              
          }
          public bool EnableFading {
               get {
                    return enablefading;
               }
               set {
                    // Read only in OnPaint, and this setter does not invalidate, so a change shows
                    // at the next repaint.
                    enablefading = value;
               }
          }
          public float Opacity {
               get {
                    return opacity;
               }
               set {
                    // Out-of-range values are clamped rather than rejected: 1.5 becomes 1 and −0.2
                    // becomes 0.
                    if (value < 0.0F) {
                         value = 0.0F;
                    } else if (value > 1.0F) {
                         value = 1.0F;
                    }  
                    opacity = value;
                    this.Invalidate();
               }
          }
          /// <summary>
          /// Control size is the picture size plus 2 pixels for a single border or 4 for a 3D
          /// border; a 32×32 picture with a single border gives a 34×34 control.
          /// </summary>
          private void AutoFitControl() {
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
               e.Graphics.SmoothingMode = SmoothingMode.HighQuality;                
               if (mStatus == BUTTONMOUSEMOVE) {                         
                    if (imageover != null) {
                         // Centred with integer division: a 20×20 hover picture in a 32×32 client
                         // area is drawn at (6, 6).
                         e.Graphics.DrawImage(imageover,(this.ClientSize.Width - imageover.Width) / 2,(this.ClientSize.Height - imageover.Height) / 2); 
                    }
               } else if (mStatus == BUTTONMOUSEDOWN) {                    
                    if (imagedown != null) {
                         e.Graphics.DrawImage(imagedown,(this.ClientSize.Width - imagedown.Width) / 2,(this.ClientSize.Height - imagedown.Height) / 2); 
                    }                         
               } else {                         
                    if (image != null) {                         
                         if (enablefading) {                                                   
                              // The faded copy is rebuilt on every paint in the normal state and
                              // disposed right after drawing, so a new Opacity leaves no cached
                              // bitmap to refresh.
                              using (Bitmap faded = FadeControl(image)) {
                                   e.Graphics.DrawImage(faded,(this.ClientSize.Width - image.Width) / 2,(this.ClientSize.Height - image.Height) / 2); 
                              }
                         } else {
                              e.Graphics.DrawImage(image,(this.ClientSize.Width - image.Width) / 2,(this.ClientSize.Height - image.Height) / 2); 
                         }                         
                    }                      
               }                
          }
          protected override void OnResize(EventArgs e) {
               base.OnResize(e);
               if (autofit) {
                    AutoFitControl();
               }                              
               this.Invalidate();
          }
          private void ButtonCTL_MouseDown(Object sender, MouseEventArgs e) {
               // Only the left button starts a press, but a release of any button in MouseUp ends
               // it.
               if (e.Button == MouseButtons.Left) {
                    mStatus = BUTTONMOUSEDOWN;
                    mdstatus = true;                    
                    this.Invalidate();
               }
          }
          private void ButtonCTL_MouseUp(Object sender, MouseEventArgs e) {             
               if (mdstatus) {
                    // Release returns to the normal picture even with the pointer still over the
                    // control; the next move restores the hover picture.
                    mStatus = BUTTONMOUSELEAVE;
                    mdstatus = false;
                    this.Invalidate();
               }
          }
          private void ButtonCTL_MouseMove(Object sender, MouseEventArgs e) {
               // Acts only on the change into hover, not on every move event.
               if (mStatus != BUTTONMOUSEMOVE && !mdstatus) {
                    mStatus = BUTTONMOUSEMOVE;                         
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
          /// Returns a new bitmap that the caller must dispose; img itself is not changed.
          /// </summary>
          private Bitmap FadeControl(Bitmap img) {
               Bitmap faded = new Bitmap(img);
               // Locked as 32-bit ARGB, whose bytes run blue, green, red, alpha, so every fourth
               // byte from index 3 is an alpha value.
               BitmapData fadedData = faded.LockBits(new Rectangle(0,0,faded.Width,faded.Height),ImageLockMode.ReadWrite,PixelFormat.Format32bppArgb);
               IntPtr ptrFaded = fadedData.Scan0;                    
               // The absolute stride times the height covers every row, padding included, even for
               // a bottom-up bitmap with negative stride.
               int bytesFaded = Math.Abs(fadedData.Stride) * faded.Height;
               byte[] addressFaded = new byte[bytesFaded];                                                                                     
               Marshal.Copy(ptrFaded,addressFaded,0,bytesFaded);                  
               for (int k = 0; k < addressFaded.Length; k = k + 4) {                                                      
                    // Only alpha changes and the colour bytes stay as they are: opacity 0.5 turns
                    // alpha 200 into 100, and the cast truncates, so 201 × 0.5 = 100.5 also
                    // becomes 100.
                    addressFaded[k + 3] = (byte)(addressFaded[k + 3] * opacity); 
               }                                                                                                                                                     
               Marshal.Copy(addressFaded,0,ptrFaded,bytesFaded);   
               faded.UnlockBits(fadedData);
               return faded;
          }                         
          /// <summary>
          /// Frees all four bitmaps the control created or copied.
          /// </summary>
          protected override void Dispose( bool disposing ) {
               if( disposing ) {
                    if (components != null) {
                         components.Dispose();
                    }
                    image.Dispose();
                    imageover.Dispose();
                    imagedown.Dispose();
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
               this.Name = "ButtonCTLNG";
               this.Size = new System.Drawing.Size(32, 32);
               this.ResumeLayout(false);
          }
     }
}
