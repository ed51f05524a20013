/*
 * Shows a small popup that slides toward a target position, paints a tinted gradient with a logo,
 * a title and a message, and closes itself after a delay. The constructor picks colors and button
 * visibility from the box type. Setting TargetLocation starts a movement timer that walks the form
 * there. A separate timer closes the form after 7000 ms, and it is paused while the mouse is over
 * the form or the button. A click on the form or the button runs the matching optional action
 * before the form closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace BellaTra {
    /// <summary>
    /// A balloon-like window that will pop up to alert the user of something from the app.
    /// Provides the same functionality as BalloonTip, but utilizes DoubleBuffering to 
    /// reduce the flickering that tends to appear when a task is due.
    /// </summary>
    public class frmNotify : Form {
        // declares global color values
        private static Color BGColorLate = Color.FromArgb(255, 220, 220);
        /// <summary>
        /// Late boxes use the reddish pair of colors, and every other type uses the default pair;
        /// the hover color tints the title and message text.
        /// </summary>
        private static Color BGColorDefault = Color.FromArgb(235, 242, 249);
        private static Color LineColorLate = Color.FromArgb(250, 150, 150);
        private static Color LineColorDefault = Color.FromArgb(202, 206, 208);
        private static Color MessageColorDefault = Color.Black;
        private static Color MessageColorHover = Color.FromArgb(40, 40, 125);

        // declares constant padding values
        const Int32 pxElementPadding = 5;
        /// <summary>
        /// The message area starts 80 px from the left, clear of the logo, and 40 px from the top,
        /// below the title.
        /// </summary>
        const Int32 pxXContentPadding = 80;
        const Int32 pxYContentPadding = 40;

        // supporting fonts
        Font FontTitle = new Font("Calibri", 10f, FontStyle.Bold);
        Font FontMessage = new Font("Calibri", 10f);

        // system containers
        private System.ComponentModel.IContainer components = null;

        // system variables
        private Point _TargetLocation = new Point(0, 0);
        /// <summary>
        /// Auto-close timer; it is enabled in InitializeComponent, so the countdown starts as soon
        /// as the form is built.
        /// </summary>
        System.Windows.Forms.Timer timeGoAway;
        private CoolControls.CoolDropdownButton btnClose;
        /// <summary>
        /// Movement timer, ticking every 15 ms while the form has not reached TargetLocation.
        /// </summary>
        System.Windows.Forms.Timer timeMove;
        private NotificationBoxType Type;
        private string Message;
        private CoolControls.CoolDropdownButton btnComplete;
        /// <summary>
        /// Set while the mouse is over the form, and read by the text painters to choose the hover
        /// color.
        /// </summary>
        private Boolean Hovering = false;

        /// <summary>releases any resources used by the system</summary>
        /// <param name="disposing">true if this component should be disposed</param>
        protected override void Dispose(Boolean disposing) {
            // The container owns both timers, so disposing it stops and releases them.
            if(disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support.
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNotify));
            this.timeGoAway = new System.Windows.Forms.Timer(components);
            this.timeMove = new System.Windows.Forms.Timer(components);
            this.btnComplete = new CoolControls.CoolDropdownButton();
            this.btnClose = new CoolControls.CoolDropdownButton();
            this.SuspendLayout();

            // timeGoAway
            // 
            this.timeGoAway.Enabled = true;
            this.timeGoAway.Interval = 7000;
            this.timeGoAway.Tick += new System.EventHandler(this.timeGoAway_Tick);

            // timeMove
            // 
            this.timeMove.Interval = 15;
            this.timeMove.Tick += new System.EventHandler(this.timeMove_Tick);

            // btnComplete
            // 
            this.btnComplete.BackColor = System.Drawing.Color.Transparent;
            this.btnComplete.BackgroundTransparent = true;
            this.btnComplete.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnComplete.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.btnComplete.DisplayDownArrow = false;
            this.btnComplete.DisplayImage = true;
            this.btnComplete.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnComplete.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnComplete.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(236)))), ((int)(((byte)(249)))));
            this.btnComplete.HoverImage = null;
            this.btnComplete.Image = ((System.Drawing.Image)(resources.GetObject("btnComplete.Image")));
            this.btnComplete.Location = new System.Drawing.Point(2, 99);
            this.btnComplete.Name = "btnComplete";
            this.btnComplete.SelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(206)))), ((int)(((byte)(219)))));
            this.btnComplete.Size = new System.Drawing.Size(299, 28);
            this.btnComplete.TabIndex = 1;
            this.btnComplete.Text = "Mark as Complete";
            this.btnComplete.TextShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnComplete.Click += new System.EventHandler(this.btnComplete_Click);
            this.btnComplete.MouseEnter += new System.EventHandler(this.btnComplete_MouseEnter);
            this.btnComplete.MouseLeave += new System.EventHandler(this.btnComplete_MouseLeave);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.DefaultColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnClose.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.btnClose.DisplayDownArrow = false;
            this.btnClose.DisplayImage = true;
            this.btnClose.DisplayText = false;
            this.btnClose.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnClose.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnClose.HoverImage = null;
            this.btnClose.Image = ((System.Drawing.Image)(resources.GetObject("btnClose.Image")));
            this.btnClose.Location = new System.Drawing.Point(276, 12);
            this.btnClose.Name = "btnClose";
            this.btnClose.SelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnClose.Size = new System.Drawing.Size(16, 16);
            this.btnClose.TabIndex = 0;
            this.btnClose.TextShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);

            // frmNotify
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(304, 129);
            this.ControlBox = false;
            this.Controls.Add(this.btnComplete);
            this.Controls.Add(this.btnClose);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Black;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(320, 145);
            this.MinimumSize = new System.Drawing.Size(320, 145);
            this.Name = "frmNotify";
            this.Padding = new System.Windows.Forms.Padding(100, 0, 0, 0);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.SizeChanged += new System.EventHandler(this.frmNotify_SizeChanged);
            this.Click += new System.EventHandler(this.frmNotify_Click);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmNotify_Paint);
            this.MouseEnter += new System.EventHandler(this.frmNotify_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.frmNotify_MouseLeave);
            this.ResumeLayout(false);
        }
        #endregion
        
        #region Methods
        /// <summary>
        /// Constructs a new notification window (BalloonTip Alternative)
        /// </summary>
        /// <param name="Message">Message to display to the end user</param>
        /// <param name="Type">Type of notification box to display (affects text and background)</param>
        public frmNotify(String Message, NotificationBoxType Type = NotificationBoxType.Notification, Action ClickAction = null, Action ButtonAction = null) {
            // Must run first, because the lines below change btnComplete and the form height.
            InitializeComponent();

            this.Message = Message;
            this.Type = Type;
            this.BackColor = (this.Type == NotificationBoxType.Late) ? BGColorLate : BGColorDefault;
            if(this.Type == NotificationBoxType.Notification) {
                btnComplete.Visible = false;
                // Plain notifications have no button, so the height is reduced by the button
                // height minus one padding (28 - 5 = 23).
                this.Height -= btnComplete.Height - pxElementPadding;
            }
            else if(this.Type == NotificationBoxType.Late) {
                // On a late box, the button takes the late background color so it blends with the
                // form.
                btnComplete.DefaultColor = BGColorLate;
                btnComplete.HoverColor = BGColorLate;
                btnComplete.SelectedColor = LineColorLate;
            }
            this.ClickAction = ClickAction;
            this.ButtonAction = ButtonAction;
        }
        #endregion

        #region Callback Events
        /// <summary>
        /// The optional action runs before the form closes.
        /// </summary>
        void frmNotify_Click(object sender, EventArgs e) {
            if(ClickAction != null) ClickAction();
            this.Close();
        }

        /// <summary>
        /// The background is painted first so the later layers draw over it; only Late and Reminder
        /// boxes get a title.
        /// </summary>
        void frmNotify_Paint(object sender, PaintEventArgs e) {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            PaintBackground(e.Graphics);
            PaintLogo(e.Graphics);
            PaintMessage(e.Graphics);
            if(Type == NotificationBoxType.Late) PaintTitle(e.Graphics, "Late!");
            else if(Type == NotificationBoxType.Reminder) PaintTitle(e.Graphics, "Reminder!");
        }

        /// <summary>
        /// Hovering repaints the text in the hover color and stops the auto-close countdown;
        /// Invalidate(false) leaves child controls unpainted.
        /// </summary>
        void frmNotify_MouseEnter(object sender, EventArgs e) {
            this.Hovering = true;
            this.Invalidate(false);
            PauseTimers();
        }

        void frmNotify_MouseLeave(object sender, EventArgs e) {
            this.Hovering = false;
            this.Invalidate(false);
            ResumeTimers();
        }

        /// <summary>
        /// Keeps the button pinned to the bottom with a 5 px margin on each side; a client width of
        /// 304 gives a width of 294.
        /// </summary>
        void frmNotify_SizeChanged(object sender, EventArgs e) {
            btnComplete.Top = ClientRectangle.Height - btnComplete.Height - pxElementPadding;
            btnComplete.Left = pxElementPadding;
            btnComplete.Width = ClientRectangle.Width - pxElementPadding * 2;
        }

        void timeGoAway_Tick(object sender, EventArgs e) {
            this.Close();
        }

        /// <summary>
        /// Moves 5 px vertically and 1 px horizontally per tick, and snaps the top once within 5
        /// px. For Top 200 and target 188: 195, then 190, then a snap to 188. The timer stops once
        /// both axes match.
        /// </summary>
        void timeMove_Tick(object sender, EventArgs e) {
            if(this.Top > TargetLocation.Y + 5) {
                this.Top -= 5;
            }
            else if(this.Top < TargetLocation.Y - 5) {
                this.Top += 5;
            }
            else {
                this.Top = TargetLocation.Y;
                if(this.Left == TargetLocation.X)
                    timeMove.Enabled = false;
            }

            if(this.Left > TargetLocation.X) {
                this.Left -= 1;
            }
            else if(this.Left < TargetLocation.X) {
                this.Left += 1;
            }
            else {
                this.Left = TargetLocation.X;
                if(this.Top == TargetLocation.Y)
                    timeMove.Enabled = false;
            }
        }

        void btnClose_Click(object sender, EventArgs e) {
            this.Close();
        }

        void btnComplete_Click(object sender, EventArgs e) {
            if(ButtonAction != null) ButtonAction();
            this.Close();
        }

        private void btnComplete_MouseEnter(object sender, EventArgs e) {
            PauseTimers();
        }

        private void btnComplete_MouseLeave(object sender, EventArgs e) {
            ResumeTimers();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Assigning a point moves the form's top-left corner toward it, step by step, and does not
        /// jump.
        /// </summary>
        public Point TargetLocation {
            get { return _TargetLocation; }
            set {
                _TargetLocation = value;
                timeMove.Enabled = true;
            }
        }
        /// <summary>
        /// Refers to the bottom-right corner: with Width 320 and Height 145, setting (1000, 700)
        /// puts Left at 680 and Top at 555.
        /// </summary>
        public Point CurrentLocation {
            get { return new Point(this.Left + this.Width, this.Top + this.Height); }
            set {
                Left = value.X - Width;
                Top = value.Y - Height;
            }
        }
        public Action ClickAction { get; set; }
        public Action ButtonAction { get; set; }
        #endregion

        #region Style-Drawing Methods
        private void PaintTitle(Graphics g, String title) {
            using (Brush brush = new SolidBrush(Hovering ? MessageColorHover : MessageColorDefault))
                g.DrawString(title, FontTitle, brush,
                    new Point(pxXContentPadding, pxElementPadding * 4));
        }

        /// <summary>
        /// Text is clipped to a box starting at (83, 40) and ending 5 px from the right and bottom
        /// edges; overflow ends in an ellipsis.
        /// </summary>
        private void PaintMessage(Graphics g) {
            using (StringFormat format = new StringFormat(StringFormat.GenericTypographic))
            using (Brush brush = new SolidBrush(Hovering ? MessageColorHover : MessageColorDefault))
            {
                format.Trimming = StringTrimming.EllipsisCharacter;
                g.DrawString(Message, FontMessage, brush,
                    new Rectangle(pxXContentPadding + 3, pxYContentPadding, ClientRectangle.Width - pxXContentPadding - pxElementPadding, ClientRectangle.Height - pxYContentPadding - pxElementPadding), format);
            }
        }

        /// <summary>
        /// Draws the logo at native size at (12, 12).
        /// </summary>
        private static void PaintLogo(Graphics g) {
            Bitmap icon = Properties.Resources.taskin_64;

            g.DrawImage(icon, new Rectangle(pxElementPadding * 2 + 2, pxElementPadding * 2 + 2, icon.Width, icon.Height), new Rectangle(0, 0, icon.Width, icon.Height), GraphicsUnit.Pixel);
        }

        private void PaintBackground(Graphics g) {
            // The divider sits just above the button; a plain notification has no button, so it
            // sits at the bottom edge and the second gradient is skipped.
            Int32 midpoint = (Type != NotificationBoxType.Notification) ? btnComplete.Top - pxElementPadding : ClientRectangle.Height;

            // The fill runs from the type color at the top to white at the divider, and then from
            // white back to the type color below it.
            Brush gradient_first = new LinearGradientBrush(new Point(0, 0), new Point(0, midpoint), (Type == NotificationBoxType.Late) ? BGColorLate : BGColorDefault, Color.White);
            g.FillRectangle(gradient_first, new Rectangle(0, 0, ClientRectangle.Width, midpoint));
            gradient_first.Dispose();

            if(ClientRectangle.Height - midpoint > 0) {
                Brush gradient_second = new LinearGradientBrush(new Point(0, midpoint), new Point(0, ClientRectangle.Height), Color.White, (Type == NotificationBoxType.Late) ? BGColorLate : BGColorDefault);
                g.FillRectangle(gradient_second, new Rectangle(0, midpoint, ClientRectangle.Width, ClientRectangle.Height - midpoint / 2));
                gradient_second.Dispose();
            }

            using (Pen line = new Pen((Type == NotificationBoxType.Late) ? LineColorLate : LineColorDefault))
                g.DrawLine(line, new Point(0, midpoint), new Point(ClientRectangle.Width, midpoint));
        }

        /// <summary>
        /// Only the auto-close timer pauses; the movement continues.
        /// </summary>
        private void PauseTimers() {
            timeGoAway.Enabled = false;
        }

        private void ResumeTimers() {
            timeGoAway.Enabled = true;
        }
        #endregion
    }
}
