/*
 * Draws a bitmap centred on a control, faded first if requested. DrawIcon passes any nonzero
 * opacity to MakeTransparentImage, draws the faded copy at the parent's centre and then disposes
 * that copy, leaving the caller's bitmap undisposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace CloudToolkitN6
{
    internal class IconDrawer
    {
        public static void DrawIcon(Bitmap icon, Graphics graphics, float opacity, Control parent)
        {
            Bitmap imageToDraw = icon;
            // Zero skips making a copy. Any other value must lie within 0–1, or
            // MakeTransparentImage throws.
            if (opacity != 0)
            {
                imageToDraw = MakeTransparentImage(icon, opacity);
            }
            graphics.DrawImage(imageToDraw, parent.Width / 2 - imageToDraw.Width / 2, parent.Height / 2 - imageToDraw.Height / 2, icon.Width, icon.Height);
            if (imageToDraw != icon)
            {
                imageToDraw.Dispose();
            }
        }

        static Bitmap MakeTransparentImage(Image image, float alpha)
        {
            if (image == null) throw new ArgumentNullException("image");
            if (alpha < 0.0f || alpha > 1.0f) throw new ArgumentOutOfRangeException("alpha", "Must be between 0.0 and 1.0.");
            ColorMatrix alpha_matrix = new ColorMatrix();
            // Scales every pixel's alpha by 1 − alpha. An alpha of 0.25 keeps 75% of the original
            // opacity, and 1 makes the image fully clear.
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
    }
}
