/*
 * Drives PhotoForm's control bar and the bar's own controls as a user would, through clicks and
 * raised mouse events, reaching private handlers and fields by reflection. Form tests open the
 * window on a folder holding the named photos, with settings from TestUtil, and close it at the
 * end. The other tests build one control alone and check the numbers it derives from its input.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Photo_Play;
using Xunit;

public class ControlBarTests {
    /// <summary>
    /// The assertions read the shown photo back from transitionCTL.Text, so they rely on these
    /// settings captioning each photo with its file name.
    /// </summary>
    static PhotoForm Show(params string[] names) {
        return TestUtil.ShowForm(TestUtil.Settings(), TestUtil.PhotoFolder(names));
    }

    [Fact]
    public void NextAndPreviousButtonsChangeThePhoto() {
        PhotoForm form = Show("a.png", "b.png", "c.png");
        Mouse.Click(form.buttonNext);
        Assert.Equal("b.png", form.transitionCTL.Text);
        // From b at index 1, two steps back reach index -1, which wraps as (-1 % 3 + 3) % 3 = 2,
        // so c.png shows and the bar reads current + 1 = 3.
        Mouse.Click(form.buttonPrevious);
        Mouse.Click(form.buttonPrevious);
        Assert.Equal("c.png", form.transitionCTL.Text);
        Assert.Equal(3, form.progressBar.Value);
        form.Close();
    }

    [Fact]
    public void ClickInTheMiddleOfTheProgressBarJumpsToTheMiddlePhoto() {
        PhotoForm form = Show("a.png", "b.png", "c.png", "d.png", "e.png");
        // With Maximum set to 5 photos, a click at half the width gives Value 2.5; the form
        // truncates it to index 2, c.png, and then sets Value to 3.
        Mouse.Raise(form.progressBar, "OnMouseDown", form.progressBar.Width / 2, 5);
        Assert.Equal("c.png", form.transitionCTL.Text);
        Assert.Equal(3, form.progressBar.Value);
        form.Close();
    }

    [Fact]
    public void IntervalInSecondsSetsTheTimerAndTheSetting() {
        PhotoForm form = Show("a.png");
        // The form shows SlideShowInterval / 1000, so 600 means the test settings hold an interval
        // between 600000 and 600999 ms.
        Assert.Equal(600m, form.spinInterval.Value);
        // Setting Value raises ValueChanged, which turns 9 seconds into 9000 ms for both the
        // setting and the timer.
        form.spinInterval.Value = 9;
        Assert.Equal(9000, form.userdata.SlideShowInterval);
        Assert.Equal(9000, form.timerSlide.Interval);
        form.Close();
    }

    [Fact]
    public void MiniButtonShrinksTheBarAndBringsItBack() {
        PhotoForm form = Show("a.png");
        int width = form.panelEX.Width;
        Mouse.Click(form.buttonMini);
        // Mini mode shrinks the bar to MiniModeWidth, and PlaceBar recentres it as half the
        // leftover client width.
        Assert.Equal(form.panelEX.MiniModeWidth, form.panelEX.Width);
        Assert.Equal((form.transitionCTL.ClientSize.Width - form.panelEX.Width) / 2, form.panelEX.Left);
        Mouse.Click(form.buttonMini);
        Assert.Equal(width, form.panelEX.Width);
        form.Close();
    }

    [Fact]
    public void BarFadesOutWhenThePointerRestsAndComesBackWhenItMoves() {
        PhotoForm form = Show("a.png");
        // Stopped, the timer adds no ticks of its own, so idle only grows through the calls below.
        form.timerFade.Stop();
        // 3 seconds of 100 ms ticks (a few ran already while the window opened), then steps down.
        for (int tick = 0; tick < 30; tick++) {
            Call(form, "timerFade_Tick", form, System.EventArgs.Empty);
        }
        // Each tick once idle reaches 3000 ms takes 0.1 off, so these bounds allow one to four
        // steps, and SetBarOpacity keeps the buttons and progress bar at the panel's value.
        Assert.True(form.panelEX.Opacity < 1 && form.panelEX.Opacity > 0.5f);
        Assert.Equal(form.panelEX.Opacity, form.buttonNext.Opacity);
        Assert.Equal(form.panelEX.Opacity, form.progressBar.Opacity);
        // At most nine more steps bring 0.9 down to 0, and twelve ticks leave margin; the panel
        // hides once its opacity is no longer above 0.
        for (int tick = 0; tick < 12; tick++) {
            Call(form, "timerFade_Tick", form, System.EventArgs.Empty);
        }
        Assert.False(form.panelEX.Visible);
        Assert.Equal(0f, form.buttonPlay.Opacity);

        // Only a real move counts, so the pointer is moved as well.
        Cursor.Position = new Point(Cursor.Position.X + 7, Cursor.Position.Y + 3);
        // Pointer_MouseMove sees a cursor position unlike the saved one, so it zeroes idle and
        // restores opacity 1.
        Mouse.Raise(form.transitionCTL, "OnMouseMove", 10, 10);
        Assert.True(form.panelEX.Visible);
        Assert.Equal(1f, form.buttonPrevious.Opacity);
        form.Close();
    }

    /// <summary>
    /// Finds a private instance method by name; a wrong name gives null from GetMethod and the call
    /// fails.
    /// </summary>
    static object Call(object target, string method, params object[] args) {
        return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
    }

    [Fact]
    public void FadeControlScalesAlphaByOpacity() {
        ButtonCTLNG button = new ButtonCTLNG();
        button.Opacity = 0.5f;
        // Alpha 200 scaled by opacity 0.5 gives 100.
        Bitmap faded = (Bitmap)Call(button, "FadeControl", TestUtil.Solid(Color.FromArgb(200, 10, 20, 30), 4, 4));
        Assert.Equal(100, faded.GetPixel(1, 1).A);
        // Opacity is capped, so 2 reads back as 1.
        button.Opacity = 2;
        Assert.Equal(1f, button.Opacity);
    }

    [Fact]
    public void ButtonBoxGlowBlendsTowardTheGlowColour() {
        ButtonBoxCTL button = new ButtonBoxCTL();
        button.Image = TestUtil.Solid(Color.FromArgb(255, 200, 200, 200), 8, 8);
        button.GlowColor = Color.Black;
        FieldInfo glow = typeof(ButtonBoxCTL).GetField("bmp", BindingFlags.NonPublic | BindingFlags.Instance);
        // Pressed: 200 * (1 - 0.4) = 120. Hover: 200 * (1 - 0.6), where 1 - 0.6f is a hair under
        // 0.4, so 79 after truncation.
        Mouse.Raise(button, "OnMouseDown", 2, 2);
        Assert.Equal(Color.FromArgb(255, 120, 120, 120), ((Bitmap)glow.GetValue(button)).GetPixel(3, 3));
        Mouse.Raise(button, "OnMouseUp", 2, 2);
        Mouse.Raise(button, "OnMouseMove", 2, 2);
        Assert.Equal(Color.FromArgb(255, 79, 79, 79), ((Bitmap)glow.GetValue(button)).GetPixel(3, 3));
    }

    [Fact]
    public void ProgressBarClickMapsToAValueWithinItsRange() {
        ProgressBarTX bar = new ProgressBarTX();
        bar.Width = 250;
        // With SetValueOnClick off a click leaves Value at 0; once on, x 125 of width 250 maps to
        // 50 of the range 0 to 100.
        Mouse.Raise(bar, "OnMouseDown", 125, 5);
        Assert.Equal(0f, bar.Value);
        bar.SetValueOnClick = true;
        Mouse.Raise(bar, "OnMouseDown", 125, 5);
        Assert.Equal(50f, bar.Value);
        // A click past the right edge is held at the top of the range, 100.
        Mouse.Raise(bar, "OnMouseDown", 300, 5);
        Assert.Equal(100f, bar.Value);
    }

    [Fact]
    public void SpinControlShowsItsValueWithTheSymbol() {
        SpinControlEX spin = new SpinControlEX();
        spin.Value = 50;
        spin.Symbol = "%";
        Assert.Equal("50 %", spin.Text);
        spin.Value = 7;
        Assert.Equal("7 %", spin.Text);
        // A number typed over the old one, with the symbol left standing, is taken, and the
        // arrows step from it.
        TextBox box = spin.Controls.OfType<TextBox>().First();
        box.Text = "3 %";
        Assert.Equal(3m, spin.Value);
        Assert.Equal("3 %", spin.Text);
        box.Text = "5 %";
        spin.UpButton();
        Assert.Equal(6m, spin.Value);
    }
}
