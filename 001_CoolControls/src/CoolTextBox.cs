using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CoolControls
{
    /// <summary>
    /// A modern textbox: a rounded white field around a borderless TextBox, with a cue text,
    /// an optional clickable icon and a glow while it has the focus.
    /// The field is the client area less the Padding; the glow is drawn in the Padding.
    /// </summary>
    [DefaultEvent("TextChanged")]
    public class CoolTextBox : UserControl
    {
        /// <summary>
        /// Space between the field's border and the text or icon
        /// </summary>
        private const int pxInner = 4;

        private TextBox txtInner = new TextBox();
        private Label lblDescription = new Label();

        public CoolTextBox()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
            this.DoubleBuffered = true;
            this.Padding = new Padding(6);
            this.Size = new Size(200, 40);

            txtInner.BorderStyle = BorderStyle.None;
            txtInner.BackColor = Color.White;
            txtInner.TextChanged += txtInner_TextChanged;
            txtInner.KeyDown += txtInner_KeyDown;
            txtInner.GotFocus += txtInner_FocusChanged;
            txtInner.LostFocus += txtInner_FocusChanged;

            // The cue text lies over the empty box; a click on it goes to the box.
            lblDescription.BackColor = Color.White;
            lblDescription.ForeColor = Color.Gray;
            lblDescription.TextAlign = ContentAlignment.MiddleLeft;
            lblDescription.Click += delegate { txtInner.Focus(); };

            this.Controls.Add(txtInner);
            this.Controls.Add(lblDescription);
            lblDescription.BringToFront();
        }

        #region Properties
        private string _FieldDescription = "";
        private int _GlowDistance = 5;
        private Image _Icon = null;
        private bool _AllowActionTrigger = false;
        private bool _ExteriorBevel = true;

        /// <summary>
        /// The text of the box; it is the inner TextBox's text.
        /// </summary>
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return txtInner.Text; }
            set { txtInner.Text = value; }
        }

        /// <summary>
        /// Cue text shown while the box is empty and not focused
        /// </summary>
        [DefaultValue(""), Browsable(true)]
        public string FieldDescription
        {
            get { return _FieldDescription; }
            set
            {
                _FieldDescription = value;
                lblDescription.Text = value;
                UpdateDescription();
            }
        }

        /// <summary>
        /// How many pixels the glow spreads around the field while focused
        /// </summary>
        [DefaultValue(5), Browsable(true)]
        public int GlowDistance
        {
            get { return _GlowDistance; }
            set { _GlowDistance = value; this.Invalidate(); }
        }

        /// <summary>
        /// An image drawn inside the field at the right; clicking it raises IconClick
        /// </summary>
        [DefaultValue(null), Browsable(true)]
        public Image Icon
        {
            get { return _Icon; }
            set { _Icon = value; PositionControls(); this.Invalidate(); }
        }

        /// <summary>
        /// Whether Enter raises ActionTriggered
        /// </summary>
        [DefaultValue(false), Browsable(true)]
        public bool AllowActionTrigger
        {
            get { return _AllowActionTrigger; }
            set { _AllowActionTrigger = value; }
        }

        /// <summary>
        /// Whether a light line is drawn under the field, so it looks set into the surface
        /// </summary>
        [DefaultValue(true), Browsable(true)]
        public bool ExteriorBevel
        {
            get { return _ExteriorBevel; }
            set { _ExteriorBevel = value; this.Invalidate(); }
        }

        /// <summary>
        /// Whether the box holds several lines
        /// </summary>
        [DefaultValue(false), Browsable(true)]
        public bool Multiline
        {
            get { return txtInner.Multiline; }
            set { txtInner.Multiline = value; PositionControls(); }
        }

        /// <summary>
        /// The scrollbars of a multiline box
        /// </summary>
        [DefaultValue(ScrollBars.None), Browsable(true)]
        public ScrollBars ScrollBars
        {
            get { return txtInner.ScrollBars; }
            set { txtInner.ScrollBars = value; }
        }

        /// <summary>
        /// The field's area: the client area less the Padding
        /// </summary>
        private Rectangle FieldRectangle
        {
            get
            {
                return new Rectangle(Padding.Left, Padding.Top,
                    Math.Max(0, ClientSize.Width - Padding.Horizontal), Math.Max(0, ClientSize.Height - Padding.Vertical));
            }
        }

        /// <summary>
        /// The icon's area inside the field, empty without an icon
        /// </summary>
        private Rectangle IconRectangle
        {
            get
            {
                if (_Icon == null)
                    return Rectangle.Empty;
                Rectangle rcField = FieldRectangle;
                return new Rectangle(rcField.Right - pxInner - _Icon.Width, rcField.Top + (rcField.Height - _Icon.Height) / 2,
                    _Icon.Width, _Icon.Height);
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised on Enter when AllowActionTrigger is set
        /// </summary>
        public event EventHandler ActionTriggered;

        /// <summary>
        /// Raised when the icon is clicked
        /// </summary>
        public event EventHandler IconClick;

        /// <summary>
        /// Raised for every key pressed down in the box (the inner TextBox's KeyDown)
        /// </summary>
        public new event KeyEventHandler KeyPress;
        #endregion

        #region Methods
        /// <summary>
        /// Focuses the inner box
        /// </summary>
        public new bool Focus()
        {
            return txtInner.Focus();
        }

        /// <summary>
        /// Selects a range of the text
        /// </summary>
        public void Select(int start, int length)
        {
            txtInner.Select(start, length);
        }

        /// <summary>
        /// Scrolls the box to the caret
        /// </summary>
        public void ScrollToCaret()
        {
            txtInner.ScrollToCaret();
        }
        #endregion

        #region Inner TextBox
        private void txtInner_TextChanged(object sender, EventArgs e)
        {
            UpdateDescription();
            OnTextChanged(e);
        }

        private void txtInner_KeyDown(object sender, KeyEventArgs e)
        {
            if (KeyPress != null)
                KeyPress(this, e);
            if (e.KeyCode == Keys.Enter && _AllowActionTrigger)
            {
                e.SuppressKeyPress = true;
                if (ActionTriggered != null)
                    ActionTriggered(this, EventArgs.Empty);
            }
        }

        private void txtInner_FocusChanged(object sender, EventArgs e)
        {
            UpdateDescription();
            this.Invalidate();
        }

        /// <summary>
        /// Shows the cue text only while the box is empty and not focused
        /// </summary>
        private void UpdateDescription()
        {
            lblDescription.Visible = txtInner.TextLength == 0 && !txtInner.Focused && !String.IsNullOrEmpty(_FieldDescription);
        }
        #endregion

        #region Layout and Drawing
        /// <summary>
        /// Places the inner box (and the cue text over it) inside the field, left of the icon
        /// </summary>
        private void PositionControls()
        {
            Rectangle rcField = FieldRectangle;
            int pxWidth = Math.Max(0, rcField.Width - pxInner * 2 - (_Icon != null ? _Icon.Width + pxInner : 0));
            if (txtInner.Multiline)
                txtInner.Bounds = new Rectangle(rcField.Left + pxInner, rcField.Top + pxInner, pxWidth, Math.Max(0, rcField.Height - pxInner * 2));
            else
                txtInner.Bounds = new Rectangle(rcField.Left + pxInner, rcField.Top + (rcField.Height - txtInner.Height) / 2, pxWidth, txtInner.Height);
            // Mono's Label draws no text when it is shorter than a line with its margins
            lblDescription.Bounds = new Rectangle(txtInner.Left, txtInner.Top - 2, txtInner.Width, this.Font.Height + 4);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            PositionControls();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            PositionControls();
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            // A TextBox does not take its parent's ForeColor by itself
            txtInner.ForeColor = this.ForeColor;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!IconRectangle.Contains(e.Location))
                txtInner.Focus();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            this.Cursor = IconRectangle.Contains(e.Location) ? Cursors.Hand : Cursors.IBeam;
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (IconRectangle.Contains(e.Location) && IconClick != null)
                IconClick(this, EventArgs.Empty);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle rcField = FieldRectangle;
            if (rcField.Width < 2 || rcField.Height < 2)
                return;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // The glow: rings around the field, fainter the further out they are
            if (txtInner.Focused)
            {
                for (int i = _GlowDistance; i > 0; i--)
                {
                    using (Pen p = new Pen(Color.FromArgb(90 * (_GlowDistance - i + 1) / (_GlowDistance + 1), 80, 150, 230)))
                        GDIHelper.DrawRoundRect(e.Graphics, p, rcField.X - i, rcField.Y - i, rcField.Width - 1 + i * 2, rcField.Height - 1 + i * 2, 3 + i);
                }
            }
            else if (_ExteriorBevel)
            {
                using (Pen p = new Pen(Color.FromArgb(200, Color.White)))
                    GDIHelper.DrawRoundRect(e.Graphics, p, rcField.X, rcField.Y + 1, rcField.Width - 1, rcField.Height - 1, 3);
            }

            GDIHelper.FillRoundRect(e.Graphics, Brushes.White, rcField.X, rcField.Y, rcField.Width - 1, rcField.Height - 1, 3);
            using (Pen p = new Pen(txtInner.Focused ? Color.FromArgb(100, 150, 220) : Color.FromArgb(171, 173, 179)))
                GDIHelper.DrawRoundRect(e.Graphics, p, rcField.X, rcField.Y, rcField.Width - 1, rcField.Height - 1, 3);

            if (_Icon != null)
                e.Graphics.DrawImage(_Icon, IconRectangle);
        }
        #endregion
    }
}
