using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Photo_Play;
using Xunit;

public class TransitionTests {
    /// <summary>
    /// A TransitionCTL filling a window of the given client size, shown.
    /// </summary>
    static TransitionCTL ShowIn(Form host, Size size) {
        host.ClientSize = size;
        TransitionCTL transition = new TransitionCTL();
        transition.Dock = DockStyle.Fill;
        host.Controls.Add(transition);
        host.Show();
        return transition;
    }

    [Theory]
    [InlineData(TransitionCTL.TRANSITNONE)]
    [InlineData(TransitionCTL.TRANSITRAND)]
    [InlineData(TransitionCTL.TRANSITBLINDS)]
    [InlineData(TransitionCTL.TRANSITBOX)]
    [InlineData(TransitionCTL.TRANSITFADE)]
    [InlineData(TransitionCTL.TRANSITFLIP)]
    [InlineData(TransitionCTL.TRANSITSLIDE)]
    [InlineData(TransitionCTL.TRANSITSPIN)]
    [InlineData(TransitionCTL.TRANSITSTRETCH)]
    [InlineData(TransitionCTL.TRANSITWIPE)]
    public void EachModeRunsToItsEndAndLeavesTheNewPhoto(int mode) {
        using (Form host = new Form()) {
            TransitionCTL transition = ShowIn(host, new Size(200, 150));
            transition.setImage(TestUtil.Solid(Color.Red, 120, 90));

            // At 60x40 the spin's first frames scale the photo down to a single pixel.
            transition.Transition(TestUtil.Solid(Color.Blue, 60, 40), 10, mode);
            TestUtil.Pump(() => !transition.inTrans);

            Assert.False(transition.inTrans);
            Assert.Equal(new Size(60, 40), transition.image.Size);
            Assert.Equal(Color.Blue.ToArgb(), TestUtil.Centre(transition.image).ToArgb());

            // With no new photo an effect runs on the last one, and the photo stays.
            if (mode == TransitionCTL.TRANSITNONE) {
                return;
            }
            transition.Transition(null, 10, mode);
            TestUtil.Pump(() => !transition.inTrans);
            Assert.False(transition.inTrans);
            Assert.Equal(Color.Blue.ToArgb(), TestUtil.Centre(transition.image).ToArgb());
        }
    }

    [Fact]
    public void LongCaptionBreaksIntoLinesThatKeepEveryPieceInOrder() {
        using (Form host = new Form()) {
            TransitionCTL transition = ShowIn(host, new Size(280, 150));
            // The first two pieces don't fit on one line together; the rest fits after the second.
            transition.Text = "Aaaaaaaaaaaaaaaaaaaa_Bbbbbbbbbbbbbbbbbbbb_c.jpg";

            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            string[] lines = (string[])typeof(TransitionCTL).GetMethod("SplitintoLines", flags).Invoke(transition, null);
            int count = (int)typeof(TransitionCTL).GetField("nline", flags).GetValue(transition);
            Assert.Equal(new[] { "Aaaaaaaaaaaaaaaaaaaa", "Bbbbbbbbbbbbbbbbbbbb_c.jpg" }, lines.Take(count));
        }
    }
}
