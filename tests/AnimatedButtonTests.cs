/*
 * Tests AnimatedButton by painting it into bitmaps with Ui.Snapshot and reading pixels back. Each
 * paint advances the fade by one step, so most tests drive a fade by counting snapshots instead of
 * waiting. Only the first test lets the timer repaint, through the message loop that Ui.PumpUntil
 * runs. The rest check ControlOpacity, the colour blend helper, and the range check in IconDrawer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace CloudToolkitN6.Tests
{
    public class AnimatedButtonTests
    {
        /// <summary>
        /// The button builds its own default BackgroundStyle, so a fresh default one gives the
        /// colours each state should reach.
        /// </summary>
        static readonly BackgroundStyle Style = new BackgroundStyle();

        /// <summary>Paints the button once; inside the border near the top-left corner the gradient is close to FillColor1.</summary>
        static Color TopLeft(Control button)
        {
            // glowSize insets the border to start at (3, 3), so (6, 6) lies inside the filled
            // background and away from the centred icon.
            using (Bitmap shot = Ui.Snapshot(button)) return shot.GetPixel(6, 6);
        }

        static void AssertNear(Color expected, Color seen)
        {
            // Alpha is not compared, and 12 per channel leaves room for the gradient and
            // anti-aliasing.
            Assert.True(Math.Abs(expected.R - seen.R) <= 12 && Math.Abs(expected.G - seen.G) <= 12 && Math.Abs(expected.B - seen.B) <= 12, seen + " is not near " + expected);
        }

        /// <summary>Paints the button 21 times: the 20 steps of a fade and its end.</summary>
        static Color AfterFade(Control button)
        {
            // These snapshots are taken only to advance the fade; their colours are thrown away.
            for (int step = 0; step < 20; step++) TopLeft(button);
            return TopLeft(button);
        }

        [Fact]
        public void PaintsTheNormalColoursAndFadesThroughTheTimerToHover()
        {
            AnimatedButton button = new AnimatedButton { Size = new Size(100, 40) };
            using (Form form = Ui.FormWith(button))
            {
                // Showing the form creates its window, so the timer's Invalidate calls turn into
                // real paints while PumpUntil runs the loop.
                form.Show();
                Color normal = TopLeft(button);
                AssertNear(Style.Normal_FillColor1, normal);
                // Raise calls the protected OnMouseEnter, which fires the MouseEnter handler that
                // starts the fade to Hover.
                Ui.Raise(button, "OnMouseEnter");
                // Each paint is one step of the fade: the tenth is about halfway.
                Color halfway = Color.Empty;
                for (int step = 0; step < 10; step++) halfway = TopLeft(button);
                // The green channel must be at least 10 past normal and at least 20 short of
                // hover, so the fade has started but not finished.
                Assert.InRange(halfway.G, normal.G + 10, Style.Hover_FillColor1.G - 20);
                // The predicate never returns true, so the loop runs for the full 3 seconds. At a
                // 50 ms interval that is about 60 ticks, far more than the 20 steps.
                Ui.PumpUntil(() => false, 3000);
                AssertNear(Style.Hover_FillColor1, TopLeft(button));
            }
        }

        [Fact]
        public void EachMouseEventFadesToItsLook()
        {
            AnimatedButton button = new AnimatedButton { Size = new Size(100, 40) };
            // No message loop runs here, so only the snapshots in AfterFade move the fade forward.
            using (Ui.FormWith(button))
            {
                // OnMouseDown takes a MouseEventArgs, so Press is used instead of Raise with
                // EventArgs.Empty.
                Ui.Press(button, "OnMouseDown");
                AssertNear(Style.Clicked_FillColor1, AfterFade(button));
                Ui.Press(button, "OnMouseUp");
                AssertNear(Style.Hover_FillColor1, AfterFade(button));
                Ui.Raise(button, "OnMouseLeave");
                AssertNear(Style.Normal_FillColor1, AfterFade(button));
                Ui.Raise(button, "OnMouseEnter");
                // This hover fade only sets the state, so that OnLeave is shown to return the
                // button to normal.
                AfterFade(button);
                Ui.Raise(button, "OnLeave");
                AssertNear(Style.Normal_FillColor1, AfterFade(button));
            }
        }

        [Fact]
        public void ControlOpacityLowersThePaintedAlphaAndFadesTheIcon()
        {
            Bitmap red = new Bitmap(10, 10);
            using (Graphics g = Graphics.FromImage(red)) g.Clear(Color.Red);
            // A 10 by 10 icon centred on a 100 by 40 button covers (45..54, 15..24), which
            // includes (50, 20).
            AnimatedButton button = new AnimatedButton { Size = new Size(100, 40), Icon = red };
            using (Ui.FormWith(button))
            {
                using (Bitmap shot = Ui.Snapshot(button))
                {
                    AssertNear(Style.Normal_FillColor1, shot.GetPixel(6, 6));
                    Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(50, 20).ToArgb());
                }
                // The background and the icon now blend with the white form behind them.
                button.ControlOpacity = 100;
                using (Bitmap shot = Ui.Snapshot(button))
                {
                    // The white form shows through the background and the icon.
                    Assert.InRange(shot.GetPixel(6, 6).R, 150, 230);
                    Color icon = shot.GetPixel(50, 20);
                    Assert.InRange(icon.G, 50, 200);
                    // Red must still lead green by 50, so the icon is faded but has not vanished
                    // into white.
                    Assert.True(icon.R > icon.G + 50, icon + " shows no icon");
                }
            }
        }

        [Fact]
        public void BlendWeighsTheOldColourAgainstTheNew()
        {
            // The expected 149 is (200×127 + 100×128)/255 = 149.8, truncated. Weight 127 out of
            // 255 goes to the first colour.
            Color blend = new ButtonAnimator().constructAverageColorForAnimation(Color.FromArgb(200, 200, 200), 127, Color.FromArgb(100, 100, 100));
            Assert.Equal(149, blend.R);
        }

        [Fact]
        public void IconOpacityOutsideZeroToOneThrows()
        {
            using (Bitmap bitmap = new Bitmap(20, 20))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Control parent = new Control())
            {
                // 1.5 lies outside 0 to 1, and the using blocks dispose the bitmap, graphics and
                // control even when it throws.
                Assert.Throws<ArgumentOutOfRangeException>(() => IconDrawer.DrawIcon(bitmap, graphics, 1.5f, parent));
            }
        }
    }
}
