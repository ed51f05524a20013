/*
 * Checks four CoolControls behaviours: an AutoSizeTextBox growing with its lines, a CoolVScrollbar
 * keeping its value in range, GDIHelper.ShrinkIcon keeping an image's shape, and a
 * CoolDropdownButton drawing no caption once its text is cleared. ClickableScrollbar subclasses
 * the scrollbar so the test can call its protected mouse handlers and press the arrows without
 * real input.
 */
using System.Drawing;
using System.Windows.Forms;
using CoolControls;
using Xunit;

namespace BellaTra.Tests
{
    /// <summary>
    /// Tests for the CoolControls library.
    /// </summary>
    public class CoolControlsTests
    {
        [Fact]
        public void AutoSizeTextBoxGrowsWithItsLines()
        {
            using (Form form = new Form())
            {
                // Multiline is set so the line breaks in the text count as lines.
                AutoSizeTextBox box = new AutoSizeTextBox { Multiline = true, Width = 200 };
                form.Controls.Add(box);

                box.Text = "one";
                // The one-line height is the baseline the three-line height is measured against.
                int pxOneLine = box.Height;
                box.Text = "one\r\ntwo\r\nthree";

                // Each extra line adds one font height
                Assert.Equal(pxOneLine + 2 * box.Font.Height, box.Height);
            }
        }

        [Fact]
        public void CoolVScrollbarValueStaysWithinItsRange()
        {
            // Each press moves by 5 from 12, so the first up press would reach 7 and has to clamp
            // to Minimum 10; twenty down presses would reach 110 and have to clamp to Maximum 50.
            ClickableScrollbar bar = new ClickableScrollbar { Minimum = 10, Maximum = 50, SmallChange = 5, Value = 12 };

            // The up arrow is at the top, the down arrow at the bottom
            Point ptUp = new Point(bar.Width / 2, bar.Padding.Top);
            // The - 1 keeps the point inside the control, since a y value equal to Height lies
            // just outside it.
            Point ptDown = new Point(bar.Width / 2, bar.Height - bar.Padding.Bottom - 1);

            for (int i = 0; i < 3; i++)
                bar.Press(ptUp);
            Assert.Equal(10, bar.Value);

            for (int i = 0; i < 20; i++)
                bar.Press(ptDown);
            Assert.Equal(50, bar.Value);
        }

        [Fact]
        public void ShrinkIconFillsTheSmallerImageKeepingItsShape()
        {
            // A 2:1 image, so shrinking it to 16 px should give 16 × 8.
            Bitmap wide = new Bitmap(64, 32);
            using (Graphics g = Graphics.FromImage(wide))
                g.Clear(Color.Red);

            // The bitmap is passed by ref because ShrinkIcon replaces the caller's variable with
            // the resized image.
            GDIHelper.ShrinkIcon(ref wide, 16);

            Assert.Equal(new Size(16, 8), wide.Size);
            // A pixel near the far corner checks that the image is filled out to its edges.
            Assert.Equal(Color.Red.ToArgb(), wide.GetPixel(14, 6).ToArgb());
        }

        [Fact]
        public void ADropdownButtonWhoseTextIsClearedShowsNoCaption()
        {
            // Renders the button into a bitmap of its own size so that two buttons can be compared
            // pixel by pixel.
            Bitmap Drawn(CoolDropdownButton button)
            {
                var picture = new Bitmap(button.Width, button.Height);
                button.DrawToBitmap(picture, new Rectangle(Point.Empty, button.Size));
                return picture;
            }
            using (var form = new Form())
            using (var cleared = new CoolDropdownButton { Text = "Send", DisplayDownArrow = true, Size = new Size(120, 30) })
            using (var blank = new CoolDropdownButton { Text = "", DisplayDownArrow = true, Size = new Size(120, 30) })
            {
                form.Controls.Add(cleared);
                form.Controls.Add(blank);
                // The text is cleared only after the button is on a form; this button should now
                // match one that never had text.
                cleared.Text = "";
                Bitmap a = Drawn(cleared), b = Drawn(blank);
                // Every pixel is compared, so any trace left by the old "Send" caption fails the
                // test.
                for (int x = 0; x < a.Width; x++)
                    for (int y = 0; y < a.Height; y++)
                        Assert.Equal(b.GetPixel(x, y), a.GetPixel(x, y));
            }
        }

        /// <summary>
        /// A scrollbar that can be clicked the way the mouse does it.
        /// </summary>
        private class ClickableScrollbar : CoolVScrollbar
        {
            public void Press(Point Location)
            {
                // The move is sent first, as a real mouse would send it, so that the press lands
                // where the pointer already is.
                MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, Location.X, Location.Y, 0);
                OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, Location.X, Location.Y, 0));
                OnMouseDown(e);
                OnMouseUp(e);
            }
        }
    }
}
