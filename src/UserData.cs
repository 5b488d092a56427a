/*
 * Holds the user's settings for photo sources, display effects, slideshow timing and window
 * placement as one mutable object shaped for XmlSerializer, which writes and reads its public
 * read-write properties. Loading goes through the parameterless constructor, so the field
 * initializers below act as defaults, and any element missing from a saved file leaves its default
 * untouched. The two colors are not written directly; each is persisted through an int twin
 * holding its ARGB value.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Photo_Play {
    public class UserData {
        //
        //source constants
        //
        public const int FOLDER = 101, PHOTOLISTFILE = 102, CURRENTLIST = 103;
        /// <summary>
        /// XmlSerializer skips readonly fields, so this array is never saved; it only lists the
        /// three source codes in the order FOLDER, PHOTOLISTFILE, CURRENTLIST.
        /// </summary>
        public readonly int[] PhotoSourceMode = { FOLDER, PHOTOLISTFILE, CURRENTLIST };

        private string openlistfilepath = "";
        private string savelistfilepath = "";
        private string folderpath = "";
        private bool includesubfolders = true;

        //
        // new default values:
        //
        private Size dialogsize = new Size(310, 375);
        /// <summary>
        /// Centers the default 310x375 dialog on the primary screen using the static screenBounds
        /// declared at the end of the class, which is set when the type initializes, before any
        /// instance initializer runs. For a 1920x1080 screen: (1920-310)/2 = 805 and (1080-375)/2 =
        /// 352 after integer division. The bounds are read once, so a later resolution change does
        /// not move this default.
        /// </summary>
        private Point dialoglocation = new Point((screenBounds.Width - 310) / 2, (screenBounds.Height - 375) / 2);
        private bool subfolderondrop = true;
        private bool sortfolderdragdrop = true;
        private bool sortfolder = true;
        private bool showprobar = true;
        private bool showdate = true;
        private bool showtime = true;
        private bool showfilename = true;
        private bool startupupdatecheck = true;
        private string foldername = "";
        private bool subfolder = true;
        private string photolistfile = "";
        private string openedlist = "";
        private string defaultlist = "";
        /// <summary>
        /// Kept as a plain int, so a loaded value is not checked against the three source
        /// constants.
        /// </summary>
        private int defaultlisttype = FOLDER;
        private bool ismodified = false;
        private bool roundedimage = false;
        private bool roundedcorners = true;
        private bool fadeedges = false;
        private bool colorframe = true;
        private bool grayscale = false;
        private bool transparency = false;
        private int radius = 10;
        private int fadeedgesize = 5;
        private int colorframesize = 4;
        private int transparencypercent = 50;
        private int timerinterval = 10000;
        private int timerintervaltype = 0;
        private int slideshowinterval = 4000;
        private int transition = 1;
        private bool zoomtowindow = false;
        private int transitionframes = 25;
        /// <summary>
        /// Unlike the dialog, the main form defaults are fixed numbers, not derived from the
        /// screen.
        /// </summary>
        private Point formlocation = new Point(400,200);
        private Size formsize = new Size(500, 420);

        /// <summary>
        /// Never written itself; with no initializer it starts as Color.Empty, whose ARGB value 0
        /// is what gets saved if it is never set.
        /// </summary>
        [XmlIgnore]
        public Color FrameColor { get; set; }

        /// <summary>
        /// Round-trips FrameColor through its signed ARGB int, e.g. Color.Red becomes -65536.
        /// Reading rebuilds the color with Color.FromArgb, which yields an unnamed color: same
        /// channels, but not equal to Color.Red under Color equality, and a saved 0 comes back as
        /// transparent black rather than Color.Empty.
        /// </summary>
        [XmlElement("FrameColor")]
        public int FrameColorAsArgb {
            get {
                return FrameColor.ToArgb();
            }
            set {
                FrameColor = Color.FromArgb(value);
            }
        }

        [XmlIgnore]
        public Color BackgroundColor { get; set; }

        /// <summary>
        /// Same ARGB round trip as FrameColorAsArgb, with the same loss of color names and of the
        /// empty state.
        /// </summary>
        [XmlElement("BackgroundColor")]
        public int BackgroundColorAsArgb {
            get {
                return BackgroundColor.ToArgb();
            }
            set {
                BackgroundColor = Color.FromArgb(value);
            }
        }

        public string OpenListFilePath {
            get { return openlistfilepath; }
            set { openlistfilepath = value; }
        }

        public string SaveListFilePath {
            get { return savelistfilepath; }
            set { savelistfilepath = value; }
        }

        public string FolderPath {
            get { return folderpath; }
            set { folderpath = value; }
        }

        public bool IncludeSubFolders {
            get { return includesubfolders; }
            set { includesubfolders = value; }
        }

        public Point DialogLocation {
            get { return dialoglocation; }
            set { dialoglocation = value; }
        }

        public Size DialogSize {
            get { return dialogsize; }
            set { dialogsize = value; }
        }
      
        /// <summary>
        /// Public and read-write like the others, so this flag is written to and restored from the
        /// settings file too.
        /// </summary>
        public bool IsModified {
            get { return ismodified; }
            set { ismodified = value; }
        }

        public bool SubFolderOnDrop {
            get { return subfolderondrop; }
            set { subfolderondrop = value; }
        }

        public bool SortFolderDragDrop {
            get { return sortfolderdragdrop; }
            set { sortfolderdragdrop = value; }
        }


        public bool SortFolder {
            get { return sortfolder; }
            set { sortfolder = value; }
        }

        public bool ShowProBar {
            get { return showprobar; }
            set { showprobar = value; }
        }

        public bool ShowDate {
            get { return showdate; }
            set { showdate = value; }
        }

        public bool ShowTime {
            get { return showtime; }
            set { showtime = value; }
        }

        public bool ShowFileName {
            get { return showfilename; }
            set { showfilename = value; }
        }

        public bool StartupUpdateCheck {
            get { return startupupdatecheck; }
            set { startupupdatecheck = value; }
        }

        public string FolderName {
            get { return foldername; }
            set { foldername = value; }
        }

        public bool SubFolder {
            get { return subfolder; }
            set { subfolder = value; }
        }

        public string PhotoListFile {
            get { return photolistfile; }
            set { photolistfile = value; }
        }

        public string OpenedList {
            get { return openedlist; }
            set { openedlist = value; }
        }

        public string DefaultList {
            get { return defaultlist; }
            set { defaultlist = value; }
        }

        public int DefaultListType {
            get { return defaultlisttype; }
            set { defaultlisttype = value; }
        }

        public bool RoundedImage {
            get { return roundedimage; }
            set { roundedimage = value; }
        }

        public bool RoundedCorners {
            get { return roundedcorners; }
            set { roundedcorners = value; }
        }

        public bool FadeEdges {
            get { return fadeedges; }
            set { fadeedges = value; }
        }

        public bool ColorFrame {
            get { return colorframe; }
            set { colorframe = value; }
        }

        public bool GrayScale {
            get { return grayscale; }
            set { grayscale = value; }
        }

        public bool Transparency {
            get { return transparency; }
            set { transparency = value; }
        }

        public int Radius {
            get { return radius; }
            set { radius = value; }
        }

        public int FadeEdgeSize {
            get { return fadeedgesize; }
            set { fadeedgesize = value; }
        }

        public int ColorFrameSize {
            get { return colorframesize; }
            set { colorframesize = value; }
        }

        public int TransparencyPercent {
            get { return transparencypercent; }
            set { transparencypercent = value; }
        }

        public int TimerInterval {
            get { return timerinterval; }
            set { timerinterval = value; }
        }

        public int TimerIntervalType {
            get { return timerintervaltype; }
            set { timerintervaltype = value; }
        }

        public int SlideShowInterval {
            get { return slideshowinterval; }
            set { slideshowinterval = value; }
        }

        public int Transition {
            get { return transition; }
            set { transition = value; }
        }
        
        public int TransitionFrames {
            get { return transitionframes; }
            set { transitionframes = value; }
        }

        public bool ZoomToWindow {
            get { return zoomtowindow; }
            set { zoomtowindow = value; }
        }

        public Point FormLocation {
            get { return formlocation; }
            set { formlocation = value; }
        }

        public Size FormSize {
            get { return formsize; }
            set { formsize = value; }
        }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create the object before it
        /// assigns loaded properties.
        /// </summary>
        public UserData(){}


        //
        // screen info
        //
        static Rectangle screenBounds = Screen.PrimaryScreen.Bounds;
    }
} //  end UserData    
