using System.Drawing;

using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CoolControls
{
    /// <summary>
    /// Help Functions for Drawing to GDI and other such High Quality Actions
    /// </summary>
    public static class CoolGDIHelper
    {
        /// <summary>
        /// Makes an Icon Image Smaller, so it can be placed as a Tray Icon or some other small location.
        /// The Image is already created, and it has already be verified that downsizing is appropriate.
        /// </summary>
        /// <param name="IconImage">The Image to Resize</param>
        /// <param name="MaxSize">The maximum width or height of the image, whichever exceeds the maximum, whichever is higher</param>
        public static void ShrinkIcon(ref Image IconImage, int MaxSize)
        {
            if (IconImage != null)
            {
                // Shrink the Icon
                if (IconImage.Width > MaxSize || IconImage.Height > MaxSize)
                {
                    // Calc the new size
                    Size oNewSize;
                    // The scale ratio is the short side over the long side. The long side becomes
                    // MaxSize and the aspect ratio is kept.
                    float fRatio;
                    if (IconImage.Width > IconImage.Height)
                    {
                        fRatio = ((float)IconImage.Height / (float)IconImage.Width);
                        // For example, a 64x32 image with MaxSize 16 gives a ratio of 0.5 and a
                        // new size of 16x8.
                        oNewSize = new Size(MaxSize, (int)(fRatio * MaxSize));
                    }
                    else
                    {
                        fRatio = ((float)IconImage.Width / (float)IconImage.Height);
                        oNewSize = new Size((int)(fRatio * MaxSize), MaxSize);
                    }

                    // Create a new image
                    Bitmap b = new Bitmap(oNewSize.Width, oNewSize.Height);

                    // Resize existing image
                    Graphics g = Graphics.FromImage(b);
                    // Combined with the destination rectangle, this transform scales by the ratio
                    // a second time.
                    g.ScaleTransform(fRatio, fRatio);
                    g.DrawImage(IconImage, new Rectangle(0, 0, oNewSize.Width, oNewSize.Height),
                        new Rectangle(0, 0, IconImage.Width, IconImage.Height), GraphicsUnit.Pixel);
                    // The old image is not disposed. The caller owns it and remains responsible
                    // for it.
                    g.Dispose();

                    // Replace the old image
                    IconImage = b;
                }
            }
        }

        /// <summary>
        /// Used to blend two colors together.
        /// </summary>
        /// <param name="c1">Color 1</param>
        /// <param name="c2">Color 2</param>
        /// <param name="alpha">alpha, the amount of color 2 in the final image.  value [0..1.0]</param>
        /// <returns>The Blended Color</returns>
        public static Color BlendColors(Color c1, Color c2, float alpha)
        {
            // Get There Colorss
            float r = (alpha * c2.R) + ((1f - alpha) * (c1.R));
            // Linear interpolation: alpha 0 gives c1 and alpha 1 gives c2. For example, 0 and 200
            // at 0.25 give 50. The alpha channel of the result is always opaque.
            float g = (alpha * c2.G) + ((1f - alpha) * (c1.G));
            float b = (alpha * c2.B) + ((1f - alpha) * (c1.B));

            // Return the final color
            return Color.FromArgb((int)r, (int)g, (int)b);
        }

        /// <summary>
        /// Generates a Round Rectangle and returns the GraphicsPath object holding it.
        /// </summary>
        /// <param name="r">Specifies the Rectangle to draw the Round Rectangle around</param>
        /// <param name="radius">Specifies the degree of Rounding</param>
        /// <returns>The graphics path with the round rectangle loaded</returns>
        public static GraphicsPath GenerateRoundRect(RectangleF r, float radius)
        {
            GraphicsPath temporary = new GraphicsPath();

            // Each side runs between the ends of the corner arcs. Radius values above half the
            // width or height give overlapping arcs.
            temporary.AddLine(r.X + radius, r.Y, r.X + r.Width - radius * 2, r.Y);
            temporary.AddArc(r.X + r.Width - radius * 2, r.Y, radius * 2, radius * 2, 270, 90);
            temporary.AddLine(r.X + r.Width, r.Y + radius, r.X + r.Width, r.Bottom - radius * 2);
            temporary.AddArc(r.X + r.Width - radius * 2, r.Y + r.Height - radius * 2, radius * 2, radius * 2, 0, 90);
            temporary.AddLine(r.X + r.Width - radius * 2, r.Y + r.Height, r.X + radius, r.Y + r.Height);
            temporary.AddArc(r.X, r.Y + r.Height - radius * 2, radius * 2, radius * 2, 90, 90);
            temporary.AddLine(r.X, r.Y + r.Height - radius * 2, r.X, r.Y + radius);
            temporary.AddArc(r.X, r.Y, radius * 2, radius * 2, 180, 90);
            temporary.CloseFigure();

            return temporary;
        }

        /// <summary>
        /// Generates a Round Rectangle that is flat on the right side (for panel1 of a window split panel)
        /// and returns the GraphicsPath object holding it.
        /// </summary>
        /// <param name="r">Specifies the Rectangle to draw the Round Rectangle around</param>
        /// <param name="radius">Specifies the degree of Rounding</param>
        /// <returns>The graphics path with the round rectangle loaded</returns>
        public static GraphicsPath GenerateLeftButtonPiece(RectangleF r, float radius)
        {
            GraphicsPath temporary = new GraphicsPath();

            // Only the left corners are rounded. The right side is a straight edge from the top to
            // the bottom.
            temporary.AddLine(r.X + radius, r.Y, r.X + r.Width - radius, r.Y);
            temporary.AddLine(r.X + r.Width, r.Y, r.X + r.Width, r.Y + r.Height);
            temporary.AddLine(r.X + r.Width - radius, r.Bottom, r.X + radius, r.Y + r.Height);
            temporary.AddArc(r.X, r.Y + r.Height - radius * 2, radius * 2, radius * 2, 90, 90);
            temporary.AddLine(r.X, r.Y + r.Height - radius * 2, r.X, r.Y + radius);
            temporary.AddArc(r.X, r.Y, radius * 2, radius * 2, 180, 90);
            temporary.CloseFigure();

            return temporary;
        }

        /// <summary>
        /// Generates a Round Rectangle that is flat on the left side (for panel2 of a window split panel)
        /// and returns the GraphicsPath object holding it.
        /// </summary>
        /// <param name="r">Specifies the Rectangle to draw the Round Rectangle around</param>
        /// <param name="radius">Specifies the degree of Rounding</param>
        /// <returns>The graphics path with the round rectangle loaded</returns>
        public static GraphicsPath GenerateRightButtonPiece(RectangleF r, float radius)
        {
            GraphicsPath temporary = new GraphicsPath();

            // Only the right corners are rounded. The left side starts and ends at the rectangle's
            // own corner.
            temporary.AddLine(r.X, r.Y, r.X + r.Width - radius * 2, r.Y);
            temporary.AddArc(r.X + r.Width - radius * 2, r.Y, radius * 2, radius * 2, 270, 90);
            temporary.AddLine(r.X + r.Width, r.Y + radius, r.X + r.Width, r.Bottom - radius * 2);
            temporary.AddArc(r.X + r.Width - radius * 2, r.Y + r.Height - radius * 2, radius * 2, radius * 2, 0, 90);
            temporary.AddLine(r.X + r.Width - radius, r.Y + r.Height, r.X, r.Y + r.Height);
            temporary.AddLine(r.X, r.Y + r.Height - radius * 2, r.X, r.Y + radius);
            temporary.CloseFigure();

            return temporary;
        }

        /// <summary>
        /// Generates a Round Rectangle and fills it.
        /// </summary>
        /// <param name="g">The Graphics Device</param>
        /// <param name="b">The Brush/Color to Fill with</param>
        /// <param name="X">The X Coord</param>
        /// <param name="Y">The Y Coord</param>
        /// <param name="Width">The Width</param>
        /// <param name="Height">The Height</param>
        /// <param name="radius">Specifies the degree of Rounding</param>
        public static void FillRoundRect(Graphics g, Brush b, float X, float Y, float Width, float Height, float radius)
        {
            // The generated path is not disposed after filling.
            g.FillPath(b, GenerateRoundRect(new RectangleF(X, Y, Width, Height), radius));
        }

        /// <summary>
        /// Generates a Round Rectangle and draws it.
        /// </summary>
        /// <param name="g">The Graphics Device</param>
        /// <param name="p">The pen/color to Border with</param>
        /// <param name="X">The X Coord</param>
        /// <param name="Y">The Y Coord</param>
        /// <param name="Width">The Width</param>
        /// <param name="Height">The Height</param>
        /// <param name="radius">Specifies the degree of Rounding</param>
        public static void DrawRoundRect(Graphics g, Pen p, float X, float Y, float Width, float Height, float radius)
        {
            g.DrawPath(p, GenerateRoundRect(new RectangleF(X, Y, Width, Height), radius));
        }

        /// <summary>
        /// Allows you to draw an image at an alpha level.
        /// </summary>
        /// <param name="g">The Graphics Device</param>
        /// <param name="b">The Image to draw</param>
        /// <param name="X">The X Position to draw at</param>
        /// <param name="Y">The Y Position to draw at</param>
        /// <param name="alpha">The Alpha Level [0..1.0]</param>
        public static void SimpleAlphaBlit(Graphics g, Image b, int X, int Y, float alpha)
        {
            System.Drawing.Imaging.ColorMatrix cm = new System.Drawing.Imaging.ColorMatrix();
            // Identity colour matrix except the alpha row. Matrix33 scales each pixel's alpha, so
            // 0.5 draws the image half transparent.
            cm.Matrix00 = cm.Matrix11 = cm.Matrix22 = 1;
            cm.Matrix33 = alpha;
            cm.Matrix44 = 1;

            System.Drawing.Imaging.ImageAttributes ia = new System.Drawing.Imaging.ImageAttributes();
            ia.SetColorMatrix(cm, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);

            // Draws the image at its native pixel size. The ImageAttributes object is not
            // disposed.
            g.DrawImage(b, new Rectangle(X, Y, b.Width, b.Height), 0, 0, b.Width, b.Height, GraphicsUnit.Pixel, ia);
        }
    }
}
