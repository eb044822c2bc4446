/*
 * Tests OriginalIconHolder through the pixels it paints. With animations off, each mouse event
 * must show its image at once. With them on, the timer must pass through blended frames and
 * dispose each frame it replaces. Other tests check that the parent form's icon is drawn centred
 * only when the parent is a Form, and that the toolbox picture is embedded. The placeholder images
 * are flat colours, so pixels are compared exactly with ToArgb.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace CloudToolkitN6.Tests
{
    public class OriginalIconHolderTests
    {
        // The placeholder shades of imageList1: normal, hover and pressed.
        static readonly Color Normal = Color.FromArgb(128, 128, 128);
        /// <summary>
        /// Hover differs from Normal only in green and blue, so the blend check reads the green
        /// channel.
        /// </summary>
        static readonly Color Hover = Color.FromArgb(128, 200, 200);
        static readonly Color Pressed = Color.FromArgb(48, 48, 48);

        static Color Corner(Control control)
        {
            // (2, 2) sits near the corner, away from any centred icon.
            using (Bitmap shot = Ui.Snapshot(control)) return shot.GetPixel(2, 2);
        }

        [Fact]
        public void PaintsTheImageOfEachMouseStateAtOnceWithoutAnimations()
        {
            // The property name is used as it stands; false makes each state change show its image
            // at once.
            OriginalIconHolder holder = new OriginalIconHolder { AnimationsEnaled = false };
            using (Ui.FormWith(holder))
            {
                Assert.Equal(Normal.ToArgb(), Corner(holder).ToArgb());
                Ui.Raise(holder, "OnMouseEnter");
                Assert.Equal(Hover.ToArgb(), Corner(holder).ToArgb());
                // Press sends a MouseEventArgs, which OnMouseDown requires.
                Ui.Press(holder, "OnMouseDown");
                Assert.Equal(Pressed.ToArgb(), Corner(holder).ToArgb());
                Ui.Press(holder, "OnMouseUp");
                Assert.Equal(Hover.ToArgb(), Corner(holder).ToArgb());
                Ui.Raise(holder, "OnMouseLeave");
                Assert.Equal(Normal.ToArgb(), Corner(holder).ToArgb());
                // Losing focus counts as the pointer leaving.
                Ui.Raise(holder, "OnMouseEnter");
                Ui.Raise(holder, "OnLeave");
                Assert.Equal(Normal.ToArgb(), Corner(holder).ToArgb());
            }
        }

        [Fact]
        public void MouseEnterFadesThroughTheTimerToTheHoverImage()
        {
            OriginalIconHolder holder = new OriginalIconHolder();
            using (Form form = Ui.FormWith(holder))
            {
                // The form is shown so that timer ticks and repaints happen inside PumpUntil.
                form.Show();
                Ui.Raise(holder, "OnMouseEnter");
                bool blended = false;
                // The private animationBitmap field holds the frame currently shown; reading it on
                // each pass collects every frame used.
                FieldInfo frame = typeof(OriginalIconHolder).GetField("animationBitmap", BindingFlags.Instance | BindingFlags.NonPublic);
                HashSet<Bitmap> frames = new HashSet<Bitmap>();
                // The default time limit is 5000 ms, and the predicate is checked before each
                // pump.
                Ui.PumpUntil(() =>
                {
                    frames.Add((Bitmap)frame.GetValue(holder));
                    Color seen = Corner(holder);
                    // A green value strictly between 128 and 200 shows that a frame was a blend of
                    // the two images.
                    blended |= seen.G > Normal.G && seen.G < Hover.G;
                    return seen.ToArgb() == Hover.ToArgb();
                });
                Assert.True(blended, "no frame between the normal and the hover image");
                Assert.Equal(Hover.ToArgb(), Corner(holder).ToArgb());
                // Each new frame releases the one before it.
                frames.Remove(null);
                // The frame still in use must stay valid, so it is excluded from the disposal
                // check.
                frames.Remove((Bitmap)frame.GetValue(holder));
                Assert.NotEmpty(frames);
                // Reading Width on a disposed Bitmap throws ArgumentException, so this shows that
                // every earlier frame was released.
                Assert.All(frames, old => Assert.Throws<ArgumentException>(() => old.Width));
            }
        }

        [Fact]
        public void DrawsTheParentFormIconCentredAndNoIconElsewhere()
        {
            Bitmap red = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(red)) g.Clear(Color.Red);
            OriginalIconHolder holder = new OriginalIconHolder();
            using (Ui.FormWith(holder, Icon.FromHandle(red.GetHicon())))
            using (Bitmap shot = Ui.Snapshot(holder))
            {
                Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(holder.Width / 2, holder.Height / 2).ToArgb());
                // A 16-pixel icon centred on the holder spans 8 pixels on each side of the centre,
                // so 10 to the left falls on the background.
                Assert.Equal(Normal.ToArgb(), shot.GetPixel(holder.Width / 2 - 10, holder.Height / 2).ToArgb());
            }

            // Inside a Panel the direct parent is not the Form, so no icon is expected at the
            // centre.
            OriginalIconHolder inPanel = new OriginalIconHolder();
            Panel panel = new Panel();
            panel.Controls.Add(inPanel);
            using (Ui.FormWith(panel, Icon.FromHandle(red.GetHicon())))
            using (Bitmap shot = Ui.Snapshot(inPanel))
            {
                Assert.Equal(Normal.ToArgb(), shot.GetPixel(inPanel.Width / 2, inPanel.Height / 2).ToArgb());
            }
        }

        [Fact]
        public void ToolboxBitmapIsTheEmbeddedPicture()
        {
            ToolboxBitmapAttribute attribute = (ToolboxBitmapAttribute)System.Attribute.GetCustomAttribute(typeof(OriginalIconHolder), typeof(ToolboxBitmapAttribute));
            Image image = attribute.GetImage(typeof(OriginalIconHolder));
            // GetImage loads the picture named by the attribute, and it must be 16 by 16.
            Assert.Equal(new Size(16, 16), image.Size);
            // The name that a .NET Framework designer asks for.
            Assert.NotNull(typeof(OriginalIconHolder).Assembly.GetManifestResourceStream("CloudToolkitN6.originalIconHolder.png"));
        }
    }
}
