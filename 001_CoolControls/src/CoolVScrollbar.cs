/*
 * Draws a vertical scrollbar and turns mouse input into an integer Value clamped to
 * Minimum..Maximum. Setters that affect layout call UpdateGDIObjects, which rebuilds the arrow,
 * track and handle rectangles and paths from client size, padding, range and LargeChange; the
 * Paint handler only fills those paths. Mouse handlers record which zone is hovered or pressed.
 * Pressing an arrow or the track scrolls once and then repeats through the designer's two timers
 * until release, while pressing the handle drags it and maps its pixel position back to a value.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing;

namespace CoolControls
{
    /// <summary>
    /// A modern Vertical Scrollbar Control
    /// </summary>
    public partial class CoolVScrollbar : UserControl
    {
        #region Enums
        /// <summary>
        /// The part of the scrollbar the mouse is over
        /// </summary>
        private enum ScrollHoverZone
        {
            /// <summary>
            /// None is also the zone after the mouse leaves; a press in it cancels the grab on the
            /// first ScrollTick.
            /// </summary>
            None,
            Handle,
            UpArrow,
            DownArrow,
            LargeScrollUp,
            LargeScrollDown
        }
        #endregion

        #region Properties
        /// <summary>
        /// Backing fields are changed through the property setters so clamping and layout stay in
        /// step; the defaults give a 0..100 range.
        /// </summary>
        private int _Value = 0;
        private int _Minimum = 0;
        private int _Maximum = 100;
        private int _SmallChange = 1;
        private int _LargeChange = 10;
        private Color _ForeColor = Color.DimGray;
        private Color _ScrollColor = Color.Black;

        /// <summary>
        /// The current position of the scrollbar
        /// </summary>
        public int Value
        {
            get { return _Value; }
            set
            {
                // Assign first, then clamp, so an out-of-range value such as a drag past the end
                // lands on Minimum or Maximum instead of being rejected.
                _Value = value;
                ValidateRanges();
                UpdateGDIObjects();
                TriggerRedraw();
                // Raised on every set, even when clamping leaves the value where it was.
                if (_ValueChanged != null)
                    _ValueChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// The lowest value of the scrollbar
        /// </summary>
        public int Minimum
        {
            get { return _Minimum; }
            set
            {
                _Minimum = value;
                // Raising Minimum above Maximum pulls Maximum up with it, so the range is never
                // inverted; Maximum does the mirror case.
                if (_Minimum > _Maximum)
                    _Maximum = _Minimum;
                // The range change can clamp _Value, but ValueChanged is not raised here.
                ValidateRanges();
                UpdateGDIObjects();
            }
        }

        /// <summary>
        /// The highest value of the scrollbar
        /// </summary>
        public int Maximum
        {
            get { return _Maximum; }
            set
            {
                _Maximum = value;
                if (_Maximum < _Minimum)
                    _Minimum = _Maximum;
                ValidateRanges();
                UpdateGDIObjects();
            }
        }

        /// <summary>
        /// The amount scrolled by the arrows
        /// </summary>
        public int SmallChange
        {
            get { return _SmallChange; }
            set
            {
                _SmallChange = value;
                // The handle height depends on LargeChange, so its setter also rebuilds layout;
                // neither step size is validated.
                UpdateGDIObjects();
            }
        }

        /// <summary>
        /// The amount scrolled by clicking the area beside the handle
        /// </summary>
        public int LargeChange
        {
            get { return _LargeChange; }
            set
            {
                _LargeChange = value;
                UpdateGDIObjects();
            }
        }

        /// <summary>
        /// The color of the arrows and handle
        /// </summary>
        public override Color ForeColor
        {
            get { return _ForeColor; }
            set
            {
                _ForeColor = value;
                TriggerRedraw();
            }
        }

        /// <summary>
        /// The color of the arrows and handle while hovered
        /// </summary>
        public Color ScrollColor
        {
            get { return _ScrollColor; }
            set
            {
                _ScrollColor = value;
                TriggerRedraw();
            }
        }

        /// <summary>
        /// Keeps the value within the minimum and maximum
        /// </summary>
        private void ValidateRanges()
        {
            if (_Value < _Minimum)
                _Value = _Minimum;
            if (_Value > _Maximum)
                _Value = _Maximum;
        }
        #endregion

        #region Events
        /// <summary>
        /// Private backing event; the public ValueChanged below forwards add and remove to it so
        /// the Value setter can raise it directly.
        /// </summary>
        private event EventHandler _ValueChanged;

        /// <summary>
        /// Raised whenever the value is set
        /// </summary>
        public event EventHandler ValueChanged
        {
            add { _ValueChanged += value; }
            remove { _ValueChanged -= value; }
        }
        #endregion

        #region State
        /// <summary>
        /// bMouseOver follows enter and leave; bGrabZone is true while a button is held after
        /// MouseDown; shzGrabZone is the zone pressed then and drives ScrollTick and dragging.
        /// </summary>
        private bool bMouseOver = false;
        private bool bGrabZone = false;
        private ScrollHoverZone shzGrabZone = ScrollHoverZone.None;
        private ScrollHoverZone shzHoverZone = ScrollHoverZone.None;
        /// <summary>
        /// Distance in pixels from the handle's top to the press point, kept so the handle does not
        /// jump to put its top under the cursor while dragging.
        /// </summary>
        private int pxGrabHandleOffset = 0;
        /// <summary>
        /// Set for the span of the Paint handler so a redraw requested during painting is skipped.
        /// </summary>
        private bool bDrawing = false;
        #endregion

        #region GDI Objects
        private Rectangle rcUpArrow;
        private Rectangle rcDownArrow;
        private Rectangle rcHandle;
        private Rectangle rcUsableArea;
        private Rectangle rcScrollArea;

        private GraphicsPath gpUpArrow = new GraphicsPath();
        private GraphicsPath gpDownArrow = new GraphicsPath();
        private GraphicsPath gpHandle = new GraphicsPath();
        private GraphicsPath gpScrollArea = new GraphicsPath();

        private Brush FillBrush = null;
        private Brush FillBrushHover = null;

        /// <summary>
        /// Gap between each arrow and the track, recomputed in UpdateGDIObjects.
        /// </summary>
        private int pxArrowBuffer = 2;
        #endregion

        public CoolVScrollbar()
        {
            // Initialize All
            InitializeComponent();
            UpdateGDIObjects();
        }

        #region Mouse Handling
        private void CoolVScrollbar_Resize(object sender, EventArgs e)
        {
            // Every size change rebuilds the layout since all rectangles derive from the client
            // area.
            UpdateGDIObjects();
            this.Invalidate();
        }

        private void CoolVScrollbar_MouseEnter(object sender, EventArgs e)
        {
            MouseEntered();
        }

        private void CoolVScrollbar_MouseLeave(object sender, EventArgs e)
        {
            MouseLeft();
        }

        private void CoolVScrollbar_MouseMove(object sender, MouseEventArgs e)
        {
            Application.DoEvents();

            // Hover zones stay frozen while a button is held, so the highlight stays on the
            // pressed part.
            if (!bGrabZone)
            {
                MouseMoved(e.Location);
            }
            else if (bGrabZone && shzGrabZone == ScrollHoverZone.Handle)
            {
                // Drag the handle
                int pxTravel = rcScrollArea.Height - rcHandle.Height;
                // Handle top relative to the track, inverting the mapping in UpdateHandleRC.
                // Example: track top 20, height 200, handle 40 gives travel 160; e.Y 130 with
                // offset 10 gives position 100, and 100/160 of a 0..100 range is value 62.
                int pxPosition = e.Y - pxGrabHandleOffset - rcScrollArea.Top;
                int iNewValue = (int)((float)pxPosition / pxTravel * (Maximum - Minimum)) + Minimum;
                if (Value != iNewValue)
                    Value = iNewValue;
            }

            Application.DoEvents();
        }

        private void CoolVScrollbar_MouseDown(object sender, MouseEventArgs e)
        {
            bGrabZone = true;
            // The press uses the hover zone computed on the last move, not e.Location.
            shzGrabZone = shzHoverZone;

            if (shzGrabZone == ScrollHoverZone.Handle)
            {
                pxGrabHandleOffset = e.Y - rcHandle.Top;
                timeDelay.Stop();
                timeScroll.Stop();
            }
            else
            {
                timeDelay.Start();
                // Scroll one step at once; after timeDelay's 500 ms tick, timeScroll repeats the
                // step at its own interval until MouseUp stops both.
                ScrollTick();
            }
        }

        private void CoolVScrollbar_MouseUp(object sender, MouseEventArgs e)
        {
            bGrabZone = false;
            timeDelay.Stop();
            timeScroll.Stop();

            // Hover updates were suppressed during the grab, so the zone is recomputed now, or
            // cleared if released outside the control.
            if (this.ClientRectangle.Contains(e.Location))
                MouseMoved(e.Location);
            else
                MouseLeft();
        }

        /// <summary>
        /// Finds the part of the scrollbar at the given position
        /// </summary>
        private ScrollHoverZone DetermineHoverZone(Point Position)
        {
            // Checks run top to bottom and the first match wins. The up-arrow zone reaches one
            // arrow height below the arrow: with a 2 px arrow at 6..8 it covers Y below 10. The
            // down-arrow zone likewise starts one arrow height above it.
            if (Position.Y < rcUpArrow.Bottom + rcUpArrow.Height)
                return ScrollHoverZone.UpArrow;
            else if (Position.Y < rcHandle.Top)
                return ScrollHoverZone.LargeScrollUp;
            else if (Position.Y < rcHandle.Bottom)
                return ScrollHoverZone.Handle;
            else if (Position.Y < rcDownArrow.Top - rcDownArrow.Height)
                return ScrollHoverZone.LargeScrollDown;
            else
                return ScrollHoverZone.DownArrow;
        }

        private void MouseMoved(Point NewPosition)
        {
            ScrollHoverZone shzNewZone = DetermineHoverZone(NewPosition);
            if (shzNewZone != shzHoverZone)
            {
                shzHoverZone = shzNewZone;
                this.Invalidate();
            }
        }

        private void MouseEntered()
        {
            bMouseOver = true;
            this.Invalidate();
        }

        private void MouseLeft()
        {
            shzHoverZone = ScrollHoverZone.None;
            bMouseOver = false;
            this.Invalidate();
        }
        #endregion

        #region Scrolling
        private void timeDelay_Tick(object sender, EventArgs e)
        {
            timeScroll.Start();
        }

        private void timeScroll_Tick(object sender, EventArgs e)
        {
            ScrollTick();
        }

        /// <summary>
        /// Scrolls one step in the direction of the grabbed zone
        /// </summary>
        private void ScrollTick()
        {
            // Up zones subtract and down zones add; the Value setter clamps any overshoot at the
            // ends.
            switch (shzGrabZone)
            {
                case ScrollHoverZone.UpArrow:
                    Value -= SmallChange;
                    break;
                case ScrollHoverZone.DownArrow:
                    Value += SmallChange;
                    break;
                case ScrollHoverZone.LargeScrollUp:
                    Value -= LargeChange;
                    break;
                case ScrollHoverZone.LargeScrollDown:
                    Value += LargeChange;
                    break;
                default:
                    bGrabZone = false;
                    break;
            }
        }
        #endregion

        #region Drawing
        private void CoolVScrollbar_Paint(object sender, PaintEventArgs e)
        {
            // Re-entrancy guard: TriggerRedraw calls DoEvents, which could otherwise dispatch
            // another paint while this one runs.
            if (bDrawing)
                return;
            bDrawing = true;

            // Hovering either arrow highlights both; hovering the handle or either side of the
            // track highlights the handle.
            bool bArrowHover = bMouseOver &&
                (shzHoverZone == ScrollHoverZone.DownArrow || shzHoverZone == ScrollHoverZone.UpArrow);
            bool bHandleHover = bMouseOver &&
                (shzHoverZone == ScrollHoverZone.Handle ||
                 shzHoverZone == ScrollHoverZone.LargeScrollDown ||
                 shzHoverZone == ScrollHoverZone.LargeScrollUp);

            // Arrows
            if (this.ClientRectangle.Height > rcUpArrow.Height * 2 + rcDownArrow.Height * 2)
            {
                e.Graphics.FillPath(bArrowHover ? FillBrushHover : FillBrush, gpUpArrow);
                e.Graphics.FillPath(bArrowHover ? FillBrushHover : FillBrush, gpDownArrow);
            }

            // Scroll area and handle
            if (this.ClientRectangle.Height > rcHandle.Width + rcUpArrow.Height * 2 + rcDownArrow.Height * 2 + this.Padding.Top + this.Padding.Bottom
                && Minimum != Maximum)
            {
                // Track and handle are drawn only when the control is tall enough and the range is
                // not empty.
                e.Graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
                e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                e.Graphics.FillPath(Brushes.LightGray, gpScrollArea);
                // gpHandle is built at Y 0, so this translation places it at rcHandle.Top; it
                // comes after the track fill so the track is not shifted.
                e.Graphics.TranslateTransform(0f, rcHandle.Top);
                e.Graphics.FillPath(bHandleHover ? FillBrushHover : FillBrush, gpHandle);
            }

            bDrawing = false;
        }

        private void TriggerRedraw()
        {
            if (!bDrawing)
            {
                // false leaves child controls out of the invalidation; DoEvents then processes the
                // pending paint so the move shows while dragging.
                this.Invalidate(false);
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Recalculates all the brushes, rectangles and paths
        /// </summary>
        private void UpdateGDIObjects()
        {
            // Any exception in these steps is discarded, leaving the objects not yet rebuilt as
            // they were from the previous layout.
            try
            {
                // New brushes are created on every recalculation and the old ones are disposed.
                if (FillBrush != null) FillBrush.Dispose();
                if (FillBrushHover != null) FillBrushHover.Dispose();
                FillBrush = new SolidBrush(ForeColor);
                FillBrushHover = new SolidBrush(ScrollColor);

                // Client area minus padding, with width and height floored at 0. The default
                // 15x344 control with padding 6 gives 3x332 at (6,6).
                rcUsableArea = new Rectangle(this.Padding.Left, this.Padding.Top,
                    Math.Max(0, this.ClientRectangle.Width - this.Padding.Right - this.Padding.Left),
                    Math.Max(0, this.ClientRectangle.Height - this.Padding.Bottom - this.Padding.Top));

                // Half the usable width but at least 2; a width of 3 gives 2.
                pxArrowBuffer = Math.Max(rcUsableArea.Width / 2, 2);

                int pxArrowWidth = rcUsableArea.Width;
                // An even width is reduced by one so the arrow's apex can sit on a whole-pixel
                // center.
                if (pxArrowWidth % 2 != 1)
                    pxArrowWidth--;

                // Arrow height is half the width plus one: width 3 gives 3x2, so the up arrow is
                // at (6,6) and the down arrow at (6,336).
                Size szArrow = new Size(pxArrowWidth, pxArrowWidth / 2 + 1);
                Point ptUpArrow = new Point(rcUsableArea.Left, rcUsableArea.Top);
                Point ptDownArrow = new Point(rcUsableArea.Left, rcUsableArea.Bottom - szArrow.Height);

                // The track starts below this layout's up arrow.
                rcScrollArea = new Rectangle(rcUsableArea.Left, ptUpArrow.Y + szArrow.Height + pxArrowBuffer,
                    rcUsableArea.Width, rcUsableArea.Height - szArrow.Height * 2 - pxArrowBuffer * 2);
                rcUpArrow = new Rectangle(ptUpArrow, szArrow);
                rcDownArrow = new Rectangle(ptDownArrow, szArrow);

                // Order matters: the handle rectangle needs rcScrollArea and rcUpArrow, and the
                // handle path needs rcHandle.
                UpdateHandleRC();
                CreateArrowGP();
                CreateHandleGP();
                CreateScrollingAreaGP();

                this.Invalidate();
            }
            catch
            {
            }
        }

        private void UpdateHandleRC()
        {
            // An empty range is treated as 1 to avoid dividing by zero; LargeChange larger than
            // the range is cut to range minus one.
            int iRange = Maximum - Minimum;
            if (iRange == 0)
                iRange = 1;

            int iLargeChange = LargeChange;
            if (iLargeChange > iRange)
                iLargeChange = iRange - 1;

            // Handle height is LargeChange's share of the track less LargeChange, but never
            // thinner than the arrow width. Track 324, range 100, LargeChange 10 gives 3240/100 -
            // 10 = 22.
            int pxHandleHeight = Math.Max(iLargeChange * rcScrollArea.Height / iRange - iLargeChange, rcUpArrow.Width);
            // The handle moves over track height minus its own height in proportion to Value:
            // value 50 gives 302 * 0.5 = 151, then adds arrow height, buffer and top padding (10)
            // to reach 161.
            int pxHandleTop = (int)((rcScrollArea.Height - pxHandleHeight) * ((float)(Value - Minimum) / iRange));
            pxHandleTop += rcUpArrow.Height + pxArrowBuffer + this.Padding.Top;

            rcHandle = new Rectangle(rcUpArrow.Left, pxHandleTop, rcUpArrow.Width, pxHandleHeight);
        }

        private void CreateScrollingAreaGP()
        {
            gpScrollArea = new GraphicsPath();
            // A capsule: an upper half circle in the top square, a lower half circle in the bottom
            // square, and CloseFigure joining the sides.
            gpScrollArea.AddArc(new Rectangle(rcScrollArea.Left, rcScrollArea.Top, rcScrollArea.Width, rcScrollArea.Width), 180f, 180f);
            gpScrollArea.AddArc(new Rectangle(rcScrollArea.Left, rcScrollArea.Bottom - rcScrollArea.Width, rcScrollArea.Width, rcScrollArea.Width), 0f, 180f);
            gpScrollArea.CloseFigure();
        }

        private void CreateHandleGP()
        {
            gpHandle = new GraphicsPath();
            // Same capsule as the track, but in local coordinates from Y 0 because Paint
            // translates it to rcHandle.Top.
            gpHandle.AddArc(new Rectangle(rcHandle.Left, 0, rcHandle.Width, rcHandle.Width), 180f, 180f);
            gpHandle.AddArc(new Rectangle(rcHandle.Left, rcHandle.Height - rcHandle.Width, rcHandle.Width, rcHandle.Width), 0f, 180f);
            gpHandle.CloseFigure();
        }

        private void CreateArrowGP()
        {
            int pxHalfWidth = rcUsableArea.Width / 2;
            // All three points are plain line points, so each path is a straight-sided triangle.
            byte[] arrLineTypes = new byte[] { (byte)PathPointType.Line, (byte)PathPointType.Line, (byte)PathPointType.Line };

            Point[] arrPoints = new Point[3];
            // Up arrow: apex at top center, base along the bottom edge.
            arrPoints[0] = new Point(rcUpArrow.Left + pxHalfWidth, rcUpArrow.Top);
            arrPoints[1] = new Point(rcUpArrow.Right, rcUpArrow.Bottom);
            arrPoints[2] = new Point(rcUpArrow.Left, rcUpArrow.Bottom);
            gpUpArrow = new GraphicsPath(arrPoints, arrLineTypes);

            arrPoints = new Point[3];
            // Down arrow: base along the top edge, apex at bottom center.
            arrPoints[0] = new Point(rcDownArrow.Left, rcDownArrow.Top);
            arrPoints[1] = new Point(rcDownArrow.Right, rcDownArrow.Top);
            arrPoints[2] = new Point(rcDownArrow.Left + pxHalfWidth, rcDownArrow.Bottom);
            gpDownArrow = new GraphicsPath(arrPoints, arrLineTypes);
        }
        #endregion
    }
}
