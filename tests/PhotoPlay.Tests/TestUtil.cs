using System;
using System.Diagnostics;
using System.Windows.Forms;
using Photo_Play;

/// <summary>
/// Starts the main window the way Program.Main does, on settings saved beforehand so that the
/// first-run message box never shows.
/// </summary>
static class TestUtil {
    public static PhotoForm ShowForm(UserData data, params string[] args) {
        new UserConfig().SaveConfig(data);
        PhotoForm.Args = args;
        PhotoForm form = new PhotoForm();
        form.Show();
        Pump(() => false, 200);
        return form;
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
