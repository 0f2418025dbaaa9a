/*
 * Drives BalloonTip directly and checks three things: where ShowAt places the window against the
 * requested point, how mouse messages turn into click events and hiding, and how the timeout fades
 * and hides it. The nested subclass reaches the protected WndProc, so messages can be fed in
 * without a real mouse. PumpWhile runs the message loop so that timer-driven fading can progress
 * inside a test.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Xunit;

public class BalloonTipTests
{
    // Sends mouse messages to the balloon's own WndProc, as the window system does.
    private class Balloon : BalloonTip
    {
        public void Send(int message, int x, int y)
        {
            // LParam packs the client point with y in the high word and x in the low word, and
            // WParam 1 is the left-button flag.
            Message m = Message.Create(Handle, message, (IntPtr)1, (IntPtr)((y << 16) | x));
            WndProc(ref m);
        }
    }

    private static void PumpWhile(Func<bool> condition)
    {
        Stopwatch watch = Stopwatch.StartNew();
        // The 5-second cap keeps a condition that never changes from hanging the test; the
        // caller's assertions then report the failure.
        while (condition() && watch.ElapsedMilliseconds < 5000)
        {
            Application.DoEvents();
        }
    }

    [Fact]
    public void TailTipLandsOnThePointAndFlipsAtTheWorkingAreaEdges()
    {
        using (Balloon balloon = new Balloon())
        {
            // The tip is cornerRadius + tailSize (24 px) in from the body's side, on the window's
            // last row under the body, or its first row above it.
            balloon.ShowAt(300, 300, "Title", "Content", BalloonTipIconType.Info);
            Assert.True(balloon.Visible);
            // At (300, 300) there is room above, so the body sits over the point and the tip lies
            // on the bottom row, 24 px in from the left edge.
            Assert.Equal(300, balloon.Left + 24);
            Assert.Equal(300, balloon.Bottom - 1);
            int height = balloon.Height;
            balloon.ShowAt(300, 5, "Title", "Content that is long enough to wrap at the maximum content width of the balloon", BalloonTipIconType.None);
            // At y 5 there is no room above, so the body flips below the point and the tip takes
            // the window's top row. The longer text wraps and makes the window taller.
            Assert.Equal(5, balloon.Top);
            Assert.True(balloon.Height > height);
            int right = Screen.PrimaryScreen.WorkingArea.Right - 5;
            balloon.ShowAt(right, 300, "Title", "Content", BalloonTipIconType.Warning);
            // Near the right edge of the working area the body flips to the left, which puts the
            // tip 24 px in from the window's right edge.
            Assert.Equal(right, balloon.Right - 24);
            Assert.Equal(300, balloon.Bottom - 1);
        }
    }

    [Fact]
    public void MouseClicksRaiseBalloonAndCloseButtonClickAndReleaseOnTheTailHides()
    {
        using (Balloon balloon = new Balloon())
        {
            int balloonClicks = 0, closeClicks = 0;
            balloon.BalloonClick += (s, e) => balloonClicks++;
            balloon.CloseButtonClick += (s, e) => closeClicks++;
            balloon.ShowAt(300, 300, "Title", "Content", BalloonTipIconType.Error);
            // A slight move while the button is held still clicks.
            balloon.Send(0x0201, 20, 30);
            // 0x0201, 0x0200 and 0x0202 are WM_LBUTTONDOWN, WM_MOUSEMOVE and WM_LBUTTONUP, and
            // (20, 30) lies in the body, away from the close button.
            balloon.Send(0x0200, 21, 31);
            balloon.Send(0x0202, 20, 30);
            Assert.Equal(1, balloonClicks);
            // Right and middle buttons do nothing.
            balloon.Send(0x0204, 20, 30);
            balloon.Send(0x0205, 20, 30);
            balloon.Send(0x0207, 20, 30);
            balloon.Send(0x0208, 20, 30);
            Assert.Equal(1, balloonClicks);
            // A point 15 px in from the right and top hits the close button. It raises
            // CloseButtonClick instead of BalloonClick and does not hide the balloon by itself.
            balloon.Send(0x0201, balloon.Width - 15, 15);
            balloon.Send(0x0200, balloon.Width - 14, 16);
            balloon.Send(0x0202, balloon.Width - 15, 15);
            Assert.Equal(1, closeClicks);
            Assert.Equal(1, balloonClicks);
            Assert.True(balloon.Visible);
            // The point (26, Height - 4) falls in the tail near its tip; releasing there hides the
            // balloon without raising BalloonClick.
            balloon.Send(0x0201, 26, balloon.Height - 4);
            balloon.Send(0x0202, 26, balloon.Height - 4);
            Assert.False(balloon.Visible);
            Assert.Equal(1, balloonClicks);
        }
    }

    [Fact]
    public void TimeoutFadesAndHidesAndDisappearHidesAtOnce()
    {
        using (Balloon balloon = new Balloon())
        {
            balloon.TimeoutMilliseconds = 100;
            balloon.ShowAt(300, 300, "Title", "Content", BalloonTipIconType.Info);
            // This waits until fading begins after the 100 ms timeout. Early in the fade, opacity
            // is expected between 0.85 and 0.95.
            PumpWhile(() => balloon.Opacity == 1.0);
            Assert.True(balloon.Visible);
            Assert.InRange(balloon.Opacity, 0.85, 0.95);
            PumpWhile(() => balloon.Visible);
            Assert.False(balloon.Visible);
            // Once the balloon is hidden, opacity is back at full, ready for the next show.
            Assert.Equal(1.0, balloon.Opacity);
            balloon.TimeoutMilliseconds = 0;
            balloon.ShowAt(300, 300, "Title", "Content", BalloonTipIconType.Info);
            Assert.True(balloon.Visible);
            // Disappear hides the balloon at once, with no fade, and also restores full opacity.
            balloon.Disappear();
            Assert.False(balloon.Visible);
            Assert.Equal(1.0, balloon.Opacity);
        }
    }
}
