using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CloudToolkitN6
{
    /// <summary>
    /// A button whose background ButtonAnimator paints in the BackgroundStyle colours, fading
    /// between the normal, hover and pressed looks, with an icon centred on it.
    /// </summary>
    public class AnimatedButton : UserControl
    {
        /// <summary>
        /// Room left around the border for the glow that ButtonAnimator draws outside it.
        /// </summary>
        private const int glowSize = 3;
        private readonly IContainer components = new Container();
        private readonly Timer timerAnimation;
        private readonly BackgroundStyle buttonStyle = new BackgroundStyle();
        private readonly ButtonAnimator animator = new ButtonAnimator();
        private Bitmap icon;

        public AnimatedButton()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint, true);
            this.BackColor = Color.Transparent;
            this.Cursor = Cursors.Hand;
            // The animator advances one step per paint, so the timer repaints while it fades.
            timerAnimation = new Timer(components) { Interval = 50 };
            timerAnimation.Tick += new EventHandler(this.timerAnimation_Tick);
            this.Paint += new PaintEventHandler(this.AnimatedButton_Paint);
            this.MouseEnter += (sender, e) => startAnimation(ButtonAnimator.AnimationState.Hover);
            this.MouseLeave += (sender, e) => startAnimation(ButtonAnimator.AnimationState.Normal);
            this.Leave += (sender, e) => startAnimation(ButtonAnimator.AnimationState.Normal);
            this.MouseDown += (sender, e) => startAnimation(ButtonAnimator.AnimationState.Clicked);
            this.MouseUp += (sender, e) => startAnimation(ButtonAnimator.AnimationState.Hover);
        }

        /// <summary>
        /// Drawn centred on the button, faded to match ControlOpacity.
        /// </summary>
        public Bitmap Icon
        {
            get { return icon; }
            set { icon = value; this.Invalidate(); }
        }

        /// <summary>
        /// The alpha, from 0 to 255, of the background and the icon.
        /// </summary>
        public int ControlOpacity
        {
            get { return animator.ControlOpacity; }
            set { animator.ControlOpacity = value; this.Invalidate(); }
        }

        private void startAnimation(ButtonAnimator.AnimationState nextState)
        {
            animator.startAnimation(nextState);
            timerAnimation.Start();
            this.Invalidate();
        }

        private void timerAnimation_Tick(object sender, EventArgs e)
        {
            if (animator.IsAnimationOn)
            {
                this.Invalidate();
            }
            else
            {
                timerAnimation.Stop();
            }
        }

        private void AnimatedButton_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle borderRectangle = Rectangle.Inflate(this.ClientRectangle, -glowSize, -glowSize);
            // Both paths are new on each paint: drawHalo disposes the glow path.
            using (GraphicsPath borderPath = new GraphicsPath())
            {
                borderPath.AddRectangle(borderRectangle);
                GraphicsPath glowPath = new GraphicsPath();
                glowPath.AddRectangle(this.ClientRectangle);
                animator.Update(buttonStyle, e.Graphics, this, borderPath, glowPath, this.ClientRectangle);
            }
            if (icon != null)
            {
                IconDrawer.DrawIcon(icon, e.Graphics, 1 - animator.ControlOpacity / 255f, this);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
