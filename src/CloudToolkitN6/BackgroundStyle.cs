/*
 * Holds the colours that ButtonAnimator paints a button with, in one group per visual state:
 * normal, clicked and hover. Each group has a border colour, four fill colours and a hover colour,
 * all exposed through plain read/write properties with no checks. ButtonAnimator reads the fill
 * and border colours of the state it is leaving and of its target state, and blends them during a
 * fade. When it is given no style, it builds one with these defaults.
 */
using System.Drawing;

namespace CloudToolkitN6
{
    internal class BackgroundStyle
    {
        /// <summary>
        /// Each default is opaque, because Color.FromArgb with three arguments sets alpha to 255.
        /// ButtonAnimator replaces alpha with its ControlOpacity before drawing anyway.
        /// </summary>
        private Color normal_BorderColor = Color.FromArgb(98, 98, 98);
        private Color normal_FillColor1 = Color.FromArgb(100, 112, 116);
        private Color normal_FillColor2 = Color.FromArgb(25, 38, 38);
        private Color normal_FillColor3 = Color.FromArgb(7, 21, 22);
        private Color normal_FillColor4 = Color.FromArgb(5, 20, 21);
        private Color normal_HoverColor = Color.White;

        private Color clicked_BorderColor = Color.FromArgb(155, 155, 155);
        private Color clicked_FillColor1 = Color.FromArgb(221, 221, 226);
        private Color clicked_FillColor2 = Color.FromArgb(161, 168, 168);
        private Color clicked_FillColor3 = Color.FromArgb(111, 121, 123);
        private Color clicked_FillColor4 = Color.FromArgb(87, 98, 98);
        private Color clicked_HoverColor = Color.White;

        /// <summary>
        /// The hover and clicked groups share the border colour (155, 155, 155), so a
        /// Hover-to-Clicked fade keeps the border fixed and changes only the fills.
        /// </summary>
        private Color hover_BorderColor = Color.FromArgb(155, 155, 155);
        private Color hover_FillColor1 = Color.FromArgb(154, 180, 180);
        private Color hover_FillColor2 = Color.FromArgb(40, 77, 71);
        private Color hover_FillColor3 = Color.FromArgb(10, 50, 43);
        private Color hover_FillColor4 = Color.FromArgb(11, 48, 43);
        private Color hover_HoverColor = Color.White;

        /// <summary>
        /// Setters store the value as given. ButtonAnimator reads these properties again on every
        /// drawBackground call, so a change shows on the next paint, even in the middle of a fade.
        /// </summary>
        public Color Normal_BorderColor { get => normal_BorderColor; set => normal_BorderColor = value; }
        public Color Normal_FillColor1 { get => normal_FillColor1; set => normal_FillColor1 = value; }
        public Color Normal_FillColor2 { get => normal_FillColor2; set => normal_FillColor2 = value; }
        public Color Normal_FillColor3 { get => normal_FillColor3; set => normal_FillColor3 = value; }
        public Color Normal_FillColor4 { get => normal_FillColor4; set => normal_FillColor4 = value; }
        public Color Normal_HoverColor { get => normal_HoverColor; set => normal_HoverColor = value; }
        public Color Clicked_BorderColor { get => clicked_BorderColor; set => clicked_BorderColor = value; }
        public Color Clicked_FillColor1 { get => clicked_FillColor1; set => clicked_FillColor1 = value; }
        public Color Clicked_FillColor2 { get => clicked_FillColor2; set => clicked_FillColor2 = value; }
        public Color Clicked_FillColor3 { get => clicked_FillColor3; set => clicked_FillColor3 = value; }
        public Color Clicked_FillColor4 { get => clicked_FillColor4; set => clicked_FillColor4 = value; }
        public Color Clicked_HoverColor { get => clicked_HoverColor; set => clicked_HoverColor = value; }
        public Color Hover_BorderColor { get => hover_BorderColor; set => hover_BorderColor = value; }
        public Color Hover_FillColor1 { get => hover_FillColor1; set => hover_FillColor1 = value; }
        public Color Hover_FillColor2 { get => hover_FillColor2; set => hover_FillColor2 = value; }
        public Color Hover_FillColor3 { get => hover_FillColor3; set => hover_FillColor3 = value; }
        public Color Hover_FillColor4 { get => hover_FillColor4; set => hover_FillColor4 = value; }
        public Color Hover_HoverColor { get => hover_HoverColor; set => hover_HoverColor = value; }
    }
}
