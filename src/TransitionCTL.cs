// TransitionCTL - control that display static image with no transition effect or 
//                 with random or selected transition effect.
//                 The next image will replace the current visible image after the 
//                 transition effect is completed. 

using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;

namespace Photo_Play
{
    public partial class TransitionCTL : UserControl
    {
        #region TransitionCTL Instance Variable Declarations
        /// <summary>
        /// Definition of Transition effect to be aplied.
        /// </summary>
        public const int TRANSITNONE = 200;
        /// <summary>
        /// The style codes run from 200 to 209 and are what Transition and Timer_Tick switch on;
        /// the designer's TransMode names and TransModeint codes are paired by index, so those two
        /// arrays must keep the same order as each other.
        /// </summary>
        public const int TRANSITRAND = 201;
        public const int TRANSITBLINDS = 202;
        public const int TRANSITBOX = 203;
        public const int TRANSITFADE = 204;
        public const int TRANSITFLIP = 205;
        public const int TRANSITSLIDE = 206;
        public const int TRANSITSPIN = 207;
        public const int TRANSITSTRETCH = 208;
        public const int TRANSITWIPE = 209;

        /// <summary>
        /// Created in TransitionCTL_Load rather than in the constructor, so a random transition
        /// needs the Load event to have run first.
        /// </summary>
        Random rnd;
        /// <summary>
        /// Index of the last random pick, 0 to 7; starting at -1 lets the first pick be any of
        /// them, after which RandomTransition never repeats the previous effect.
        /// </summary>
        int rnum = -1;
        /// <summary>
        /// Number of horizontal bands for the blinds effect; each band is rectBase.Height divided
        /// by this, so 600 pixels and 12 blinds give 50-row bands.
        /// </summary>
        int blindsnum = 12;
        /// <summary>
        /// Gap in pixels between the bottom of the caption bitmap and the bottom edge of the
        /// control when OnPaint draws the caption.
        /// </summary>
        int textbottomspace = 15;

        /// <summary>
        /// Lock results shared by the pixel routines; each routine locks and unlocks its bitmaps
        /// within one call, so these carry nothing between frames.
        /// </summary>
        BitmapData BaseData, SrcData, TmpData, RotData;
        IntPtr ptrBase, ptrSrc, ptrTmp, ptrRot;
        int bytesBase, bytesSrc, bytesTmp, bytesRot;
        /// <summary>
        /// Managed copies of locked pixel buffers. In Format32bppArgb every pixel is four bytes
        /// with alpha in the fourth, so the loops step by 4 and row starts lie Stride bytes apart.
        /// </summary>
        byte[] addressBase, addressSrc, addressTmp, addressRot;

        /// <summary>
        /// ImgBase is the canvas painted during a transition; it starts as the old picture and each
        /// frame writes into it. ImgSrc holds the new picture on a canvas of the same size, ImgTmp
        /// an unchanged copy of the old one, ImgRot the scaled new picture for the spin, bmp a
        /// scratch bitmap for spin and stretch, and bmpfname the cached caption.
        /// </summary>
        Bitmap ImgBase = null, ImgSrc = null, ImgTmp = null,
               ImgRot = null, bmp = null, bmpfname = null;
        /// <summary>
        /// The picture shown when no transition runs, drawn into Rect; setImage and SetImageBase
        /// replace and dispose it, and it is the old picture of the next transition.
        /// </summary>
        public Image image;
        /// <summary>
        /// Owned copy of the incoming picture; at the end of a transition SetImageBase copies it
        /// into image, and rebuilds after ResetTransit reuse it.
        /// </summary>
        Image imagesrc;
        /// <summary>
        /// Graphics kept open on bmp between spin frames so RotateImage can dispose it at the next
        /// frame; TransitStretch also assigns it.
        /// </summary>
        Graphics gfx;
        /// <summary>
        /// rectBase is the union of the old and new picture areas in client coordinates and the
        /// size of every transition canvas; rectSrc and rectDst are each picture's place inside it.
        /// </summary>
        Rectangle rectBase, rectSrc, rectDst;
        Size wsize;
        /// <summary>
        /// Per-effect progress: opacity for the fade, rSize as band height for blinds or as size
        /// percent for spin, angle in degrees for spin, and x and y as the shrinking float insets
        /// for box.
        /// </summary>
        float opacity, rSize, angle, x, y;
        /// <summary>
        /// Column or row progress and the step per tick; Frames is the tick count passed to
        /// Transition, and every effect derives frameSize or its increments by dividing by it.
        /// </summary>
        int xWipe, xPos, yPos, Frames, frameSize;
        /// <summary>
        /// Where image is drawn when no transition runs, as computed by imageRect.
        /// </summary>
        Rectangle Rect;
        /// <summary>
        /// Style whose Process method Timer_Tick calls; for a random transition it holds the effect
        /// actually chosen, not TRANSITRAND.
        /// </summary>
        int transStyle;
        bool zwindow;
        /// <summary>
        /// Flip phase flag: true while the old picture narrows, false while the new one widens.
        /// processImage clears it when there is no old picture, so the flip then starts in the
        /// second phase.
        /// </summary>
        bool isBaseImage = true;
        /// <summary>
        /// True while a transition animates: OnPaint draws ImgBase instead of image, and Timer_Tick
        /// stops the timer once it is false.
        /// </summary>
        public bool inTrans;

        string strtext = "";
        /// <summary>
        /// Caption text that bmpfname was built for; OnPaint rebuilds the bitmap only when it
        /// differs from strtext.
        /// </summary>
        string tmptext = "";
        /// <summary>
        /// Times each frame's work so the Process methods can sleep for the rest of a minimum frame
        /// time.
        /// </summary>
        Stopwatch sw = new Stopwatch();
        /// <summary>
        /// Set by OnResize and Reset; the next tick of a running effect rebuilds its canvases from
        /// image and imagesrc at the current client size and restarts its progress. Only a Process
        /// method clears it, so after an idle resize the first tick of the next transition rebuilds
        /// once more.
        /// </summary>
        public bool ResetTransit;
        /// <summary>
        /// Line count and widest line width from SplitintoLines; CreateTextImage sizes the caption
        /// bitmap from them, so SplitintoLines must run first.
        /// </summary>
        int nline;
        int maxWidth;
        #endregion

        public TransitionCTL()
        {
            // Sets the timer interval to 1 ms and hooks Timer_Tick and the Load handler.
            InitializeComponent();
        }

        /// <summary>
        /// true  - scale image to fill window, 
        /// false - scale image size to original size
        /// </summary>
        public bool ZoomToWindow
        {
            get { return zwindow; }
            // Takes effect at the next setImage, resize or transition; setting it neither relays
            // out nor repaints.
            set { zwindow = value; }
        }

        /// <summary>
        /// set for blinds transition
        /// </summary>
        public int BlindsNumbers
        {
            get { return blindsnum; }
            // Read only when a blinds transition is prepared or reset, so a change does not affect
            // one in progress.
            set { blindsnum = value; }
        }

        /// <summary>
        /// set text Bottom space.
        /// </summary>
        public int TextBottomSpace
        {
            get { return textbottomspace; }
            set { textbottomspace = value; }
        }

        /// <summary>
        /// Image caption text. The image caption text is center at the bottom of the image.
        /// </summary>
        public override string Text
        {
            get { return strtext; }
            // Stored in strtext instead of the base Text; the setter does not invalidate, so the
            // caption appears at the next paint.
            set { strtext = value; }
        }

        private void TransitionCTL_Load(object sender, EventArgs e)
        {
            // random number generator
            rnd = new Random();
        }

