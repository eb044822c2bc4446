/*
 * A transparent user control that draws one of three image-list pictures (0 normal, 1 hover, 2
 * pressed) stretched to its size, with the parent form's icon centred over it. Mouse handlers
 * update mouseOn and mouseDown. While animations are enabled, they also set a direction flag and
 * start timerAnimation. On each tick, processEventImage blends the direction's start and finish
 * images into animationBitmap with growing opacity. Paint shows that frame while isAnimationOn is
 * set, and otherwise shows the static image for the mouse state. When counter reaches
 * animationSteps, the tick stops the timer and clears every direction flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace CloudToolkitN6
{
    [ToolboxBitmap(typeof(resfinder), "CloudToolkitN6.originalIconHolder.png")]
    public partial class OriginalIconHolder : UserControl
    {
        public OriginalIconHolder()
        {
            InitializeComponent();
            // These styles make the control draw only in Paint, double-buffered, and let the
            // Transparent BackColor take effect.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint, true);
            this.BackColor = Color.Transparent;
        }
        private bool mouseOn = false;
        private bool mouseDown = false;
        /// <summary>
        /// Direction flags. Several can be set at once when mouse events arrive mid-fade. Each tick
        /// renders every set direction in this order, and the frame of the last one is what Paint
        /// shows.
        /// </summary>
        bool fromNormalToHover = false;
        bool fromHoverToDown = false;
        bool fromDownToHover = false;
        bool fromHoverToNormal = false;
        private bool isAnimationOn = false;
        /// <summary>
        /// Frames are rendered while counter &lt; animationSteps, so counter 1 to 14 gives 14
        /// frames. With the 50 ms interval set in InitializeComponent, the 15th tick stops the
        /// timer, about 750 ms after it starts.
        /// </summary>
        private int animationSteps = 15;
        private int counter = 1;
        private bool animationsEnabled = true;
        /// <summary>
        /// The current cross-fade frame, sized to the control. It is null until the first tick of
        /// the first fade and is replaced on each later tick.
        /// </summary>
        private Bitmap animationBitmap;
        private void OriginalIconHolder_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            Bitmap bitmapToDraw = (Bitmap)imageList1.Images[0];
            if (!isAnimationOn)
            {
                drawIconHolder(e.Graphics, bitmapToDraw);
            }
            else
            {
                // A mouse handler sets isAnimationOn and repaints before the first tick. At that
                // point animationBitmap can still be null, so DrawImage throws and the catch draws
                // the start image of each set direction instead.
                try
                {
                    e.Graphics.DrawImage(animationBitmap, 0, 0, this.Width, this.Height);
                }
                catch
                {
                    if (fromNormalToHover)
                    {
                        e.Graphics.DrawImage(imageList1.Images[0], 0, 0, this.Width, this.Height);
                    }

                    if (fromHoverToDown)
                    {
                        e.Graphics.DrawImage(imageList1.Images[1], 0, 0, this.Width, this.Height);
                    }

                    if (fromDownToHover)
                    {
                        e.Graphics.DrawImage(imageList1.Images[2], 0, 0, this.Width, this.Height);
                    }

                    if (fromHoverToNormal)
                    {
                        e.Graphics.DrawImage(imageList1.Images[1], 0, 0, this.Width, this.Height);
                    }
                }
            }
            bitmapToDraw.Dispose();
            try
            {
                // If Parent is not a Form, or the form has no Icon, the exception is caught and
                // only the holder image stays drawn.
                Form parentForm = (this.Parent as Form);
                using (Bitmap icon = parentForm.Icon.ToBitmap())
                {
                    e.Graphics.DrawImage(icon, this.Width / 2 - icon.Width / 2, this.Height / 2 - icon.Height / 2, icon.Width, icon.Height);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// mouseDown is tested last, so it wins over mouseOn. With neither set, image 0 is used.
        /// The bitmap passed in is always replaced before drawing.
        /// </summary>
        public void drawIconHolder(Graphics graphics, Bitmap bitmapToDraw)
        {
            if (!mouseOn && !mouseDown)
            {
                bitmapToDraw = (Bitmap)imageList1.Images[0];
            }
            if (mouseOn)
            {
                bitmapToDraw = (Bitmap)imageList1.Images[1];
            }
            if (mouseDown)
            {
                bitmapToDraw = (Bitmap)imageList1.Images[2];
            }
            graphics.DrawImage(bitmapToDraw, 0, 0, this.Width, this.Height);
            bitmapToDraw.Dispose();
        }

        private void OriginalIconHolder_MouseEnter(object sender, EventArgs e)
        {
            if (animationsEnabled)
            {
                // The counter is reset only when this direction is not already running, so a
                // repeated event continues the current fade instead of starting over.
                if (!fromNormalToHover)
                {
                    counter = 1;
                }
                fromNormalToHover = true;
                isAnimationOn = true;
                timerAnimation.Start();
            }
            mouseOn = true;
            this.Invalidate();
        }

        private void OriginalIconHolder_MouseLeave(object sender, EventArgs e)
        {
            if (animationsEnabled)
            {
                if (!fromHoverToNormal)
                {
                    counter = 1;
                }
                fromHoverToNormal = true;
                isAnimationOn = true;
                timerAnimation.Start();
            }
            mouseOn = false;
            this.Invalidate();
        }

        private void OriginalIconHolder_MouseDown(object sender, MouseEventArgs e)
        {
            if (animationsEnabled)
            {
                if (!fromHoverToDown)
                {
                    counter = 1;
                }
                fromHoverToDown = true;
                isAnimationOn = true;
                timerAnimation.Start();
            }
            // Clearing mouseOn makes the pressed image the static one once the fade ends.
            mouseDown = true;
            mouseOn = false;
            this.Invalidate();
        }

        private void OriginalIconHolder_MouseUp(object sender, MouseEventArgs e)
        {
            if (animationsEnabled)
            {
                if (!fromDownToHover)
                {
                    counter = 1;
                }
                fromDownToHover = true;
                isAnimationOn = true;
                timerAnimation.Start();
            }
            // Assumes the pointer is still over the control, so the static image returns to hover
            // rather than normal.
            mouseDown = false;
            mouseOn = true;
            this.Invalidate();
        }

        static Bitmap MakeTransparentImage(Image image, float alpha)
        {
            if (image == null) throw new ArgumentNullException("image");
            if (alpha < 0.0f || alpha > 1.0f) throw new ArgumentOutOfRangeException("alpha", "Must be between 0.0 and 1.0.");
            ColorMatrix alpha_matrix = new ColorMatrix();
            // Matrix33 multiplies each pixel's alpha. alpha 1 yields a fully clear copy, and alpha
            // 0 yields an unchanged one.
            alpha_matrix.Matrix33 = 1 - alpha;
            Bitmap alpha_bitmap = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb);
            using (ImageAttributes alpha_attributes = new ImageAttributes())
            {
                alpha_attributes.SetColorMatrix(alpha_matrix);
                using (Graphics g = Graphics.FromImage(alpha_bitmap))
                {
                    g.DrawImage(image,
                        new Rectangle(Point.Empty, new Size(image.Width, image.Height)),
                        0, 0, image.Width, image.Height, GraphicsUnit.Pixel, alpha_attributes);
                }
            }
 
            return alpha_bitmap;
        }

        private void timerAnimation_Tick(object sender, EventArgs e)
        {
            // Frames are built only for counter values 1 to 14. The tick after that finishes the
            // fade.
            if (counter < animationSteps)
            {
                if (fromNormalToHover)
                {
                    processEventImage((Bitmap)imageList1.Images[0], (Bitmap)imageList1.Images[1]);
                }
                if (fromHoverToDown)
                {
                    processEventImage((Bitmap)imageList1.Images[1], (Bitmap)imageList1.Images[2]);
                }
                if (fromDownToHover)
                {
                    processEventImage((Bitmap)imageList1.Images[2], (Bitmap)imageList1.Images[1]);
                }
                if (fromHoverToNormal)
                {
                    processEventImage((Bitmap)imageList1.Images[1], (Bitmap)imageList1.Images[0]);
                }
            }
            else
            {
                // Clearing isAnimationOn and repainting makes Paint switch from the last frame to
                // the static image for the current mouse state.
                isAnimationOn = false;
                timerAnimation.Stop();
                counter = 1;
                fromNormalToHover = false;
                fromHoverToDown = false;
                fromDownToHover = false;
                fromHoverToNormal = false;
                this.Invalidate();
                
            }
            // This also runs after the reset, so counter rests at 2 when idle. The next mouse
            // handler finds its flag false and sets counter back to 1 before the timer starts.
            counter++;
        }

        /// <summary>
        /// Draws start stretched to the control, draws finish over it with a transparency taken
        /// from counter, and then requests a repaint so Paint shows the new frame.
        /// </summary>
        private void processEventImage(Bitmap start, Bitmap finish)
        {
            animationBitmap?.Dispose();
            animationBitmap = new Bitmap(this.Width, this.Height);
            // The transparency is 1/counter, so the overlay becomes more visible as counter grows:
            // counter 1 gives a fully clear overlay, counter 2 gives 50% and counter 14 gives
            // about 93% of its opacity.
            // Each frame replaces the previous frame bitmap, and releases its Graphics object, the
            // overlay and the image list copies that the timer hands in.
            using (Bitmap finishBitmapWithOpacity = MakeTransparentImage(finish, (float)animationSteps / counter / animationSteps))
            using (Graphics g = Graphics.FromImage(animationBitmap))
            {
                g.DrawImage(start, 0, 0, this.Width, this.Height);
                g.DrawImage(finishBitmapWithOpacity, 0, 0, this.Width, this.Height);
            }
            start.Dispose();
            finish.Dispose();
            this.Invalidate();
        }

        /// <summary>
        /// When false, the mouse handlers only update mouseOn and mouseDown and repaint, so images
        /// switch at once. A fade that is already running still finishes.
        /// </summary>
        public bool AnimationsEnaled
        {
            get { return animationsEnabled; }
            set { animationsEnabled = value; }
        }

        private void OriginalIconHolder_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Losing focus is handled as the pointer leaving. The same handler runs with null event
        /// data, which it never reads.
        /// </summary>
        private void OriginalIconHolder_Leave(object sender, EventArgs e)
        {
            OriginalIconHolder_MouseLeave(this, null);
        }
    }
}
