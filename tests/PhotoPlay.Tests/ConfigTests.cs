/*
 * Checks that settings written by UserConfig.SaveConfig come back unchanged from LoadConfig, in
 * one round trip through the same instance.
 */
using System.Drawing;
using Photo_Play;
using Xunit;

public class ConfigTests {
    [Fact]
    public void SaveThenLoadBringsTheSettingsBack() {
        UserConfig config = new UserConfig();
        UserData saved = new UserData();
        saved.FrameColor = Color.FromArgb(255, 10, 20, 30);
        saved.BackgroundColor = Color.FromArgb(255, 200, 100, 50);
        saved.FolderPath = "/photos/summer";
        saved.SlideShowInterval = 7000;
        saved.GrayScale = true;
        saved.FormLocation = new Point(33, 44);
        config.SaveConfig(saved);

        UserData loaded = config.LoadConfig();

        // Colours are compared by their ARGB number, since Color equality also weighs whether a
        // colour is named, and a loaded colour may differ in that alone.
        Assert.Equal(saved.FrameColor.ToArgb(), loaded.FrameColor.ToArgb());
        Assert.Equal(saved.BackgroundColor.ToArgb(), loaded.BackgroundColor.ToArgb());
        Assert.Equal("/photos/summer", loaded.FolderPath);
        Assert.Equal(7000, loaded.SlideShowInterval);
        Assert.True(loaded.GrayScale);
        Assert.Equal(new Point(33, 44), loaded.FormLocation);
    }
}