        // Reformat the image caption text
        protected string[] SplitintoLines()
        {
            // Split drops the separators, so each piece loses the character after it; the array
            // slots are then reused to hold the merged lines, and the separators are read back
            // from strtext.
            string[] strline = strtext.Split(' ', '\\', '_', '-', '.');
            // Same font as CreateTextImage, so the widths measured here match what is drawn.
            Font font = new Font("Arial", 14, FontStyle.Bold, GraphicsUnit.Pixel);
            SizeF sizeline, sizeline2;
            Graphics gText = this.CreateGraphics();
            sizeline = gText.MeasureString(strtext, font);
            if (sizeline.Width < this.ClientSize.Width)
            {
                strline[0] = strtext;
                nline      = 1;
                maxWidth   = (int)sizeline.Width;
                gText.Dispose();
                font.Dispose();
                return strline;
            }
            string spc = "";
            int i, j;
            maxWidth = 0;
            for (j = 1, nline = 0; nline < strline.Length && j < strline.Length; nline++)
            {
                // A new line starts with the piece that did not fit on the line before.
                if (nline > 0)
                    strline[nline] = strline[j++];
                // Each line before this one lost the separator after it to Split.
                i = nline;
                for (int k = 0; k < nline; k++)
                {
                    i += strline[k].Length;
                }
                for (; nline < strline.Length && j < strline.Length; j++)
                {
                    sizeline = gText.MeasureString(strline[nline], font);
                    sizeline2 = gText.MeasureString(strline[j], font);

                    // The test adds the two measured widths and leaves out the separator between
                    // them.
                    if ((sizeline.Width + sizeline2.Width) >= this.ClientSize.Width)
                    {
                        break;
                    }

                    // The separator is the character just after the current line's text in
                    // strtext, at the line's start offset plus its length.
                    spc = strtext.Substring(i + strline[nline].Length, 1);
                    strline[nline] = string.Format("{0}{1}{2}", strline[nline], spc, strline[j]);
                    // The merged piece's slot is emptied so it is not placed again; later lines
                    // overwrite slots in order.
                    strline[j] = "";
                }
                // find max width of strline
                sizeline = gText.MeasureString(strline[nline], font);
                // maxWidth ends as the widest line and becomes the caption bitmap's width.
                maxWidth = maxWidth < sizeline.Width ? (int)sizeline.Width : maxWidth;
            }
            gText.Dispose();
            font.Dispose();

            return strline;
        }

        // create image caption with shadow
        protected Bitmap CreateTextImage()
        {
            // Used only to measure the first line, whose height is then used for every row.
            Graphics gText = this.CreateGraphics();
            SizeF sizeline;
            // The top Rectangle of the Shadow
            Rectangle r1;
            int w, h;
            // The Graphics Path of the two Rectangles
            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
            // Surround Colors For the Shadow Only Needs 1 Color
            Color[] colors = { Color.Transparent };
            // The PathGradient Brush
            System.Drawing.Drawing2D.PathGradientBrush pthGrBrush;
            // Reformat the Text to Fit
            string[] strte = SplitintoLines();
            // The Font to Be Used
            System.Drawing.Font fnt = new Font("Arial", 14, FontStyle.Bold, GraphicsUnit.Pixel);
            // Grab the Size of the Text
            sizeline = gText.MeasureString(strte[0], fnt);
            // Create A Image That will Hold the Image and the Text
            Bitmap bmp = new Bitmap(maxWidth, (int)(sizeline.Height * nline));
            // Grab the Graphics from it to do the drawing
            gText.Dispose();
            // Drawing now goes into the caption bitmap, maxWidth wide and nline line heights tall.
            gText = Graphics.FromImage(bmp);
            for (int i = 0; i < nline; i++)
            {
                sizeline = gText.MeasureString(strte[i], fnt);
                // Centres the line: with maxWidth 300 and a 200-pixel line, w is 50.
                w = (int)((maxWidth - sizeline.Width) / 2);
                h = (int)(sizeline.Height * i);

                // The glow reaches 10 pixels past the text on each side; for the widest line it
                // starts at -10 and is cut by the bitmap edges.
                r1 = new Rectangle(w - 10, h, (int)sizeline.Width + 20, (int)sizeline.Height);

                // The path holds this line's rectangle alone, so the gradient centres on it.
                gp.Reset();
                gp.AddRectangle(r1);

                // Create a Path Gradient Brush
                pthGrBrush = new System.Drawing.Drawing2D.PathGradientBrush(gp);
                // White at the centre fading to transparent at the rectangle edge makes the soft
                // light patch behind the text.
                pthGrBrush.CenterColor = Color.White;
                pthGrBrush.SurroundColors = colors;

                // and Antialias it for nice Screen Fonts
                gText.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                gText.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

                // Fill in the rectangles with the brush
                gText.FillRectangle(pthGrBrush, r1);
                pthGrBrush.Dispose();

                // Now Draw the Text on top of it
                gText.DrawString(strte[i], fnt, Brushes.Black, new PointF(w, h));
            }
            gText.Dispose();
            gp.Dispose();
            fnt.Dispose();

            // Marks the bitmap as current so OnPaint does not rebuild it until Text changes.
            tmptext = strtext;
            // OnPaint keeps the result in bmpfname and disposes it when a new caption replaces it.
            return bmp;
        }

