/*
 * Drives the main window's menu items with PerformClick and checks three things: the setting
 * stored in form.userdata, the check marks on the items, and what reaches the TransitionCTL once
 * another photo shows. Each test saves its settings and starts a form through TestUtil.ShowForm on
 * a new temp folder of flat-coloured PNGs, then closes the form. The last test works the other way
 * round: it loads settings first and checks that the menu's check marks match them.
 */
using System.Reflection;
using System.Windows.Forms;
using Photo_Play;
using Xunit;

public class MenuTests {
    [Fact]
    public void PickedTransitionRunsFromTheNextPhoto() {
        PhotoForm form = TestUtil.ShowForm(TestUtil.Settings(), TestUtil.PhotoFolder("a.png", "b.png"));
        ToolStripItem wipe = form.transitionMenuItem.DropDownItems[9];
        Assert.Equal("Wipe", wipe.Text);
        wipe.PerformClick();
        Assert.Equal(9, form.userdata.Transition);
        Assert.True(((ToolStripMenuItem)wipe).Checked);
        Assert.False(((ToolStripMenuItem)form.transitionMenuItem.DropDownItems[0]).Checked);

        // The style is read only after NextPhoto, when the picked transition should reach the
        // control; transStyle is non-public, so reflection reads it.
        form.NextPhoto();
        FieldInfo style = typeof(TransitionCTL).GetField("transStyle", BindingFlags.NonPublic | BindingFlags.Instance);
        Assert.Equal(TransitionCTL.TRANSITWIPE, style.GetValue(form.transitionCTL));
        form.Close();
    }

    [Fact]
    public void GrayScaleSwitchedOnMakesTheNextPhotoGrey() {
        PhotoForm form = TestUtil.ShowForm(TestUtil.Settings(), TestUtil.PhotoFolder("a.png", "b.png"));
        form.grayScaleMenuItem.PerformClick();
        Assert.True(form.userdata.GrayScale);
        form.NextPhoto();
        var centre = TestUtil.Centre(form.transitionCTL.image);
        // b.png is saved as (50, 120, 200), so equal channels at the centre show the grayscale
        // effect ran.
        Assert.True(centre.R == centre.G && centre.G == centre.B, centre.ToString());
        form.Close();
    }

    [Fact]
    public void ZoomToWindowSwitchesTheSettingAndTheControl() {
        PhotoForm form = TestUtil.ShowForm(TestUtil.Settings(), TestUtil.PhotoFolder("a.png"));
        // Cleared first, so a true read after the click proves the click set it.
        form.transitionCTL.ResetTransit = false;
        form.zoomMenuItem.PerformClick();
        Assert.True(form.userdata.ZoomToWindow);
        Assert.True(form.transitionCTL.ZoomToWindow);
        Assert.True(form.transitionCTL.ResetTransit);
        form.Close();
    }

    [Fact]
    public void ChecksFollowTheLoadedSettings() {
        UserData data = TestUtil.Settings();
        data.Transition = 4;
        data.RoundedCorners = false;
        data.FadeEdges = true;
        data.ZoomToWindow = true;
        PhotoForm form = TestUtil.ShowForm(data, TestUtil.PhotoFolder("a.png"));
        Assert.True(((ToolStripMenuItem)form.transitionMenuItem.DropDownItems[4]).Checked);
        Assert.False(((ToolStripMenuItem)form.transitionMenuItem.DropDownItems[1]).Checked);
        Assert.False(form.roundedCornersMenuItem.Checked);
        Assert.True(form.fadeEdgesMenuItem.Checked);
        // This test never touches the colour-frame setting, yet its item is expected checked, so
        // the check follows the UserData default.
        Assert.True(form.colorFrameMenuItem.Checked);
        Assert.True(form.zoomMenuItem.Checked);
        form.Close();
    }
}
