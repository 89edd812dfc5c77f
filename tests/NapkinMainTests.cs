/*
 * Drives the main window through the TestMain helpers and checks each conversion choice, the
 * rotation spinner, the Help and File menus and the layout on resize. Tests that need real Windows
 * Forms controls show the window and search its form for the combo box, spinner, menus and
 * dialogs.
 */
using System.Drawing;
using System.Linq;
using TissuePaper;
using Xunit;
using WF = System.Windows.Forms;

public class NapkinMainTests
{
    /// <summary>
    /// Each row gives a combo box index, the upper pad's text and the text the down button must
    /// write into the lower pad; index 1 turns input that is not Base64 into the marker text
    /// instead of failing.
    /// </summary>
    [Theory]
    [InlineData(0, "Hello World", "SGVsbG8gV29ybGQ=")]
    [InlineData(1, "SGVsbG8gV29ybGQ=", "Hello World")]
    [InlineData(1, "not base64!", "[Not Base64 Encoded]")]
    [InlineData(2, "Hello World", "Hello+World")]
    [InlineData(3, "Hello World", "%48%65%6C%6C%6F%20%57%6F%72%6C%64")]
    [InlineData(4, "a%20b+c", "a b c")]
    [InlineData(5, "Hello World", "Uryyb Jbeyq")]
    [InlineData(6, "Hello World", "B10A8DB164E0754105B7A99BE72E3FE5")]
    [InlineData(7, "Hello World", "0A4D55A8D778E5022FAB701977C5D840BBC486D0")]
    public void DownButtonConvertsTheUpperPadIntoTheLower(int choice, string text, string expected)
    {
        TestMain main = new TestMain();
        main.Encoding.Selection = choice;
        main.Upper.Text = text;
        main.Down();
        Assert.Equal(expected, main.Lower.Text);
        main.Close();
    }

    /// <summary>
    /// With no entry chosen, the up button leaves the upper pad as it was; once index 1 is chosen,
    /// the lower pad's "SGk=" is decoded into "Hi".
    /// </summary>
    [Fact]
    public void UpButtonConvertsTheLowerPadIntoTheUpper_AndNothingChosenKeepsTheText()
    {
        TestMain main = new TestMain();
        main.Upper.Text = "kept";
        main.Lower.Text = "SGk=";
        main.Up();
        Assert.Equal("kept", main.Upper.Text);
        main.Encoding.Selection = 1;
        main.Up();
        Assert.Equal("Hi", main.Upper.Text);
        main.Close();
    }

    /// <summary>
    /// The spinner is only enabled while index 5 is chosen and starts at 13.
    /// </summary>
    [Fact]
    public void RotSpinnerIsEnabledByRotAndWrapsItsValue()
    {
        TestMain main = new TestMain();
        WF.Form form = main.ShowForm();
        WF.ComboBox combo = Controls.Find<WF.ComboBox>(form);
        WF.NumericUpDown spinner = Controls.Find<WF.NumericUpDown>(form);
        Assert.False(spinner.Enabled);
        combo.SelectedIndex = 5;
        Assert.True(spinner.Enabled);
        Assert.Equal(13, spinner.Value);
        main.Upper.Text = "abc";
        // Twelve clicks take the spinner from 13 to 25, so "abc" is shifted by 25 and becomes
        // "zab".
        for (int i = 13; i < 25; i++) spinner.UpButton();
        main.Down();
        Assert.Equal("zab", main.Lower.Text);
        // Past 25 the value wraps to 0, and below 0 it wraps back to 25.
        spinner.UpButton();
        Assert.Equal(0, spinner.Value);
        spinner.DownButton();
        Assert.Equal(25, spinner.Value);
        combo.SelectedIndex = 6;
        Assert.False(spinner.Enabled);
        main.Close();
    }

    /// <summary>
    /// Letters wrap within their own case, as "y" shifted by 3 gives "b"; digits, punctuation and
    /// letters above 127 such as é and Ω are left as they are.
    /// </summary>
    [Fact]
    public void RotWrapsLowerAndUpperCase()
    {
        Assert.Equal("bcaBCA 1!", Rot.Encode("yzxYZX 1!", 3));
        Assert.Equal("nopNOP", Rot.Encode("abcABC", 13));
        Assert.Equal("pns\u00e9 \u03a9zrtn", Rot.Encode("caf\u00e9 \u03a9mega", 13));
    }

    /// <summary>
    /// Round trips through both codecs must keep é, a character above 127.
    /// </summary>
    [Fact]
    public void DecodersGiveBackTheCharsAbove127ThatTheEncodersTake()
    {
        Assert.Equal("caf\u00e9", Base64.Decode(Base64.Encode("caf\u00e9")));
        Assert.Equal("caf\u00e9", Url.DecodeFull(Url.EncodeFull("caf\u00e9")));
    }

    [Fact]
    public void HelpAboutShowsTheAuthorsAndOkClosesIt()
    {
        TestMain main = new TestMain();
        WF.Form form = main.ShowForm();
        string[] shown = null;
        // Clicking the About item shows a dialog that blocks the test until it closes, so a timer
        // polls every 100 ms from inside the dialog's loop, reads its labels and clicks its single
        // button.
        WF.Timer timer = new WF.Timer { Interval = 100 };
        timer.Tick += delegate
        {
            WF.Form about = WF.Application.OpenForms.Cast<WF.Form>().FirstOrDefault(f => f.Text == "About");
            if (about == null) return;
            timer.Stop();
            shown = about.Controls.OfType<WF.Label>().Select(l => l.Text).ToArray();
            about.Controls.OfType<WF.Button>().Single().PerformClick();
        };
        timer.Start();
        form.Menu.MenuItems[1].MenuItems[0].PerformClick();
        Assert.Contains("zenrorix", shown);
        Assert.DoesNotContain(WF.Application.OpenForms.Cast<WF.Form>(), f => f.Text == "About");
        main.Close();
    }

    /// <summary>
    /// Starts the real program, then clicks File, Quit from a timer once the message loop runs, so
    /// Run returns instead of waiting for a user.
    /// </summary>
    private class QuittingApp : NapkinApp
    {
        public WF.Form form;

        public override bool OnInit()
        {
            bool started = base.OnInit();
            form = WF.Application.OpenForms.Cast<WF.Form>().Last(f => f.Text == "almevia Napkin");
            WF.Timer timer = new WF.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                timer.Stop();
                form.Menu.MenuItems[0].MenuItems[0].PerformClick();
            };
            timer.Start();
            return started;
        }
    }

    [Fact]
    public void FileQuitClosesTheWindowAndEndsTheProgram()
    {
        QuittingApp app = new QuittingApp();
        app.Run();
        Assert.True(app.form.IsDisposed);
    }

    /// <summary>
    /// At 1100 by 1000, the two pads take equal heights to within one pixel, and the down button
    /// sits in the gap between the bottom of the upper pad and the top of the lower one.
    /// </summary>
    [Fact]
    public void ResizingSharesTheHeightBetweenThePadsWithTheControlsBetweenThem()
    {
        TestMain main = new TestMain();
        main.SetSize(new Size(1100, 1000));
        Assert.InRange(main.Lower.Height, main.Upper.Height - 1, main.Upper.Height + 1);
        Assert.True(main.Upper.Height > 400);
        Assert.True(main.Upper.Width > 1000);
        int row = main.DownButton.Position.Y;
        Assert.True(row >= main.Upper.Position.Y + main.Upper.Height && row < main.Lower.Position.Y);
        main.Close();
    }
}