        // Slow
        protected override void OnPaint(PaintEventArgs e)
        {
            // Drawing order is picture first, caption on top.
            base.OnPaint(e);
            if (inTrans)
            {
                // Any exception while drawing the canvas is caught, so the caption still paints
                // this frame.
                try
                {
                    e.Graphics.DrawImage(ImgBase, rectBase);
                }
                catch { }
            }
            else
            {
                if (image != null)
                {
                    e.Graphics.DrawImage(image, Rect);
                }
            }
            // The caption is centred horizontally and raised by textbottomspace: in a 640 by 480
            // control a 300 by 34 caption with spacing 15 is drawn at 170, 431.
            if (strtext != null && strtext != "")
            {
                if (tmptext != strtext)
                {
                    if (bmpfname != null)
                        bmpfname.Dispose();
                    bmpfname = CreateTextImage();
                }
                e.Graphics.DrawImage(
                    bmpfname,
                    (this.Width - bmpfname.Width) / 2,
                    this.Height - (bmpfname.Height + textbottomspace));
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Recomputes where the resting picture goes for the new client size.
            if (image != null)
            {
                if (zwindow)
                {
                    wsize = FitImageToWindow(image.Width, image.Height);
                    Rect = imageRect(wsize.Width, wsize.Height);
                }
                else
                {
                    Rect = imageRect(image.Width, image.Height);
                }
            }
            // A running transition rebuilds its canvases on its next tick; without this, rectBase
            // would keep the old size.
            ResetTransit = true;
            this.Invalidate();
        }

        public void setImage(Image bmp)
        {
            // Cleared first so OnPaint shows image rather than a half-done canvas, and the next
            // timer tick stops the timer.
            inTrans = false;
            if (image != null)
                image.Dispose();

            try
            {
                // The caller's picture is copied, so the caller keeps ownership of bmp and may
                // dispose it.
                image = new Bitmap(bmp);
                if (zwindow)
                {
                    wsize = FitImageToWindow(image.Width, image.Height);
                    Rect = imageRect(wsize.Width, wsize.Height);
                }
                else
                {
                    Rect = imageRect(image.Width, image.Height);
                }
            }
            catch
            {
                // On any failure building the copy, a blank bitmap of the client size is shown
                // instead.
                image = new Bitmap(ClientSize.Width, ClientSize.Height);
                Rect = imageRect(image.Width, image.Height);
            }
            this.Invalidate();
        }

        public void Reset()
        {
            // Same effect as a resize: a running transition rebuilds its canvases and restarts its
            // progress on the next tick.
            ResetTransit = true;
        }

        /// <summary>
        /// setup transition effect and start transition timer
        /// </summary>
        /// <param name="bmpdst"></param>
        /// <param name="tframes"></param>
        /// <param name="tStyle"></param>
        public void Transition(Image bmpdst, int tframes, int tStyle)
        {
            // Style and frame count are stored before dispatch; every Prepare method divides by
            // Frames, so it needs to be positive. inTrans is cleared here and each Prepare sets it
            // again just before starting the timer.
            transStyle = tStyle;
            Frames = tframes;
            inTrans = false;
            switch (tStyle)
            {
                case TRANSITNONE:
                    setImage(bmpdst);
                    break;
                case TRANSITRAND:
                    RandomTransition(bmpdst);
                    break;
                case TRANSITBOX:
                    PrepareTransitBox(bmpdst);
                    break;
                case TRANSITBLINDS:
                    PrepareTransitBlinds(bmpdst);
                    break;
                case TRANSITFADE:
                    PrepareTransitFade(bmpdst);
                    break;
                case TRANSITFLIP:
                    PrepareTransitFlip(bmpdst);
                    break;
                case TRANSITSLIDE:
                    PrepareTransitSlide(bmpdst);
                    break;
                case TRANSITSPIN:
                    PrepareTransitSpin(bmpdst);
                    break;
                case TRANSITSTRETCH:
                    PrepareTransitStretch(bmpdst);
                    break;
                case TRANSITWIPE:
                    PrepareTransitWipe(bmpdst);
                    break;
                default:
                    // An unknown style does nothing visible, but transStyle and Frames are already
                    // replaced.
                    break;
            }
        }

        private void RandomTransition(Image bmpdst)
        {
            int pick = -1;
            while (rnum == (pick = rnd.Next(0, 8))) ;
            rnum = pick;

            switch (pick)
            {
                case 0:
                    transStyle = TRANSITBOX;
                    PrepareTransitBox(bmpdst);
                    break;
                case 1:
                    transStyle = TRANSITBLINDS;
                    PrepareTransitBlinds(bmpdst);
                    break;
                case 2:
                    transStyle = TRANSITFADE;
                    PrepareTransitFade(bmpdst);
                    break;
                case 3:
                    transStyle = TRANSITFLIP;
                    PrepareTransitFlip(bmpdst);
                    break;
                case 4:
                    transStyle = TRANSITSLIDE;
                    PrepareTransitSlide(bmpdst);
                    break;
                case 5:
                    transStyle = TRANSITSPIN;
                    PrepareTransitSpin(bmpdst);
                    break;
                case 6:
                    transStyle = TRANSITSTRETCH;
                    PrepareTransitStretch(bmpdst);
                    break;
                case 7:
                    transStyle = TRANSITWIPE;
                    PrepareTransitWipe(bmpdst);
                    break;
                default:
                    break;
            }
        }

        #region Prepare Wipe Transit

        /// <summary>
        /// Every Prepare method follows the same order: SetImageSource copies the new picture into
        /// imagesrc, processImage lays the current image and imagesrc onto two canvases of rectBase
        /// size, effect state is set, inTrans is set, then the timer starts. With rectBase 800 wide
        /// and 40 frames the wipe reveals 20 columns per tick.
        /// </summary>
        private void PrepareTransitWipe(Image bmpdst)
        {
            SetImageSource(bmpdst);
            processImage(image, imagesrc);
            frameSize = (int)((float)rectBase.Width / Frames);
            xWipe = 0;
            // inTrans must be true before the timer starts, or the first tick stops it.
            inTrans = true;
            Timer.Start();
        }

        /// <summary>
        /// Each tick copies the next strip of columns from ImgSrc into ImgBase; earlier strips stay
        /// because ImgBase is not rebuilt between ticks.
        /// </summary>
        private void ProcessTransitWipe()
        {
            if (ResetTransit)
            {
                processTransitData();
                frameSize = (int)((float)rectBase.Width / Frames);
                xWipe = 0;
                ResetTransit = false;
            }
            // The timer fires every millisecond, so each step is timed and padded with a sleep on
            // the UI thread to at least 5 ms; Timer_Tick stops the timer meanwhile, so ticks do
            // not overlap.
            sw.Reset();
            sw.Start();
            TransitWipe();
            sw.Stop();
            if (sw.ElapsedMilliseconds < 5)
                Thread.Sleep((int)(5 - sw.ElapsedMilliseconds));

            // Once the strip start has passed the width, SetImageBase makes the new picture the
            // resting image and inTrans false makes OnPaint draw it at Rect.
            if (xWipe > rectBase.Width)
            {
                Timer.Stop();
                inTrans = false;
                SetImageBase();
                Invalidate();
            }
            // Advanced after the check, so the strip drawn this tick started at the old xWipe.
            xWipe += frameSize;
        }
        #endregion Prepare Wipe Transit

        #region Prepare Fade Transit

        /// <summary>
        /// ImgTmp keeps the old picture unchanged, because each frame writes a blend of ImgTmp and
        /// ImgSrc over ImgBase.
        /// </summary>
        private void PrepareTransitFade(Image bmpdst)
        {
            SetImageSource(bmpdst);
            processImage(image, imagesrc);
            if (ImgTmp != null)
                ImgTmp.Dispose();
            ImgTmp = new Bitmap(ImgBase);
            opacity = 0;
            inTrans = true;
            Timer.Start();
        }

        private void ProcessTransitFade()
        {
            if (ResetTransit)
            {
                processTransitData();
                if (ImgTmp != null)
                    ImgTmp.Dispose();
                ImgTmp = new Bitmap(ImgBase);
                opacity = 0;
                ResetTransit = false;
            }
            sw.Reset();
            sw.Start();
            TransitFade();
            sw.Stop();
            if (sw.ElapsedMilliseconds < 15)
                Thread.Sleep((int)(15 - sw.ElapsedMilliseconds));

            // With 20 frames opacity rises 0.05 per tick and has to pass 1, so the fade takes
            // about Frames + 1 ticks.
            if (opacity > 1)
            {
                Timer.Stop();
                inTrans = false;

                // The old-picture copy is no longer needed once the new picture is in place.
                if (ImgTmp != null)
                    ImgTmp.Dispose();
                SetImageBase();

                Invalidate();
            }
            // Advanced after the check, so the first frame blends at opacity 0.
            opacity += 1f / Frames;
        }
        #endregion Prepare Fade Transit

        #region Prepare Flip Transit

        /// <summary>
        /// isBaseImage is set before processImage, which clears it when there is no old picture so
        /// the flip starts with the new one.
        /// </summary>
        private void PrepareTransitFlip(Image bmpdst)
        {
            SetImageSource(bmpdst);
            isBaseImage = true;
            processImage(image, imagesrc);
            if (ImgTmp != null)
                ImgTmp.Dispose();
            ImgTmp = new Bitmap(ImgBase);
            // With rectBase 800 wide and 40 frames, frameSize is 20: the old picture narrows by 40
            // pixels a tick from 780 towards the middle, then the new picture widens 80, 120 and
            // so on up to 800.
            frameSize = (int)((float)rectBase.Width / Frames);
            if (isBaseImage)
                xPos = frameSize / 2;
            else
                xPos = rectBase.Width / 2;
            inTrans = true;
            Timer.Start();
        }

        private void ProcessTransitFlip()
        {
            if (ResetTransit)
            {
                isBaseImage = true;
                processImage(image, imagesrc);
                if (ImgTmp != null)
                    ImgTmp.Dispose();
                ImgTmp = new Bitmap(ImgBase);
                frameSize = (int)((float)rectBase.Width / Frames);
                if (isBaseImage)
                    xPos = frameSize / 2;
                else
                    xPos = rectBase.Width / 2;

                ResetTransit = false;
            }
            sw.Reset();
            sw.Start();
            TransitionFlip();
            sw.Stop();
            if (sw.ElapsedMilliseconds < 10)
                Thread.Sleep((int)(10 - sw.ElapsedMilliseconds));

            // Once the old picture has closed to the middle, the phase switches and xPos jumps one
            // step past the middle; the step added below then gives the new picture its first
            // width.
            if ((xPos >= rectBase.Width / 2) && isBaseImage)
            {
                xPos = rectBase.Width / 2 + frameSize;
                isBaseImage = false;
            }
            // Ends on the tick where the new picture is drawn at full width, xPos equal to
            // rectBase.Width.
            if (xPos >= rectBase.Width)
            {
                Timer.Stop();
                inTrans = false;
                SetImageBase();
                Invalidate();
            }
            xPos += frameSize;
        }
        #endregion Prepare Flip Transit

        #region Prepare Slide Transit

        /// <summary>
        /// Slide uses half the frames: 800 pixels over 40 frames gives 40 columns per tick, so xPos
        /// runs 0, 40 up to 800 in 21 ticks.
        /// </summary>
        private void PrepareTransitSlide(Image bmpdst)
        {
            SetImageSource(bmpdst);
            processImage(image, imagesrc);
            if (ImgTmp != null)
                ImgTmp.Dispose();
            ImgTmp = new Bitmap(ImgBase);
            frameSize = (int)(rectBase.Width / (Frames / 2f));
            xPos = 0;
            inTrans = true;
            Timer.Start();
        }

        /// <summary>
        /// Each tick rebuilds every row from ImgSrc and ImgTmp, so earlier contents of ImgBase do
        /// not matter.
        /// </summary>
        private void ProcessTransitSlide()
        {
            if (ResetTransit)
            {
                processImage(image, imagesrc);
                if (ImgTmp != null)
                    ImgTmp.Dispose();
                ImgTmp = new Bitmap(ImgBase);
                frameSize = (int)(rectBase.Width / (Frames / 2f));
                xPos = 0;
                ResetTransit = false;
            }
            sw.Reset();
            sw.Start();
            TransitionSlide();
            sw.Stop();
            if (sw.ElapsedMilliseconds < 20)
                Thread.Sleep((int)(20 - sw.ElapsedMilliseconds));

            // The tick with xPos equal to the width shows the new picture across the full width,
            // then the transition ends.
            if (xPos >= rectBase.Width)
            {
                Timer.Stop();
                inTrans = false;
                SetImageBase();
                Invalidate();
            }
            xPos += frameSize;
        }
        #endregion Prepare Slide Transit

        #region Prepare Spin Transit

        /// <summary>
        /// ImgTmp keeps the old picture for the background and bmp is the layer the rotated new
        /// picture is drawn on; both match rectBase, and the spin starts at 1 percent size and 0
        /// degrees.
        /// </summary>
        private void PrepareTransitSpin(Image bmpdst)
        {
            SetImageSource(bmpdst);
            processImage(image, imagesrc);
            if (ImgTmp != null)
                ImgTmp.Dispose();
            ImgTmp = SetBitmap(ImgBase);
            if (bmp != null)
                bmp.Dispose();
            bmp = new Bitmap(
                rectBase.Width,
                rectBase.Height,
                PixelFormat.Format32bppArgb);
            rSize = 1;
            angle = 0;
            inTrans = true;
            Timer.Start();
        }

        /// <summary>
        /// Each tick scales ImgSrc to rSize percent, and RotateImage turns it by angle about the
        /// centre of bmp and lays that over the old picture in ImgBase.
        /// </summary>
        private void ProcessTransitSpin()
        {
            if (ResetTransit)
            {
                processTransitData();
                if (ImgTmp != null)
                    ImgTmp.Dispose();
                ImgTmp = SetBitmap(ImgBase);
                if (bmp != null)
                    bmp.Dispose();
                bmp = new Bitmap(
                    rectBase.Width,
                    rectBase.Height,
                    PixelFormat.Format32bppArgb);
                rSize = 1;
                angle = 0;
                ResetTransit = false;
            }
            sw.Reset();
            sw.Start();
            try
            {
                // The new picture is scaled to rSize percent each frame, and to 1 pixel at least,
                // as at 1% of a picture narrower than 100 pixels. The scaled picture of the frame
                // before is freed.
                if (ImgRot != null)
                    ImgRot.Dispose();
                ImgRot = SetBitmap(
                    ImgSrc,
                    Math.Max(1, (int)(ImgSrc.Width * (rSize / 100f))),
                    Math.Max(1, (int)(ImgSrc.Height * (rSize / 100f))));

                RotateImage((int)angle);
            }
            catch
            {
                // Any exception while scaling or rotating puts the 48 by 48 Error resource in
                // ImgTmp and centres a 48-pixel rectBase in the client area, the area OnPaint
                // draws ImgBase into.
                ImgTmp = new Bitmap(Properties.Resources.Error, 48, 48);
                rectBase.X = (ClientSize.Width - 48) / 2;
                rectBase.Y = (ClientSize.Height - 48) / 2;
                rectBase.Width  = 48;
                rectBase.Height = 48;
            }
            sw.Stop();
            if (sw.ElapsedMilliseconds < 20)
                Thread.Sleep((int)(20 - sw.ElapsedMilliseconds));

            // The effect ends only at the end of a full turn once rSize has reached 100; otherwise
            // the angle wraps to 0 and the spin goes on. Timer_Tick invalidates after this step,
            // so the final picture is painted.
            if (angle >= 360)
            {
                angle = 0;
                if (rSize >= 100)
                {
                    inTrans = false;
                    Timer.Stop();
                    gfx.Dispose();

                    if (ImgRot != null)
                        ImgRot.Dispose();
                    if (bmp != null)
                        bmp.Dispose();
                    SetImageBase();
                }
            }
            // Growth speeds up in three stages. With 40 frames it is 1.25 percent a tick below 25,
            // 2 below 60, then 5 up to 100, so from 1 percent about 20, 17 and 8 ticks.
            if (rSize < 25)
            {
                rSize += (100f / Frames / 2);
            }
            else if (rSize < 60 )
            {
                rSize += (100f / Frames / 1.25f);
            }
            else if (rSize < 100)
            {
                rSize += (100f / Frames * 2);
            }
            else
            {
                rSize = 100;
            }
            // Near full size the last part of a turn runs at 12 degrees a tick, so the turn ends
            // 336, 348, 360 instead of 336, 360.
            if (angle >= 336 && rSize >= 90)
            {
                angle += 12;
            }
            else
            {
                angle += 24;
            }
        }
        #endregion Prepare Spin Transit

        #region Prepare Box Transit

        /// <summary>
        /// The new picture appears as a rectangle growing from the centre of rectBase; x and y are
        /// the float insets from each side, starting at half the width and height.
        /// </summary>
        private void PrepareTransitBox(Image bmpdst)
        {
            SetImageSource(bmpdst);
            processImage(image, imagesrc);

            x = rectBase.Width / 2f;
            y = rectBase.Height / 2f;

            xPos = (int)x;
            yPos = (int)y;
            inTrans = true;
            Timer.Start();
        }

        /// <summary>
        /// Each tick copies the current centre rectangle from ImgSrc into ImgBase; it only grows,
        /// so earlier copies stay covered.
        /// </summary>
        private void ProcessTransitBox()
        {
            if (ResetTransit)
            {
                processTransitData();

                x = rectBase.Width / 2f;
                y = rectBase.Height / 2f;

                xPos = (int)x;
                yPos = (int)y;
                ResetTransit = false;
            }
            sw.Reset();
            sw.Start();
            TransitBox();
            sw.Stop();
            if (sw.ElapsedMilliseconds < 10)
                Thread.Sleep((int)(10 - sw.ElapsedMilliseconds));

            // Both insets start at half the size and lose a 1/Frames share of it each tick, so
            // they go negative together, about Frames + 2 ticks in.
            if (x < 0 && y < 0)
            {
                Timer.Stop();
                inTrans = false;
                SetImageBase();
                Invalidate();
            }
            // With 800 by 600 and 40 frames the insets shrink by 10 and 7.5 pixels a tick; the
            // float values keep the fractions and the int copies are clamped at 0.
            x -= (float)rectBase.Width / 2 / Frames;
            y -= (float)rectBase.Height / 2 / Frames;
            xPos = (int)x;
            yPos = (int)y;
            xPos = xPos > 0 ? xPos : 0;
            yPos = yPos > 0 ? yPos : 0;
        }
        #endregion Prepare Box Transit

        #region Prepare Blinds Transit

        /// <summary>
        /// rSize is the band height here: 600 pixels and 12 blinds give 50 rows, and with 40 frames
        /// frameSize is 2 rows a tick, never below 1.
        /// </summary>
        private void PrepareTransitBlinds(Image bmpdst)
        {
            SetImageSource(bmpdst);
            processImage(image, imagesrc);
            rSize = (float)rectBase.Height / blindsnum;
            // half frames will use to copy image base on
            frameSize = (int)(rSize / (Frames / 2f));
            frameSize = frameSize > 0 ? frameSize : 1;
            yPos = 0;
            inTrans = true;
            Timer.Start();
        }

        /// <summary>
        /// Each tick copies the first yPos rows of every band from ImgSrc, so the bands fill from
        /// their top edges.
        /// </summary>
        private void ProcessTransitBlinds()
        {
            if (ResetTransit)
            {
                processImage(image, imagesrc);
                rSize = (float)rectBase.Height / blindsnum;
                // half frames will use to copy image base on
                frameSize = (int)(rSize / Frames * 2f);
                frameSize = frameSize > 0 ? frameSize : 1;
                yPos = 0;
                ResetTransit = false;
            }
            sw.Reset();
            sw.Start();
            TransitionBlinds();
            sw.Stop();
            if (sw.ElapsedMilliseconds < 15)
                Thread.Sleep((int)(15 - sw.ElapsedMilliseconds));

            // Ends once yPos passes the band height, after about rSize / frameSize ticks.
            if (yPos > rSize)
            {
                Timer.Stop();
                inTrans = false;
                SetImageBase();
                Invalidate();
            }
            yPos += frameSize;
        }
        #endregion Prepare Blinds Transit

        #region Prepare Stretch Transit

        /// <summary>
        /// bmp keeps the old picture, since each stretch frame clears ImgBase and draws both
        /// pictures afresh.
        /// </summary>
        private void PrepareTransitStretch(Image bmpdst)
        {
            SetImageSource(bmpdst);
            processImage(image, imagesrc);
            if (bmp != null)
                bmp.Dispose();
            bmp = new Bitmap(ImgBase);
            // Frames/2 is integer division, so an odd count rounds down, and it is 1 at least.
            // With 20 frames, 800/10 gives 80 columns per frame, and the stretch completes in
            // about half the frames.
            frameSize = (int)((float)rectBase.Width / Math.Max(Frames / 2, 1));
            xPos = 0;
            inTrans = true;
            Timer.Start();
        }

        private void ProcessTransitStretch()
        {
            if (ResetTransit)
            {
                processImage(image, imagesrc);
                if (bmp != null)
                    bmp.Dispose();
                bmp = new Bitmap(ImgBase);
                frameSize = (int)((float)rectBase.Width / Math.Max(Frames / 2, 1));
                xPos = 0;
                ResetTransit = false;
            }
            sw.Reset();
            sw.Start();
            TransitStretch();
            sw.Stop();
            if (sw.ElapsedMilliseconds < 15)
                Thread.Sleep((int)(15 - sw.ElapsedMilliseconds));

            // Ends on the tick where the new picture fills the full width.
            if (xPos >= rectBase.Width)
            {
                Timer.Stop();
                inTrans = false;
                SetImageBase();
                Invalidate();
            }
            xPos += frameSize;
        }
        #endregion Prepare Stretch Transit

        private void Timer_Tick(object sender, EventArgs e)
        {
            // A tick after the transition has ended, or after setImage or Transition cleared
            // inTrans, only stops the timer.
            if (!inTrans)
            {
                Timer.Stop();
                return;
            }
            // Stopped during the step so the 1 ms timer cannot queue more ticks while a frame is
            // computed and slept.
            Timer.Stop();
            switch (transStyle)
            {
                case TRANSITBLINDS:
                    ProcessTransitBlinds();
                    break;
                case TRANSITBOX:
                    ProcessTransitBox();
                    break;
                case TRANSITFADE:
                    ProcessTransitFade();
                    break;
                case TRANSITFLIP:
                    ProcessTransitFlip();
                    break;
                case TRANSITSLIDE:
                    ProcessTransitSlide();
                    break;
                case TRANSITSPIN:
                    ProcessTransitSpin();
                    break;
                case TRANSITSTRETCH:
                    ProcessTransitStretch();
                    break;
                case TRANSITWIPE:
                    ProcessTransitWipe();
                    break;
                default:
                    break;
            }
            // Paints and restarts even on the finishing step; the next tick then finds inTrans
            // false and stops the timer.
            Invalidate();
            Timer.Start();
        }

        private void processTransitData()
        {
            // Rebuilds both canvases from the resting picture and imagesrc at the current client
            // size.
            processImage(image, imagesrc);
        }

        #region Process transition Blinds

        private void TransitionBlinds()
        {
            // ImgBase is image that is processed
            // ImgSrc is moving image
            BaseData = ImgBase.LockBits(
                new Rectangle(0, 0, rectBase.Width, rectBase.Height),
                ImageLockMode.ReadWrite,
                PixelFormat.Format32bppArgb);
            // Both canvases come from processImage at rectBase size, so one rectangle locks each
            // of them whole.
            SrcData = ImgSrc.LockBits(
                new Rectangle(0, 0, rectBase.Width, rectBase.Height),
                ImageLockMode.ReadOnly,
                PixelFormat.Format32bppArgb);

            ptrBase = BaseData.Scan0;
            ptrSrc = SrcData.Scan0;

            // Stride times height is the whole locked buffer; Marshal.Copy moves it into a managed
            // array, the loops edit that, and only the base array is copied back.
            bytesBase = Math.Abs(BaseData.Stride) * rectBase.Height;
            addressBase = new byte[bytesBase];

            bytesSrc = Math.Abs(SrcData.Stride) * rectBase.Height;
            addressSrc = new byte[bytesSrc];

            Marshal.Copy(ptrBase, addressBase, 0, bytesBase);
            Marshal.Copy(ptrSrc, addressSrc, 0, bytesSrc);

            // number of pixels before copy / skip
            int copyBytes = BaseData.Stride * yPos;
            // Copies yPos rows, then skips (int)rSize - yPos rows, so each pass covers one band:
            // with 50-row bands and yPos 10, rows 0 to 9, 50 to 59 and so on take the new picture.
            int i = 0;
            while (i + copyBytes < addressBase.Length)
            {
                for (int j = 0; j < copyBytes; j += 4)
                {
                    addressBase[i] = addressSrc[i];
                    addressBase[i + 1] = addressSrc[i + 1];
                    addressBase[i + 2] = addressSrc[i + 2];
                    addressBase[i + 3] = addressSrc[i + 3];
                    i += 4;
                }
                // Jumps to the first row of the next band.
                i += BaseData.Stride * ((int)rSize - yPos);
            }

            // Writing back before UnlockBits puts the edit into ImgBase.
            Marshal.Copy(addressBase, 0, ptrBase, bytesBase);

            ImgBase.UnlockBits(BaseData);
            ImgSrc.UnlockBits(SrcData);
        }
        #endregion Process transition Blinds

        #region Process transition Wipe

        private void TransitWipe()
        {
            // ImgBase is image that is processed
            // ImgSrc is moving image
            BaseData = ImgBase.LockBits(
                new Rectangle(0, 0, rectBase.Width, rectBase.Height),
                ImageLockMode.ReadWrite,
                PixelFormat.Format32bppArgb);
            SrcData = ImgSrc.LockBits(
                new Rectangle(0, 0, rectBase.Width, rectBase.Height),
                ImageLockMode.ReadOnly,
                PixelFormat.Format32bppArgb);

            ptrBase = BaseData.Scan0;
            ptrSrc = SrcData.Scan0;

            bytesBase = Math.Abs(BaseData.Stride) * rectBase.Height;
            addressBase = new byte[bytesBase];

            bytesSrc = Math.Abs(SrcData.Stride) * rectBase.Height;
            addressSrc = new byte[bytesSrc];

            Marshal.Copy(ptrBase, addressBase, 0, bytesBase);
            Marshal.Copy(ptrSrc, addressSrc, 0, bytesSrc);

            // number of pixels to copy
            int copyBytes = xWipe + frameSize > rectBase.Width ?
                            rectBase.Width - xWipe :
                            frameSize;
            // copyBytes counts pixels, not bytes: a frameSize-wide strip clipped at the right
            // edge, so with width 800, xWipe 790 and step 20 it is 10.
            int i = 0;
            // Each pass handles one row: skip xWipe pixels, copy the strip, then move to the next
            // row start. With width 800, xWipe 200 and step 20, columns 200 to 219 are copied and
            // the jump is Stride minus 880 bytes.
            while (i < addressBase.Length)
            {
                i += xWipe * 4;
                for (int j = 0; j < copyBytes; j++)
                {
                    addressBase[i + 3] = 0;
                    addressBase[i] = addressSrc[i];
                    addressBase[i + 1] = addressSrc[i + 1];
                    addressBase[i + 2] = addressSrc[i + 2];
                    addressBase[i + 3] = addressSrc[i + 3];
                    i += 4;
                }
                i += BaseData.Stride - (xWipe + copyBytes) * 4;
            }

            Marshal.Copy(addressBase, 0, ptrBase, bytesBase);

            ImgBase.UnlockBits(BaseData);
            ImgSrc.UnlockBits(SrcData);
        }
        #endregion Process transition Wipe

        #region Process transition Fade

        private void TransitFade()
        {
            BaseData = ImgBase.LockBits(
                new Rectangle(0, 0, rectBase.Width, rectBase.Height),
                ImageLockMode.ReadWrite,
                PixelFormat.Format32bppArgb);
            SrcData = ImgSrc.LockBits(
                new Rectangle(0, 0, rectBase.Width, rectBase.Height),
                ImageLockMode.ReadOnly,
                PixelFormat.Format32bppArgb);
            TmpData = ImgTmp.LockBits(
                new Rectangle(0, 0, rectBase.Width, rectBase.Height),
                ImageLockMode.ReadOnly,
                PixelFormat.Format32bppArgb);

            ptrBase = BaseData.Scan0;
            ptrSrc = SrcData.Scan0;
            ptrTmp = TmpData.Scan0;

            bytesBase = Math.Abs(BaseData.Stride) * rectBase.Height;
            addressBase = new byte[bytesBase];

            bytesSrc = Math.Abs(SrcData.Stride) * rectBase.Height;
            addressSrc = new byte[bytesSrc];

            bytesTmp = Math.Abs(TmpData.Stride) * rectBase.Height;
            addressTmp = new byte[bytesTmp];

            Marshal.Copy(ptrBase, addressBase, 0, bytesBase);
            Marshal.Copy(ptrSrc, addressSrc, 0, bytesSrc);
            Marshal.Copy(ptrTmp, addressTmp, 0, bytesTmp);

            // Every byte, alpha included, is a linear mix of the untouched old copy and the new
            // picture: at opacity 0.25 an old 200 and a new 40 give 150 + 10 = 160.
            for (int i = 0; i < addressBase.Length; i += 4)
            {
                addressBase[i] = (byte)((addressTmp[i] * (1 - opacity)) + (addressSrc[i] * opacity));
                addressBase[i + 1] = (byte)((addressTmp[i + 1] * (1 - opacity)) + (addressSrc[i + 1] * opacity));
                addressBase[i + 2] = (byte)((addressTmp[i + 2] * (1 - opacity)) + (addressSrc[i + 2] * opacity));
                addressBase[i + 3] = (byte)((addressTmp[i + 3] * (1 - opacity)) + (addressSrc[i + 3] * opacity));
            }

            Marshal.Copy(addressBase, 0, ptrBase, bytesBase);

            ImgBase.UnlockBits(BaseData);
            ImgSrc.UnlockBits(SrcData);
            ImgTmp.UnlockBits(TmpData);
        }
        #endregion Process transition Fade

        #region Process transition Flip

        private void TransitionFlip()
        {
            // zooming will prevent flipping animation at the window edges

            Graphics gfx = Graphics.FromImage(ImgBase);
            // Cleared to transparent each frame because the picture drawn next is narrower than
            // the canvas, and the leftover of the last frame must not show at the sides.
            gfx.Clear(Color.FromArgb(0, 0, 0, 0));

            if (isBaseImage)
            {
                // First phase: the old picture is squeezed into the columns from xPos to the width
                // minus xPos, like a card turning edge-on.
                gfx.DrawImage(ImgTmp,  // copy original image
                    new Rectangle(xPos, 0, ImgTmp.Width - xPos * 2, ImgTmp.Height),
                    new Rectangle(0, 0, ImgTmp.Width, ImgTmp.Height),
                    GraphicsUnit.Pixel);
            }
            else
            {
                // Second phase: the new picture starts at the width minus xPos and is 2 times xPos
                // minus the width wide, centred and widening as xPos grows to the full width.
                gfx.DrawImage(ImgSrc,  // copy next image
                    new Rectangle(rectBase.Width - xPos, 0, ImgSrc.Width - (rectBase.Width - xPos) * 2, ImgSrc.Height),
                    new Rectangle(0, 0, ImgSrc.Width, ImgSrc.Height),
                    GraphicsUnit.Pixel);
            }
            gfx.Dispose();
        }
        #endregion Process transition Flip

        #region Process transition Slide

        private void TransitionSlide()
        {
            // ImgBase is image that is processed
            // ImgSrc is moving image
            BaseData = ImgBase.LockBits(
                new Rectangle(0, 0, rectBase.Width, rectBase.Height),
                ImageLockMode.ReadWrite,
                PixelFormat.Format32bppArgb);
            SrcData = ImgSrc.LockBits(
                new Rectangle(0, 0, rectBase.Width, rectBase.Height),
                ImageLockMode.ReadOnly,
                PixelFormat.Format32bppArgb);
            TmpData = ImgTmp.LockBits(
                new Rectangle(0, 0, rectBase.Width, rectBase.Height),
                ImageLockMode.ReadOnly,
                PixelFormat.Format32bppArgb);

            ptrBase = BaseData.Scan0;
            ptrSrc = SrcData.Scan0;
            ptrTmp = TmpData.Scan0;

            bytesBase = Math.Abs(BaseData.Stride) * rectBase.Height;
            addressBase = new byte[bytesBase];

            bytesSrc = Math.Abs(SrcData.Stride) * rectBase.Height;
            addressSrc = new byte[bytesSrc];

            bytesTmp = Math.Abs(TmpData.Stride) * rectBase.Height;
            addressTmp = new byte[bytesTmp];

            Marshal.Copy(ptrBase, addressBase, 0, bytesBase);
            Marshal.Copy(ptrSrc, addressSrc, 0, bytesSrc);
            Marshal.Copy(ptrTmp, addressTmp, 0, bytesTmp);

            // number of pixels to copy
            int copyBytes = xPos + frameSize > rectBase.Width ?
                            rectBase.Width - xPos :
                            frameSize;
            // leave pixels to fill next image
            int fillBytes1 = BaseData.Stride - (xPos + copyBytes) * 4;
            // number of pixels to fill
            int fillBytes2 = (xPos + copyBytes) * 4;

            // copy pixels of base image top curve
            int i = 0;
            // Each pass fills one row: the first xPos + copyBytes pixels come from the right end
            // of the same ImgSrc row, the rest from ImgTmp shifted right by that many pixels. With
            // width 800 and 240 such pixels, columns 0 to 239 show new columns 560 to 799 and
            // columns 240 to 799 show old columns 0 to 559, so the new picture pushes in from the
            // left.
            while (i + BaseData.Stride < addressBase.Length)
            {
                // get src pixels for top curve
                for (int j = 0; j < xPos + copyBytes; j++)
                {
                    addressBase[i + 3] = 0;
                    addressBase[i] = addressSrc[fillBytes1 + i];
                    addressBase[i + 1] = addressSrc[fillBytes1 + i + 1];
                    addressBase[i + 2] = addressSrc[fillBytes1 + i + 2];
                    addressBase[i + 3] = addressSrc[fillBytes1 + i + 3];
                    i += 4;
                }

                // get tmp pixels for next image
                for (int j = fillBytes2; j < BaseData.Stride; j += 4)
                {
                    addressBase[i + 3] = 0;
                    addressBase[i] = addressTmp[i - fillBytes2];
                    addressBase[i + 1] = addressTmp[i - fillBytes2 + 1];
                    addressBase[i + 2] = addressTmp[i - fillBytes2 + 2];
                    addressBase[i + 3] = addressTmp[i - fillBytes2 + 3];
                    i += 4;
                }
            }

            Marshal.Copy(addressBase, 0, ptrBase, bytesBase);

            ImgBase.UnlockBits(BaseData);
            ImgSrc.UnlockBits(SrcData);
            ImgTmp.UnlockBits(TmpData);
        }
        #endregion Process transition Slide

        #region Process transition Spin

        private void TransitSpin()
        {
            BaseData = ImgBase.LockBits(
                new Rectangle(0, 0, rectBase.Width, rectBase.Height),
                ImageLockMode.ReadWrite,
                PixelFormat.Format32bppArgb);
            RotData = bmp.LockBits(
                new Rectangle(0, 0, rectBase.Width, rectBase.Height),
                ImageLockMode.ReadOnly,
                PixelFormat.Format32bppArgb);
            TmpData = ImgTmp.LockBits(
                new Rectangle(0, 0, rectBase.Width, rectBase.Height),
                ImageLockMode.ReadOnly,
                PixelFormat.Format32bppArgb);

            ptrBase = BaseData.Scan0;
            ptrRot = RotData.Scan0;
            ptrTmp = TmpData.Scan0;

            bytesBase = Math.Abs(BaseData.Stride) * rectBase.Height;
            bytesRot = Math.Abs(RotData.Stride) * rectBase.Height;
            bytesTmp = Math.Abs(TmpData.Stride) * rectBase.Height;

            addressBase = new byte[bytesBase];
            addressRot = new byte[bytesRot];
            addressTmp = new byte[bytesTmp];

            Marshal.Copy(ptrBase, addressBase, 0, bytesBase);
            Marshal.Copy(ptrRot, addressRot, 0, bytesRot);
            Marshal.Copy(ptrTmp, addressTmp, 0, bytesTmp);

            for (int i = 0; i < addressBase.Length; i += 4)
            {
                if (addressRot[i + 3] == 0)
                {
                    addressBase[i] = addressTmp[i];
                    addressBase[i + 1] = addressTmp[i + 1];
                    addressBase[i + 2] = addressTmp[i + 2];
                    addressBase[i + 3] = addressTmp[i + 3];
                }
                else
                {
                    addressBase[i] = addressRot[i];
                    addressBase[i + 1] = addressRot[i + 1];
                    addressBase[i + 2] = addressRot[i + 2];
                    addressBase[i + 3] = addressRot[i + 3];
                }
            }
            Marshal.Copy(addressBase, 0, ptrBase, bytesBase);

            ImgBase.UnlockBits(BaseData);
            bmp.UnlockBits(RotData);
            ImgTmp.UnlockBits(TmpData);
        }
        #endregion Process transition Spin

        #region Process transition Box

        private void TransitBox()
        {
            BaseData = ImgBase.LockBits(
                new Rectangle(0, 0, rectBase.Width, rectBase.Height),
                ImageLockMode.ReadWrite,
                PixelFormat.Format32bppArgb);
            SrcData = ImgSrc.LockBits(
                new Rectangle(0, 0, rectBase.Width, rectBase.Height),
                ImageLockMode.ReadOnly,
                PixelFormat.Format32bppArgb);

            ptrBase = BaseData.Scan0;
            ptrSrc = SrcData.Scan0;

            bytesBase = Math.Abs(BaseData.Stride) * rectBase.Height;
            addressBase = new byte[bytesBase];

            bytesSrc = Math.Abs(SrcData.Stride) * rectBase.Height;
            addressSrc = new byte[bytesSrc];

            Marshal.Copy(ptrBase, addressBase, 0, bytesBase);
            Marshal.Copy(ptrSrc, addressSrc, 0, bytesSrc);

            // number of pixels to copy
            int copyBytes = (int)(rectBase.Width - xPos * 2f);
            // Copying starts one row below yPos and stops yPos rows above the bottom.
            int i = BaseData.Stride * (yPos + 1);
            while (i < addressBase.Length - BaseData.Stride * yPos && i > 0)
            {
                // Each row skips xPos pixels, copies width minus 2 times xPos, and skips xPos
                // more, which lands at the next row start because a 32 bpp row is 4 bytes times
                // the width. With 800 wide and xPos 300, columns 300 to 499 are copied.
                i += xPos * 4;  // Must be multiply 4 to adreess the bytes
                for (int j = 0; j < copyBytes; j++)
                {
                    addressBase[i] = addressSrc[i];
                    addressBase[i + 1] = addressSrc[i + 1];
                    addressBase[i + 2] = addressSrc[i + 2];
                    addressBase[i + 3] = addressSrc[i + 3];
                    i += 4;
                }
                i += xPos * 4;  // Must be multiply 4 to adreess the bytes
            }

            Marshal.Copy(addressBase, 0, ptrBase, bytesBase);

            ImgBase.UnlockBits(BaseData);
            ImgSrc.UnlockBits(SrcData);
        }
        #endregion Process transition Box

        #region Process transition Stretch

        private void TransitStretch()
        {
            // draw old image to the left base on xPos
            // draw new image to the right base on xPos

            gfx = Graphics.FromImage(ImgBase);
            gfx.Clear(Color.FromArgb(0, 0, 0, 0));
            // The new picture is squeezed into the left xPos columns and the old copy in bmp into
            // the rest, so the boundary moves right until the new picture fills the canvas.
            gfx.DrawImage(ImgSrc, 0, 0, xPos, ImgSrc.Height);
            gfx.DrawImage(bmp, xPos, 0, bmp.Width - xPos, bmp.Height);
            gfx.Dispose();
        }
        #endregion Process transition Stretch

        #region Image rotation

        private void RotateImage(int rotateangle)
        {
            // The Graphics of the frame before is freed; the last one stays open until the end.
            if (gfx != null)
                gfx.Dispose();
            gfx = Graphics.FromImage(bmp);
            gfx.Clear(Color.FromArgb(0, 0, 0, 0));
            // Translating, rotating and translating back turns the canvas about the centre of
            // rectBase, so the scaled picture drawn centred on bmp spins in place.
            gfx.TranslateTransform(
                rectBase.Width / 2f,
                rectBase.Height / 2f);
            gfx.RotateTransform(rotateangle);   //Rotate The Canvas
            gfx.TranslateTransform(
                -rectBase.Width / 2f,
                -rectBase.Height / 2f);
            gfx.DrawImage(
                ImgRot,
                (bmp.Width - ImgRot.Width) / 2,
                (bmp.Height - ImgRot.Height) / 2);

            // draw to ImgBase
            Graphics gfxBase = Graphics.FromImage(ImgBase);
            // The old picture goes down first and bmp on top; bmp's transparent corners let the
            // old picture show around the spinning one.
            gfxBase.Clear(Color.FromArgb(0, 0, 0, 0));
            gfxBase.DrawImage(ImgTmp, 0, 0);
            gfxBase.DrawImage(bmp, 0, 0);
            gfxBase.Dispose();
        }
        #endregion

        #region Image dimension and ImgBase
        private void processDimension(Image bmpsrc, Image bmpdst)
        {
            if (zwindow)
            {
                wsize    = FitImageToWindow(bmpsrc.Width, bmpsrc.Height);
                rectSrc  = imageRect(wsize.Width, wsize.Height);
                wsize    = FitImageToWindow(bmpdst.Width, bmpdst.Height);
                rectDst  = imageRect(wsize.Width, wsize.Height);
            }
            else
            {
                rectSrc  = imageRect(bmpsrc.Width, bmpsrc.Height);
                rectDst  = imageRect(bmpdst.Width, bmpdst.Height);
            }

            // determine size of TransitionCTL
            rectBase.X =      rectSrc.X < rectDst.X ? rectSrc.X : rectDst.X;
            rectBase.Y =      rectSrc.Y < rectDst.Y ? rectSrc.Y : rectDst.Y;
            rectBase.Width =  rectSrc.Width  > rectDst.Width  ? rectSrc.Width  : rectDst.Width;
            rectBase.Height = rectSrc.Height > rectDst.Height ? rectSrc.Height : rectDst.Height;

            // Rebased to canvas coordinates: in the example the old picture moves to 200, 50 and
            // the new one to 0, 0.
            rectSrc.X -= rectBase.X;
            rectSrc.Y -= rectBase.Y;

            rectDst.X -= rectBase.X;
            rectDst.Y -= rectBase.Y;
        }

        private void processImage(Image bmpsrc, Image bmpdst)
        {
            // Without a new picture nothing changes and the earlier canvases remain.
            if (bmpdst == null)
                return;

            if (bmpsrc == null)
            {
                // With no old picture, a blank one of the new picture's size stands in for it.
                bmpsrc = new Bitmap(bmpdst.Width, bmpdst.Height);
                isBaseImage = false;
            }
            processDimension(bmpsrc, bmpdst);

            Bitmap tmpImg = new Bitmap(
                rectBase.Width,
                rectBase.Height,
                PixelFormat.Format32bppArgb);

            // Both canvases are the same size and transparent outside each picture's rectangle, so
            // the pixel routines can lock them with one rectangle.
            Graphics gfx = Graphics.FromImage(tmpImg);
            gfx.Clear(Color.FromArgb(0, 0, 0, 0));
            gfx.DrawImage(
                bmpsrc,
                rectSrc.X,
                rectSrc.Y,
                rectSrc.Width,
                rectSrc.Height);

            if (ImgBase != null)
                ImgBase.Dispose();
            // The canvas is copied so tmpImg can be cleared and reused for the new picture.
            ImgBase = new Bitmap(tmpImg);

            gfx.Clear(Color.FromArgb(0, 0, 0, 0));
            gfx.DrawImage(
                bmpdst,
                rectDst.X,
                rectDst.Y,
                rectDst.Width,
                rectDst.Height);

            if (ImgSrc != null)
                ImgSrc.Dispose();
            ImgSrc = new Bitmap(tmpImg);
            gfx.Dispose();
            tmpImg.Dispose();
        }
        #endregion Image dimension

        #region set image
        /// <summary>
        /// The caller's picture is copied into a 32bpp ARGB bitmap that this control owns and
        /// disposes. With no picture the last one is kept, as processImage keeps its canvases.
        /// </summary>
        private void SetImageSource(Image SourceImg)
        {
            if (imagesrc != null && SourceImg != null)
                imagesrc.Dispose();

            if (SourceImg != null)
            {
                // The picture is copied at its own size; scaling to the client happens later in
                // processImage through rectDst.
                imagesrc = new Bitmap(SourceImg.Width,
                                          SourceImg.Height,
                                          PixelFormat.Format32bppArgb);
                Graphics gfx = Graphics.FromImage(imagesrc);
                gfx.Clear(Color.Transparent);
                gfx.DrawImage(SourceImg, 0, 0);
                gfx.Dispose();
            }
        }

        private void SetImageBase()
        {
            // image becomes a copy of imagesrc rather than imagesrc itself, so the next
            // SetImageSource can dispose imagesrc while image stays the old picture of the next
            // transition.
            if (image != null)
                image.Dispose();
            image = new Bitmap(imagesrc.Width,
                               imagesrc.Height,
                               PixelFormat.Format32bppArgb);
            Graphics gfx = Graphics.FromImage(image);
            gfx.Clear(Color.Transparent);
            gfx.DrawImage(imagesrc, 0, 0);
            gfx.Dispose();
            // Same layout as setImage, and processDimension places the new picture with the same
            // two functions, so the resting picture lands where the transition drew it.
            if (zwindow)
            {
                wsize = FitImageToWindow(image.Width, image.Height);
                Rect = imageRect(wsize.Width, wsize.Height);
            }
            else
            {
                Rect = imageRect(image.Width, image.Height);
            }
       }

        #endregion set image

        #region Find image size and its position

        private Rectangle imageRect(int xWidth, int yHeight)
        {
            float cwindow, cimage, repl;
            Rectangle tmpRect = new Rectangle(0, 0, 0, 0);
            // Only a picture larger than the client in either direction is scaled down; a smaller
            // one is centred at its own size.
            if (xWidth > ClientSize.Width || yHeight > ClientSize.Height)
            {
                cimage = (float)xWidth / yHeight;
                cwindow = (float)ClientSize.Width / ClientSize.Height;
                if (cwindow > cimage)
                {
                    // Wider window ratio: height becomes the client height and the width shrinks
                    // in proportion, ending as client height times the picture ratio. A 1600 by
                    // 1200 picture in 800 by 400: ratio 1.333, removed width 800 times 1.333,
                    // about 1066, width 534, X 133.
                    repl = (yHeight - ClientSize.Height) * cimage;
                    tmpRect.Height = ClientSize.Height;
                    tmpRect.Width = xWidth - (int)repl;
                    tmpRect.X = (ClientSize.Width - tmpRect.Width) / 2;
                }
                else if (cwindow < cimage)
                {
                    // Narrower window ratio: width becomes the client width and the height shrinks
                    // through the inverse ratio, centred vertically.
                    cimage = (float)yHeight / xWidth;
                    repl = (xWidth - ClientSize.Width) * cimage;
                    tmpRect.Width = ClientSize.Width;
                    tmpRect.Height = yHeight - (int)repl;
                    tmpRect.Y = (ClientSize.Height - tmpRect.Height) / 2;
                }
                else
                {
                    // Equal ratios fill the client exactly at 0, 0.
                    tmpRect.Width = ClientSize.Width;
                    tmpRect.Height = ClientSize.Height;
                }
            }
            else
            {
                tmpRect.Width = xWidth;
                tmpRect.Height = yHeight;
                tmpRect.X = (ClientSize.Width - xWidth) / 2;
                tmpRect.Y = (ClientSize.Height - yHeight) / 2;
            }
            return tmpRect;
        }

        private Size FitImageToWindow(int xWidth, int yHeight)
        {
            Size wsize = new Size(0, 0);
            // A picture that already reaches the client width or height is returned unchanged, for
            // imageRect to shrink if needed.
            if (xWidth >= ClientSize.Width || yHeight >= ClientSize.Height)
            {
                wsize.Width = xWidth;
                wsize.Height = yHeight;
                return wsize;
            }
            float cwindow = (float)ClientSize.Width / xWidth;
            float cheight = (float)ClientSize.Height / yHeight;
            // The smaller of the two scale factors enlarges the picture until one side meets the
            // client: 400 by 300 in 800 by 400 gives factors 2 and 1.333, so 533 by 400.
            if (cwindow <= cheight)
            {
                wsize.Width = (int)(xWidth * cwindow);
                wsize.Height = (int)(yHeight * cwindow);
            }
            else
            {
                wsize.Width = (int)(xWidth * cheight);
                wsize.Height = (int)(yHeight * cheight);
            }
            return wsize;
        }
        #endregion

        /// <summary>
        /// set bitmap size to image size or size provided.
        /// </summary>
        private Bitmap SetBitmap(Bitmap bitmap)
        {
            // Redrawn into a fresh 32 bpp ARGB bitmap, so the spin layers have an alpha channel
            // and the copy does not depend on the source.
            Bitmap bmp = new Bitmap(bitmap.Width,
                                    bitmap.Height,
                                    PixelFormat.Format32bppArgb);
            Graphics gfx = Graphics.FromImage(bmp);
            gfx.Clear(Color.Transparent);
            gfx.DrawImage(bitmap, 0, 0);
            gfx.Dispose();
            return bmp;
        }

        /// <summary>
        /// set bitmap size to image size or size provided.
        /// </summary>
        private Bitmap SetBitmap(Bitmap bitmap, int width, int height)
        {
            Bitmap bmp = new Bitmap(width,
                                    height,
                                    PixelFormat.Format32bppArgb);
            Graphics gfx = Graphics.FromImage(bmp);
            gfx.Clear(Color.Transparent);
            // The whole source is scaled into width by height; ProcessTransitSpin uses this for
            // its rSize percent picture.
            gfx.DrawImage(bitmap, 0, 0, width, height);
            gfx.Dispose();
            return bmp;
        }
    }
}
