/*
 * Paints a button's background, border and outer glow from a BackgroundStyle, and cross-fades
 * between its Normal, Hover and Clicked colour sets. startAnimation records a target state. After
 * that, each drawBackground call draws one blended frame and advances animationStep, so the fade
 * moves forward only as often as drawing is requested. Update stores the style and parent before
 * it calls drawBackground. When the step count reaches numberOfSteps, the target becomes
 * currentState, and later calls draw that state's colours unblended. fillBackground sizes its
 * gradient from the stored parent, so Update must have run before drawBackground is called
 * directly.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CloudToolkitN6
{
    internal class ButtonAnimator
    {
        private BackgroundStyle buttonBackground;
        private bool isAnimationOn = false;
        private int animationStep = 0;
        /// <summary>
        /// A fade spans this many drawBackground calls. animationStep counts up to it, and
        /// animatedOpacity is derived from the remaining steps.
        /// </summary>
        private int numberOfSteps = 20;
        /// <summary>
        /// currentState is what is drawn when idle and is the starting point of every fade. It
        /// takes the value of nextState only after the last step.
        /// </summary>
        private AnimationState currentState = AnimationState.Normal;
        private AnimationState nextState;

        /// <summary>
        /// This alpha replaces the alpha of every fill and border colour just before drawing. It
        /// must stay within 0–255, or Color.FromArgb throws.
        /// </summary>
        private int controlOpacity = 255;
        private Control parent;

        public bool IsAnimationOn { get => isAnimationOn; }

        /// <summary>
        /// Resets to step 0 even if a fade is running. currentState has not changed yet, so an
        /// interrupted fade starts again from the old state's colours toward the new target.
        /// </summary>
        public void startAnimation(AnimationState nextButtonState)
        {
            animationStep = 0;
            isAnimationOn = true;
            nextState = nextButtonState;
        }

        public int ControlOpacity { get => controlOpacity; set => controlOpacity = value; }

        public void Update(BackgroundStyle buttonStyle, Graphics graphics, Control parent, GraphicsPath borderPath, GraphicsPath glowPath, Rectangle clientRectangle)
        {
            buttonBackground = buttonStyle;
            this.parent = parent;
            drawBackground(graphics, borderPath, glowPath, clientRectangle);
        }

        /// <summary>
        /// Needs parent to have been stored by Update, because fillBackground reads its size.
        /// </summary>
        public void drawBackground(Graphics graphics, GraphicsPath borderPath, GraphicsPath glowPath, Rectangle clientRectangle)
        {
            // A missing style is replaced with the defaults, and that instance is kept for later
            // calls until Update passes another style.
            if (buttonBackground == null)
            {
                buttonBackground = new BackgroundStyle();
            }

            if (isAnimationOn)
            {
                // Weight of the state being left, falling from 255 to near 0. With 20 steps, step
                // 0 gives 255, step 10 gives (10/20)*255 = 127.5, truncated to 127, and step 19
                // gives 12. Step 20 is never drawn, because the fade ends after step 19.
                int animatedOpacity = (int)((float)(numberOfSteps - animationStep) / numberOfSteps * 255);
                Color fill1 = Color.White, fill2 = Color.White, fill3 = Color.White, fill4 = Color.White, border = Color.White;

                // The first switch loads the colours of the state being left. The second blends
                // each of them toward the same slot of the target state.
                switch (currentState)
                {
                    case AnimationState.Normal:
                        fill1 = buttonBackground.Normal_FillColor1;
                        fill2 = buttonBackground.Normal_FillColor2;
                        fill3 = buttonBackground.Normal_FillColor3;
                        fill4 = buttonBackground.Normal_FillColor4;
                        border = buttonBackground.Normal_BorderColor;
                        break;

                    case AnimationState.Hover:
                        fill1 = buttonBackground.Hover_FillColor1;
                        fill2 = buttonBackground.Hover_FillColor2;
                        fill3 = buttonBackground.Hover_FillColor3;
                        fill4 = buttonBackground.Hover_FillColor4;
                        border = buttonBackground.Hover_BorderColor;
                        break;

                    case AnimationState.Clicked:
                        fill1 = buttonBackground.Clicked_FillColor1;
                        fill2 = buttonBackground.Clicked_FillColor2;
                        fill3 = buttonBackground.Clicked_FillColor3;
                        fill4 = buttonBackground.Clicked_FillColor4;
                        border = buttonBackground.Clicked_BorderColor;
                        break;
                }

                switch (nextState)
                {
                    case AnimationState.Normal:
                        fill1 = constructAverageColorForAnimation(fill1, animatedOpacity, buttonBackground.Normal_FillColor1);
                        fill2 = constructAverageColorForAnimation(fill2, animatedOpacity, buttonBackground.Normal_FillColor2);
                        fill3 = constructAverageColorForAnimation(fill3, animatedOpacity, buttonBackground.Normal_FillColor3);
                        fill4 = constructAverageColorForAnimation(fill4, animatedOpacity, buttonBackground.Normal_FillColor4);
                        border = constructAverageColorForAnimation(border, animatedOpacity, buttonBackground.Normal_BorderColor);
                        break;

                    case AnimationState.Hover:
                        fill1 = constructAverageColorForAnimation(fill1, animatedOpacity, buttonBackground.Hover_FillColor1);
                        fill2 = constructAverageColorForAnimation(fill2, animatedOpacity, buttonBackground.Hover_FillColor2);
                        fill3 = constructAverageColorForAnimation(fill3, animatedOpacity, buttonBackground.Hover_FillColor3);
                        fill4 = constructAverageColorForAnimation(fill4, animatedOpacity, buttonBackground.Hover_FillColor4);
                        border = constructAverageColorForAnimation(border, animatedOpacity, buttonBackground.Hover_BorderColor);
                        break;

                    case AnimationState.Clicked:
                        fill1 = constructAverageColorForAnimation(fill1, animatedOpacity, buttonBackground.Clicked_FillColor1);
                        fill2 = constructAverageColorForAnimation(fill2, animatedOpacity, buttonBackground.Clicked_FillColor2);
                        fill3 = constructAverageColorForAnimation(fill3, animatedOpacity, buttonBackground.Clicked_FillColor3);
                        fill4 = constructAverageColorForAnimation(fill4, animatedOpacity, buttonBackground.Clicked_FillColor4);
                        border = constructAverageColorForAnimation(border, animatedOpacity, buttonBackground.Clicked_BorderColor);
                        break;
                }

                // controlOpacity is applied here because the blend returns opaque colours.
                fillBackground(graphics, Color.FromArgb(controlOpacity, fill1), Color.FromArgb(controlOpacity, fill2), Color.FromArgb(controlOpacity, fill3), Color.FromArgb(controlOpacity, fill4), borderPath);
                drawBorder(graphics, Color.FromArgb(controlOpacity, border), borderPath);

                // Only after 20 blended frames does the target become the resting state, and the
                // flag clears so later calls take the static branch.
                animationStep++;
                if (animationStep == numberOfSteps)
                {
                    currentState = nextState;
                    isAnimationOn = false;
                    animationStep = 0;
                }
            }
            else
            {
                switch (currentState)
                {
                    case AnimationState.Normal:
                        fillBackground(graphics, Color.FromArgb(controlOpacity, buttonBackground.Normal_FillColor1), Color.FromArgb(controlOpacity, buttonBackground.Normal_FillColor2), Color.FromArgb(controlOpacity, buttonBackground.Normal_FillColor3), Color.FromArgb(controlOpacity, buttonBackground.Normal_FillColor4), borderPath);
                        drawBorder(graphics, Color.FromArgb(controlOpacity, buttonBackground.Normal_BorderColor), borderPath);
                        break;

                    case AnimationState.Hover:
                        fillBackground(graphics, Color.FromArgb(controlOpacity, buttonBackground.Hover_FillColor1), Color.FromArgb(controlOpacity, buttonBackground.Hover_FillColor2), Color.FromArgb(controlOpacity, buttonBackground.Hover_FillColor3), Color.FromArgb(controlOpacity, buttonBackground.Hover_FillColor4), borderPath);
                        drawBorder(graphics, Color.FromArgb(controlOpacity, buttonBackground.Hover_BorderColor), borderPath);
                        break;

                    case AnimationState.Clicked:
                        fillBackground(graphics, Color.FromArgb(controlOpacity, buttonBackground.Clicked_FillColor1), Color.FromArgb(controlOpacity, buttonBackground.Clicked_FillColor2), Color.FromArgb(controlOpacity, buttonBackground.Clicked_FillColor3), Color.FromArgb(controlOpacity, buttonBackground.Clicked_FillColor4), borderPath);
                        drawBorder(graphics, Color.FromArgb(controlOpacity, buttonBackground.Clicked_BorderColor), borderPath);
                        break;
                }
                animationStep++;
            }

            // The glow is drawn after the background and border in both branches, on every call.
            drawHalo(graphics, 1, glowPath, borderPath, clientRectangle);
        }

        /// <summary>
        /// Per-channel weighted mean. opacityValue is the weight of firstColor, and 255 minus it is
        /// the weight of secondColor. Example: red 100 (Normal_FillColor1) toward 154
        /// (Hover_FillColor1) at weight 127 gives (100*127 + 154*128)/255 = 32412/255, which
        /// truncates to 127.
        /// </summary>
        public Color constructAverageColorForAnimation(Color firstColor, int opacityValue, Color secondColor)
        {
            // The three-argument FromArgb makes the result opaque, and the inputs' alpha is
            // ignored.
            return Color.FromArgb((firstColor.R * opacityValue + secondColor.R * (255 - opacityValue)) / 255,
                                  (firstColor.G * opacityValue + secondColor.G * (255 - opacityValue)) / 255,
                                  (firstColor.B * opacityValue + secondColor.B * (255 - opacityValue)) / 255);
        }

        public void fillBackground(Graphics graphics, Color fill1, Color fill2, Color fill3, Color fill4, GraphicsPath borderPath)
        {
            // The gradient runs diagonally from fill1 at the top-left to fill2 at the parent's
            // bottom-right corner, whatever the shape of borderPath.
            using (Brush fillingBrush = new LinearGradientBrush(new Point(0, 0), new Point(parent.Width, parent.Height), fill1, fill2))
            using (Region fillingRegion = new Region(borderPath))
            {
                // Filling a Region built from borderPath keeps the gradient inside the button's
                // outline.
                graphics.FillRegion(fillingBrush, fillingRegion);
            }
        }

        public void drawBorder(Graphics graphics, Color color, GraphicsPath borderPath)
        {
            using (Pen borderPen = new Pen(color))
            {
                graphics.DrawPath(borderPen, borderPath);
            }
        }

        /// <summary>
        /// Takes ownership of glowPath: the using block disposes it, so the caller must build a new
        /// path for every call.
        /// </summary>
        public void drawHalo(Graphics graphics, int opacity, GraphicsPath glowPath, GraphicsPath borderPath, Rectangle clientRectangle)
        {
            // Excluding the border path's interior means the glow paints only outside the button
            // outline.
            graphics.SetClip(borderPath,
                        CombineMode.Exclude);
            using (GraphicsPath path = glowPath)
            {
                using (PathGradientBrush brush = new PathGradientBrush(path))
                {
                    // The centre is nearly transparent red, and the edges are fully transparent
                    // red, so the glow is very faint.
                    brush.CenterColor = Color.FromArgb(1, Color.Red);
                    brush.SurroundColors = new Color[] { Color.FromArgb(0, Color.Red) };
                    graphics.FillPath(brush, path);
                }
            }

            // Clears the whole clip, including any clip that was set on the Graphics before this
            // call.
            graphics.ResetClip();
        }

        /// <summary>
        /// The three visual states. Each selects one colour group in BackgroundStyle.
        /// </summary>
        public enum AnimationState
        {
            Normal,
            Hover,
            Clicked
        }
    }
}
