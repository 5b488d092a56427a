/*
 * Starts the main window through TestUtil.ShowForm on saved settings and a temp folder of PNGs,
 * then checks where it opens, which photos it plays and in what order, and what it writes back
 * when closed. Each generated photo's red channel is ten times the length of its file name, so the
 * centre pixel tells which file is showing. The argument may name a folder or a single photo
 * inside one.
 */
using System.Drawing;
using System.IO;
using Photo_Play;
using Xunit;

public class PhotoFormTests {
    [Fact]
    public void FormOpensWithTheSavedPlaceAndWritesItsNewPlaceWhenClosed() {
        UserData data = TestUtil.Settings();
        data.FormLocation = new Point(150, 120);
        data.FormSize = new Size(640, 480);
        data.BackgroundColor = Color.FromArgb(255, 0, 64, 0);
        PhotoForm form = TestUtil.ShowForm(data, TestUtil.PhotoFolder("a.png"));

        Assert.Equal(new Point(150, 120), form.Location);
        Assert.Equal(new Size(640, 480), form.Size);
        Assert.Equal(data.BackgroundColor.ToArgb(), form.BackColor.ToArgb());

        form.Location = new Point(60, 70);
        form.Size = new Size(700, 500);
        form.Close();

        // A new UserConfig reads back what was saved on closing, so the moved place and size prove
        // that Close wrote them.
        UserData saved = new UserConfig().LoadConfig();
        Assert.Equal(new Point(60, 70), saved.FormLocation);
        Assert.Equal(new Size(700, 500), saved.FormSize);
    }

    [Fact]
    public void FolderPlaysInOrderSkipsBrokenFilesAndWrapsBothWays() {
        string folder = TestUtil.PhotoFolder("a.png", "bb.png", "dddd.png", Path.Combine("sub", "e.png"));
        // A text file with an image extension that would sort between bb.png and dddd.png; the
        // show is expected to pass over it.
        File.WriteAllText(Path.Combine(folder, "c.jpg"), "not a photo");
        PhotoForm form = TestUtil.ShowForm(TestUtil.Settings(), folder);

        Assert.Equal("a.png", form.transitionCTL.Text);
        // The centre keeps the photo's own colour under the default frame and corners.
        Assert.Equal(50, TestUtil.Centre(form.transitionCTL.image).R);
        form.NextPhoto();
        Assert.Equal("bb.png", form.transitionCTL.Text);
        form.NextPhoto();
        Assert.Equal("dddd.png", form.transitionCTL.Text);
        // dddd.png is eight characters long, so its red channel is 80.
        Assert.Equal(80, TestUtil.Centre(form.transitionCTL.image).R);
        form.NextPhoto();
        Assert.Equal("e.png", form.transitionCTL.Text);
        form.NextPhoto();
        // A step past the last photo and then back must land on e.png again, which only happens if
        // the list wraps in both directions.
        form.PreviousPhoto();
        Assert.Equal("e.png", form.transitionCTL.Text);
        form.Close();
    }

    [Fact]
    public void PhotoGivenStartsThereAndItsFolderBecomesFolderPath() {
        string folder = TestUtil.PhotoFolder("a.png", "b.png", Path.Combine("sub", "c.png"));
        UserData data = TestUtil.Settings();
        data.IncludeSubFolders = false;
        data.ShowFileName = false;
        PhotoForm form = TestUtil.ShowForm(data, Path.Combine(folder, "b.png"));

        // With subfolders off, only a.png and b.png count, and the given b.png is index 1; with
        // ShowFileName off the caption stays empty.
        Assert.Equal(1, form.current);
        Assert.Equal(2, form.photos.Count);
        Assert.Equal("", form.transitionCTL.Text);
        Assert.Equal(folder, form.userdata.FolderPath);
        form.Close();
    }
}
