/*
 * Checks each PhotoFX effect alone on a small opaque bitmap of one colour, then how effects
 * combine: EffectNone skips the rest, a rounded image overrides faded edges, and grayscale runs
 * before the colour frame while transparency runs after it. ProcessImageEffect takes the source
 * bitmap and returns an image, which may be the same object or one of another size, and the tests
 * read single pixels of it with GetPixel.
 */
using System.Drawing;
using Photo_Play;
using Xunit;

public class PhotoFXTests {
    /// <summary>
    /// Opaque, with three different channels, so a grey result or a lowered alpha shows in any
    /// pixel.
    /// </summary>
    static readonly Color Photo = Color.FromArgb(255, 200, 100, 50);

    /// <summary>
    /// Each call builds a new source bitmap, 20x20 unless sizes are given, so no test reuses
    /// another's input.
    /// </summary>
    static Bitmap Apply(PhotoFX fx, int width = 20, int height = 20) {
        return (Bitmap)fx.ProcessImageEffect(TestUtil.Solid(Photo, width, height));
    }

    [Fact]
    public void EffectNoneGivesBackTheSameImage() {
        Bitmap photo = TestUtil.Solid(Photo, 20, 20);
        PhotoFX fx = new PhotoFX();
        fx.EffectNone = true;
        fx.EffectGrayScale = true;
        // EffectNone wins over the grayscale flag: the very same Bitmap object comes back, not a
        // processed copy.
        Assert.Same(photo, fx.ProcessImageEffect(photo));
    }

    [Fact]
    public void GrayScaleWeighsRedGreenAndBlue() {
        PhotoFX fx = new PhotoFX();
        fx.EffectGrayScale = true;
        // 200 * .30 + 100 * .59 + 50 * .11 = 124.5, truncated.
        Assert.Equal(Color.FromArgb(255, 124, 124, 124), Apply(fx).GetPixel(10, 10));
    }

    [Fact]
    public void TransparencyScalesAlpha() {
        PhotoFX fx = new PhotoFX();
        fx.EffectTransparency = true;
        fx.Transparency = 0.5f;
        // 255 * 0.5 = 127.5, which comes out as 127.
        Assert.Equal(127, Apply(fx).GetPixel(10, 10).A);
    }

    [Fact]
    public void ColorFrameAddsABorderOfTheFrameColour() {
        PhotoFX fx = new PhotoFX();
        fx.EffectColorFrame = true;
        fx.FrameColor = Color.Red;
        fx.FrameSize = 10;
        // 20 * 10 / 100 = 2 pixels: the photo is drawn 24x24 at 2 on a 28x28 frame.
        Bitmap result = Apply(fx);
        Assert.Equal(new Size(28, 28), result.Size);
        // (0, 14) lies in the left border, and (14, 14) is the middle of the drawn photo.
        Assert.Equal(Color.Red.ToArgb(), result.GetPixel(0, 14).ToArgb());
        Assert.Equal(Photo.ToArgb(), result.GetPixel(14, 14).ToArgb());
    }

    [Fact]
    public void RoundedCornersClearTheCornersOnly() {
        PhotoFX fx = new PhotoFX();
        fx.EffectRoundedCorners = true;
        fx.Radius = 50;
        Bitmap result = Apply(fx);
        // With radius 50 on a 20x20 photo, the corner pixel (0, 0) goes fully transparent while
        // (10, 1), on the top edge halfway along, stays opaque.
        Assert.Equal(0, result.GetPixel(0, 0).A);
        Assert.Equal(255, result.GetPixel(10, 1).A);
    }

    [Fact]
    public void FadeEdgesFadeTowardTheBorder() {
        PhotoFX fx = new PhotoFX();
        fx.EffectFadeEdges = true;
        fx.FadeSize = 20;
        Bitmap result = Apply(fx);
        // x = 1 is nearer the left border than x = 3, so it must be more transparent; the centre
        // lies outside the faded band.
        Assert.True(result.GetPixel(1, 10).A < result.GetPixel(3, 10).A);
        Assert.Equal(255, result.GetPixel(10, 10).A);
    }

    [Fact]
    public void RoundedImageCropsToACircleAndTakesPrecedence() {
        PhotoFX fx = new PhotoFX();
        fx.EffectRoundedImage = true;
        fx.EffectFadeEdges = true;
        fx.FadeSize = 20;
        Bitmap result = Apply(fx, 40, 20);
        // A 40x20 photo comes back 20x20, a square the size of its shorter side, and (0, 0) falls
        // outside the circle.
        Assert.Equal(new Size(20, 20), result.Size);
        Assert.Equal(0, result.GetPixel(0, 0).A);
        // Inside the circle near its left edge: no faded band, so full alpha.
        Assert.Equal(255, result.GetPixel(2, 10).A);
    }

    [Fact]
    public void GrayScaleRunsBeforeTheFrameAndTransparencyAfterIt() {
        PhotoFX fx = new PhotoFX();
        fx.EffectGrayScale = true;
        fx.EffectColorFrame = true;
        fx.EffectTransparency = true;
        fx.FrameColor = Color.Red;
        fx.Transparency = 0.5f;
        Bitmap result = Apply(fx);
        // The frame stays red, and half transparent like the photo; GDI+ keeps the half
        // transparent channels only to within a few steps.
        Color frame = result.GetPixel(0, 10), centre = result.GetPixel(10, 10);
        // A red frame means grayscale ran before the frame was drawn; an alpha of 127 on it means
        // transparency ran afterwards and covered the frame too.
        Assert.True(frame.A == 127 && frame.R > 240 && frame.G < 10, frame.ToString());
        Assert.True(centre.A == 127 && centre.R == centre.G && centre.G == centre.B, centre.ToString());
    }
}
