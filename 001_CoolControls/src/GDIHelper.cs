using System;
using System.Drawing;

using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CoolControls
{
    /// <summary>
    /// Help Functions for Drawing to GDI and other such High Quality Actions
    /// </summary>
    public static class GDIHelper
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
                        fRatio = ((float)IconImage.Height / IconImage.Width);
                        // For example, a 64x32 image with MaxSize 16 gives a ratio of 0.5 and a
                        // new size of 16x8.
                        oNewSize = new Size(MaxSize, (int)(fRatio * MaxSize));
                    }
                    else
                    {
                        fRatio = ((float)IconImage.Width / IconImage.Height);
                        oNewSize = new Size((int)(fRatio * MaxSize), MaxSize);
                    }

                    // Create a new image
                    Bitmap b = new Bitmap(oNewSize.Width, oNewSize.Height);

                    // Resize existing image: the destination rectangle alone does the scaling.
                    Graphics g = Graphics.FromImage(b);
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
        /// Makes a Bitmap Icon Smaller, the same way as the Image version does.
        /// </summary>
        /// <param name="IconImage">The Bitmap to Resize</param>
        /// <param name="MaxSize">The maximum width or height of the image</param>
        public static void ShrinkIcon(ref Bitmap IconImage, int MaxSize)
        {
            Image i = IconImage;
            ShrinkIcon(ref i, MaxSize);
            // The Image version only ever hands back the same object or a new Bitmap.
            IconImage = (Bitmap)i;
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
            GraphicsPath path = new GraphicsPath();

            // Each side runs between the ends of the corner arcs. Radius values above half the
            // width or height give overlapping arcs.
            path.AddLine(r.X + radius, r.Y, r.X + r.Width - radius * 2, r.Y);
            path.AddArc(r.X + r.Width - radius * 2, r.Y, radius * 2, radius * 2, 270, 90);
            path.AddLine(r.X + r.Width, r.Y + radius, r.X + r.Width, r.Bottom - radius * 2);
            path.AddArc(r.X + r.Width - radius * 2, r.Y + r.Height - radius * 2, radius * 2, radius * 2, 0, 90);
            path.AddLine(r.X + r.Width - radius * 2, r.Y + r.Height, r.X + radius, r.Y + r.Height);
            path.AddArc(r.X, r.Y + r.Height - radius * 2, radius * 2, radius * 2, 90, 90);
            path.AddLine(r.X, r.Y + r.Height - radius * 2, r.X, r.Y + radius);
            path.AddArc(r.X, r.Y, radius * 2, radius * 2, 180, 90);
            path.CloseFigure();

            return path;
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
            GraphicsPath path = new GraphicsPath();

            // Only the left corners are rounded. The right side is a straight edge from the top to
            // the bottom.
            path.AddLine(r.X + radius, r.Y, r.X + r.Width - radius, r.Y);
            path.AddLine(r.X + r.Width, r.Y, r.X + r.Width, r.Y + r.Height);
            path.AddLine(r.X + r.Width - radius, r.Bottom, r.X + radius, r.Y + r.Height);
            path.AddArc(r.X, r.Y + r.Height - radius * 2, radius * 2, radius * 2, 90, 90);
            path.AddLine(r.X, r.Y + r.Height - radius * 2, r.X, r.Y + radius);
            path.AddArc(r.X, r.Y, radius * 2, radius * 2, 180, 90);
            path.CloseFigure();

            return path;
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
            GraphicsPath path = new GraphicsPath();

            // Only the right corners are rounded. The left side starts and ends at the rectangle's
            // own corner.
            path.AddLine(r.X, r.Y, r.X + r.Width - radius * 2, r.Y);
            path.AddArc(r.X + r.Width - radius * 2, r.Y, radius * 2, radius * 2, 270, 90);
            path.AddLine(r.X + r.Width, r.Y + radius, r.X + r.Width, r.Bottom - radius * 2);
            path.AddArc(r.X + r.Width - radius * 2, r.Y + r.Height - radius * 2, radius * 2, radius * 2, 0, 90);
            path.AddLine(r.X + r.Width - radius, r.Y + r.Height, r.X, r.Y + r.Height);
            path.AddLine(r.X, r.Y + r.Height - radius * 2, r.X, r.Y + radius);
            path.CloseFigure();

            return path;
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
            using (GraphicsPath path = GenerateRoundRect(new RectangleF(X, Y, Width, Height), radius))
                g.FillPath(b, path);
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
            using (GraphicsPath path = GenerateRoundRect(new RectangleF(X, Y, Width, Height), radius))
                g.DrawPath(p, path);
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

        /// <summary>
        /// Measures a string as it is displayed, without the padding MeasureString adds.
        /// </summary>
        /// <param name="g">The Graphics Device</param>
        /// <param name="text">The string to measure</param>
        /// <param name="font">The font it is drawn with</param>
        /// <returns>The size of the drawn text in pixels</returns>
        public static Size MeasureDisplayStringSize(Graphics g, string text, Font font)
        {
            if (string.IsNullOrEmpty(text))
                return new Size(0, font.Height);

            StringFormat format = new StringFormat();
            format.SetMeasurableCharacterRanges(new CharacterRange[] { new CharacterRange(0, text.Length) });
            RectangleF r = g.MeasureCharacterRanges(text, font, new RectangleF(0, 0, 10000, 10000), format)[0].GetBounds(g);
            return new Size((int)Math.Ceiling(r.Right), (int)Math.Ceiling(r.Bottom));
        }

        /// <summary>
        /// Draws a rounded selection rectangle with a soft gradient.
        /// </summary>
        /// <param name="g">The Graphics Device</param>
        /// <param name="X">The X Coord</param>
        /// <param name="Y">The Y Coord</param>
        /// <param name="Width">The Width</param>
        /// <param name="Height">The Height</param>
        /// <param name="Style">1 selected without focus, 2 hover, 3 selected with focus, 4 selected and hovered</param>
        public static void DrawSelector(Graphics g, float X, float Y, float Width, float Height, int Style)
        {
            Color border, top, bottom;
            switch (Style)
            {
                case 1: border = Color.FromArgb(217, 217, 217); top = Color.FromArgb(248, 248, 248); bottom = Color.FromArgb(229, 229, 229); break;
                case 2: border = Color.FromArgb(184, 214, 251); top = Color.FromArgb(250, 251, 253); bottom = Color.FromArgb(235, 243, 253); break;
                case 3: border = Color.FromArgb(125, 162, 206); top = Color.FromArgb(220, 235, 252); bottom = Color.FromArgb(193, 219, 252); break;
                case 4: border = Color.FromArgb(102, 140, 196); top = Color.FromArgb(208, 227, 252); bottom = Color.FromArgb(176, 206, 250); break;
                default: return;
            }
            if (Width < 4 || Height < 4)
                return;

            // The brush is one pixel taller on each side so the gradient does not wrap at the edges.
            using (LinearGradientBrush b = new LinearGradientBrush(new RectangleF(X, Y, Width, Height + 2), top, bottom, LinearGradientMode.Vertical))
                FillRoundRect(g, b, X + 1, Y + 1, Width - 2, Height - 2, 3);
            using (Pen p = new Pen(border))
                DrawRoundRect(g, p, X + 1, Y + 1, Width - 2, Height - 2, 3);
            using (Pen p = new Pen(Color.FromArgb(120, Color.White)))
                DrawRoundRect(g, p, X + 2, Y + 2, Width - 4, Height - 4, 2);
        }

        /// <summary>
        /// Draws an elliptical glow, the inner color in the middle fading to the outer color at the edge.
        /// </summary>
        /// <param name="g">The Graphics Device</param>
        /// <param name="X">The X Coord</param>
        /// <param name="Y">The Y Coord</param>
        /// <param name="Width">The Width</param>
        /// <param name="Height">The Height</param>
        /// <param name="Inner">The color at the center</param>
        /// <param name="Outer">The color at the edge</param>
        public static void DrawGlow(Graphics g, int X, int Y, int Width, int Height, Color Inner, Color Outer)
        {
            if (Width <= 0 || Height <= 0)
                return;

            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddEllipse(X, Y, Width, Height);
                using (PathGradientBrush b = new PathGradientBrush(path))
                {
                    b.CenterColor = Inner;
                    b.SurroundColors = new Color[] { Outer };
                    g.FillPath(b, path);
                }
            }
        }

        /// <summary>
        /// Rounds the corners of a Bitmap by clearing its four corner pixels.
        /// </summary>
        /// <param name="Picture">The Bitmap; an indexed one is replaced by a 32 bit copy</param>
        public static void SinglePixelRoundedCorner(ref Bitmap Picture)
        {
            if (Picture == null)
                return;
            // SetPixel does not work on indexed bitmaps.
            if ((Picture.PixelFormat & System.Drawing.Imaging.PixelFormat.Indexed) != 0)
                Picture = new Bitmap(Picture);

            Picture.SetPixel(0, 0, Color.Transparent);
            Picture.SetPixel(Picture.Width - 1, 0, Color.Transparent);
            Picture.SetPixel(0, Picture.Height - 1, Color.Transparent);
            Picture.SetPixel(Picture.Width - 1, Picture.Height - 1, Color.Transparent);
        }

        /// <summary>
        /// Rounds the corners of an Image by clearing its four corner pixels.
        /// </summary>
        /// <param name="Picture">The Image; one that is not a Bitmap is replaced by a Bitmap copy</param>
        public static void SinglePixelRoundedCorner(ref Image Picture)
        {
            if (Picture == null)
                return;
            Bitmap b = Picture as Bitmap ?? new Bitmap(Picture);
            SinglePixelRoundedCorner(ref b);
            Picture = b;
        }

        /// <summary>
        /// Draws a line that fades from transparent at both ends to the given color in the middle.
        /// </summary>
        /// <param name="g">The Graphics Device</param>
        /// <param name="LineColor">The color in the middle of the line</param>
        /// <param name="Start">The start of the line</param>
        /// <param name="End">The end of the line</param>
        public static void DrawGradientLine(Graphics g, Color LineColor, PointF Start, PointF End)
        {
            // A gradient brush needs two different points.
            if (Start == End)
                return;

            using (LinearGradientBrush b = new LinearGradientBrush(Start, End, LineColor, LineColor))
            {
                ColorBlend blend = new ColorBlend();
                blend.Colors = new Color[] { Color.FromArgb(0, LineColor), LineColor, Color.FromArgb(0, LineColor) };
                blend.Positions = new float[] { 0f, 0.5f, 1f };
                b.InterpolationColors = blend;
                using (Pen p = new Pen(b))
                    g.DrawLine(p, Start, End);
            }
        }
    }
}
