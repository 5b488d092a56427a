using System.Drawing;
using System.Windows.Forms;
using Photo_Play;
using Xunit;

public class TransitionTests {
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
            host.ClientSize = new Size(200, 150);
            TransitionCTL transition = new TransitionCTL();
            transition.Dock = DockStyle.Fill;
            host.Controls.Add(transition);
            host.Show();
            transition.setImage(TestUtil.Solid(Color.Red, 120, 90));

            // At 60x40 the spin's first frames round to an empty size and show the error picture.
            transition.Transition(TestUtil.Solid(Color.Blue, 60, 40), 10, mode);
            TestUtil.Pump(() => !transition.inTrans);

            Assert.False(transition.inTrans);
            Assert.Equal(new Size(60, 40), transition.image.Size);
            Assert.Equal(Color.Blue.ToArgb(), TestUtil.Centre(transition.image).ToArgb());
        }
    }
}
