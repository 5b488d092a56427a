using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Photo_Play;

/// <summary>
/// Starts the main window the way Program.Main does, on settings saved beforehand so that the
/// first-run message box never shows, and makes the small photos that the tests play.
/// </summary>
static class TestUtil {
    /// <summary>
    /// Settings for a quiet show: no transition, and no slide tick while a test runs. The colours
    /// are the defaults that LoadConfig writes on a first start.
    /// </summary>
    public static UserData Settings() {
        UserData data = new UserData();
        data.FrameColor = Color.Maroon;
        data.BackgroundColor = Color.Black;
        data.Transition = 0;
        data.SlideShowInterval = 600000;
        return data;
    }

    public static PhotoForm ShowForm(UserData data, params string[] args) {
        new UserConfig().SaveConfig(data);
        PhotoForm.Args = args;
        PhotoForm form = new PhotoForm();
        form.Show();
        Pump(() => false, 200);
        return form;
    }

    /// <summary>
    /// A new folder holding one flat-coloured PNG for each name given.
    /// </summary>
    public static string PhotoFolder(params string[] names) {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        foreach (string name in names) {
            string file = Path.Combine(folder, name);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (Bitmap bmp = Solid(Color.FromArgb(255, name.Length * 10, 120, 200), 60, 40)) {
                bmp.Save(file, ImageFormat.Png);
            }
        }
        return folder;
    }

    public static Bitmap Solid(Color color, int width, int height) {
        Bitmap bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb);
        using (Graphics g = Graphics.FromImage(bmp)) {
            g.Clear(color);
        }
        return bmp;
    }

    public static Color Centre(Image image) {
        return ((Bitmap)image).GetPixel(image.Width / 2, image.Height / 2);
    }

    /// <summary>
    /// Runs the message loop until the condition holds or the time runs out.
    /// </summary>
    public static void Pump(Func<bool> done, int milliseconds = 10000) {
        Stopwatch sw = Stopwatch.StartNew();
        while (!done() && sw.ElapsedMilliseconds < milliseconds) {
            Application.DoEvents();
            System.Threading.Thread.Sleep(5);
        }
    }
}

/// <summary>
/// Raises a control's protected mouse events the way a left click on it does.
/// </summary>
static class Mouse {
    public static void Click(Control control) {
        Raise(control, "OnMouseClick", control.Width / 2, control.Height / 2);
    }

    public static void Raise(Control control, string method, int x, int y) {
        typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
    }
}
