using System.Drawing;
using Photo_Play;
using Xunit;

public class PhotoFormTests {
    [Fact]
    public void FormOpensWithTheSavedPlaceAndWritesItsNewPlaceWhenClosed() {
        UserData data = new UserData();
        data.FormLocation = new Point(150, 120);
        data.FormSize = new Size(640, 480);
        data.BackgroundColor = Color.FromArgb(255, 0, 64, 0);
        PhotoForm form = TestUtil.ShowForm(data);

        Assert.Equal(new Point(150, 120), form.Location);
        Assert.Equal(new Size(640, 480), form.Size);
        Assert.Equal(data.BackgroundColor.ToArgb(), form.BackColor.ToArgb());

        form.Location = new Point(60, 70);
        form.Size = new Size(700, 500);
        form.Close();

        UserData saved = new UserConfig().LoadConfig();
        Assert.Equal(new Point(60, 70), saved.FormLocation);
        Assert.Equal(new Size(700, 500), saved.FormSize);
    }
}
