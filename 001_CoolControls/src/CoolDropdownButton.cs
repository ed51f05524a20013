using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace CoolControls
{
	/// <summary>
	/// A button that paints state bitmaps prepared ahead of time and, when it has a
	/// ContextMenuStrip, shows that menu below itself on mouse release. Its Click is kept apart
	/// from Control.Click and is raised only through PerformClick.
	/// </summary>
	[DefaultEvent("Click")]
	public class CoolDropdownButton : UserControl, IButtonControl
	{

		/// <summary>
		/// Whole rounds every corner, Middle draws a square rectangle, and Left and Right use
		/// GDIHelper's left and right piece shapes.
		/// </summary>
		public enum ButtonPartType
		{
			Whole,
			Left,
			Middle,
			Right
		}

		private IContainer components = null;

		private System.Windows.Forms.Timer timeRefresh;

		private string _Subtext = "";

		private bool _AutoSize = false;

		private bool _BackgroundTransparent = false;

		private Color _DefaultColor = Color.FromArgb(232, 236, 249);
		private Color _DisabledColor = Color.FromArgb(220, 220, 220);
		private Color _HoverColor = Color.FromArgb(255, 206, 105);
		private Color _SelectedColor = Color.FromArgb(245, 188, 85);
		private Color _TextShadowColor = Color.FromArgb(255, 255, 255);

		private bool _DisplayDownArrow = true;
		private bool _DisplayText = true;
		private bool _DisplayImage = false;
		private bool _DisplaySubtext = false;
		private bool _BackgroundFade = false;
		private bool _TextBeforeImage = false;
		private bool _TextShadow = true;

		private Image _Image = null;
		private Image _HoverImage = null;

		private ButtonPartType _ButtonPart = ButtonPartType.Whole;

		private EventHandler _Click;

		private const int pxPadding = 6;
		private const int pxEdge = 4;

		/// <summary>
		/// Fade progress from 0 to 100; Paint blends the hover bitmap at this value divided by 100.
		/// </summary>
		private float BackgroundFadeStep = 0f;
		/// <summary>
		/// True between the menu's Opened and Closed events.
		/// </summary>
		private bool MenuOpened = false;

		private ButtonState _State = ButtonState.Default;
		private ButtonState State
		{
			get
			{
				return this._State;
			}
			set
			{
				if (!(this._State == value))
				{
					this._State = value;
					this.Invalidate();
				}
				// The fade timer restarts even when the state is unchanged, so a repeated
				// assignment resumes a stopped fade.
				if (BackgroundFade) timeRefresh.Start();
			}
		}

		private ContextMenuStrip _ContextMenuStrip = null;

		/// <summary>
		/// UpdateGDIObjects rebuilds these whenever size, colours or text change. Paint only copies
		/// them, so they must exist before the first paint.
		/// </summary>
		private Bitmap bmBackgroundDefault = null;
		private Bitmap bmBackgroundHover = null;
		private Bitmap bmBackgroundSelected = null;
		private Bitmap bmBackgroundDisabled = null;
		private Bitmap bmDownArrow = null;
		private Bitmap bmText = null;
		private Bitmap bmSubtext = null;

		private DialogResult _DialogResult;

		private enum ButtonState
		{
			Default = 0,
			Hover,
			Selected
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The fade timer starts enabled; while BackgroundFade is off, its first tick stops it
		/// again.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timeRefresh = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			//
			// timeRefresh
			//
			this.timeRefresh.Enabled = true;
			this.timeRefresh.Interval = 10;
			this.timeRefresh.Tick += new System.EventHandler(this.timeRefresh_Tick);
			//
			// CoolDropdownButton
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.DoubleBuffered = true;
			this.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "CoolDropdownButton";
			this.Size = new System.Drawing.Size(246, 29);
			this.Load += new System.EventHandler(this.CoolDropdownButton_Load);
			this.EnabledChanged += new System.EventHandler(this.CoolDropdownButton_EnabledChanged);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.CoolDropdownButton_Paint);
			this.Leave += new System.EventHandler(this.CoolDropdownButton_Leave);
			this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.CoolDropdownButton_MouseClick);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CoolDropdownButton_MouseDown);
			this.MouseEnter += new System.EventHandler(this.CoolDropdownButton_MouseEnter);
			this.MouseLeave += new System.EventHandler(this.CoolDropdownButton_MouseLeave);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CoolDropdownButton_MouseUp);
			this.Resize += new System.EventHandler(this.CoolDropdownButton_Resize);
			this.ResumeLayout(false);
		}

		[Browsable(false)]
		public DialogResult DialogResult { get => _DialogResult; set => _DialogResult = value; }


		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
				UpdateGDIObjects();
				UpdateElementPositioning();
				this.Invalidate(false);
			}
		}

		[DefaultValue(""), Browsable(true)]
		public string Subtext
		{
			get
			{
				return _Subtext;
			}
			set
			{
				_Subtext = value;
				UpdateElementPositioning();
			}
		}

		[DefaultValue(false), Browsable(true)]
		public override bool AutoSize
		{
			get
			{
				return _AutoSize;
			}
			set
			{
				_AutoSize = value;
				UpdateElementPositioning();
			}
		}

		[DefaultValue(typeof(Color), "44, 44, 44"), Browsable(true)]
		public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
				UpdateGDIObjects();
				this.Invalidate(false);
			}
		}

		[Browsable(true)]
		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
				UpdateElementPositioning();
			}
		}

		[DefaultValue(false), Browsable(true)]
		public bool DisplayImage
		{
			get
			{
				return _DisplayImage;
			}
			set
			{
				_DisplayImage = value;
				UpdateElementPositioning();
			}
		}

		[DefaultValue(true), Browsable(true)]
		public bool DisplayText
		{
			get
			{
				return _DisplayText;
			}
			set
			{
				_DisplayText = value;
				UpdateElementPositioning();
			}
		}

		[DefaultValue(true), Browsable(true)]
		public bool DisplayDownArrow
		{
			get
			{
				return _DisplayDownArrow;
			}
			set
			{
				_DisplayDownArrow = value;
				UpdateElementPositioning();
			}
		}

		[DefaultValue(false), Browsable(true)]
		public bool DisplaySubtext
		{
			get
			{
				return _DisplaySubtext;
			}
			set
			{
				_DisplaySubtext = value;
				UpdateElementPositioning();
			}
		}

		[DefaultValue(false), Browsable(true)]
		public bool BackgroundTransparent
		{
			get
			{
				return _BackgroundTransparent;
			}
			set
			{
				_BackgroundTransparent = value;
				this.Invalidate(false);
			}
		}

		[DefaultValue(false), Browsable(true)]
		public bool BackgroundFade
		{
			get
			{
				return _BackgroundFade;
			}
			// Only stores the flag; the fade begins with the next state change.
			set
			{
				_BackgroundFade = value;
			}
		}

		[DefaultValue(false), Browsable(true)]
		public bool TextBeforeImage
		{
			get
			{
				return _TextBeforeImage;
			}
			set
			{
				_TextBeforeImage = value;
				UpdateGDIObjects();
				this.Invalidate(false);
			}
		}

		[DefaultValue(true), Browsable(true)]
		public bool TextShadow
		{
			get
			{
				return _TextShadow;
			}
			set
			{
				_TextShadow = value;
				UpdateGDIObjects();
				this.Invalidate(false);
			}
		}

		[Browsable(true)]
		public Image Image
		{
			get
			{
				return _Image;
			}
			set
			{
				_Image = value;
				GDIHelper.ShrinkIcon(ref _Image, 22);
				UpdateElementPositioning();
			}
		}

		[Browsable(true)]
		public Image HoverImage
		{
			get
			{
				return _HoverImage;
			}
			set
			{
				_HoverImage = value;
				GDIHelper.ShrinkIcon(ref _HoverImage, 22);
				UpdateElementPositioning();
			}
		}

		[DefaultValue(typeof(Color), "232, 236, 249"), Browsable(true)]
		public Color DefaultColor
		{
			get
			{
				return _DefaultColor;
			}
			set
			{
				_DefaultColor = value;
				UpdateGDIObjects();
				this.Invalidate(false);
			}
		}

		[DefaultValue(typeof(Color), "220, 220, 220"), Browsable(true)]
		public Color DisabledColor
		{
			get
			{
				return _DisabledColor;
			}
			set
			{
				_DisabledColor = value;
				UpdateGDIObjects();
				this.Invalidate(false);
			}
		}

		[DefaultValue(typeof(Color), "255, 206, 105"), Browsable(true)]
		public Color HoverColor
		{
			get
			{
				return _HoverColor;
			}
			set
			{
				_HoverColor = value;
				UpdateGDIObjects();
				this.Invalidate(false);
			}
		}

		[DefaultValue(typeof(Color), "245, 188, 85"), Browsable(true)]
		public Color SelectedColor
		{
			get
			{
				return _SelectedColor;
			}
			set
			{
				_SelectedColor = value;
				UpdateGDIObjects();
				this.Invalidate(false);
			}
		}

		[DefaultValue(typeof(Color), "White"), Browsable(true)]
		public Color TextShadowColor
		{
			get
			{
				return _TextShadowColor;
			}
			set
			{
				_TextShadowColor = value;
				UpdateGDIObjects();
				this.Invalidate(false);
			}
		}

		[Browsable(true)]
		public override ContextMenuStrip ContextMenuStrip
		{
			get
			{
				return _ContextMenuStrip;
			}
			// The base property stays unset, so the menu is shown only by this control's MouseUp,
			// and for any mouse button.
			set
			{
				_ContextMenuStrip = value;
				if (_ContextMenuStrip != null)
				{
					_ContextMenuStrip.Closed += _ContextMenuStrip_Closed;
					_ContextMenuStrip.Opened += _ContextMenuStrip_Opened;
				}
			}
		}

		[DefaultValue(ButtonPartType.Whole), Browsable(true)]
		public ButtonPartType ButtonPart
		{
			get
			{
				return _ButtonPart;
			}
			set
			{
				if (!(_ButtonPart == value))
				{
					_ButtonPart = value;
					UpdateGDIObjects();
					this.Invalidate(false);
				}
			}
		}




		public event EventHandler Click
		{
			add
			{
				_Click += value;
			}
			remove
			{
				_Click -= value;
			}
		}

		public CoolDropdownButton()
		{
			InitializeComponent();
			if (this.Parent != null) this.Parent.LostFocus += CoolDropdownButton_Leave;
			if (this.ParentForm != null)
			{
				this.ParentForm.Leave += CoolDropdownButton_Leave;
				this.ParentForm.LostFocus += CoolDropdownButton_Leave;
			}
		}

		private void CoolDropdownButton_Load(object sender, EventArgs e)
		{
			UpdateGDIObjects();
		}

		private void CoolDropdownButton_Resize(object sender, EventArgs e)
		{
			UpdateElementPositioning();
			UpdateGDIObjects();
			this.Invalidate(false);
		}

		private void CoolDropdownButton_Paint(object sender, PaintEventArgs e)
		{
			// Paint the buttons background acording to the mouse
			if (this.Enabled)
			{
				if (State == ButtonState.Selected || MenuOpened)
				{
					e.Graphics.DrawImage(bmBackgroundSelected, new Point(0, 0));
				}
				else if (State == ButtonState.Default || (BackgroundFade && State == ButtonState.Hover))
				{
					if (!BackgroundTransparent) e.Graphics.DrawImage(bmBackgroundDefault, new Point(0, 0));
				}
				else if (State == ButtonState.Hover && !BackgroundFade)
				{
					e.Graphics.DrawImage(bmBackgroundHover, new Point(0, 0));
				}
				// With BackgroundFade on, the hover bitmap is blended over the background already
				// drawn. At step 40, SimpleAlphaBlit is passed 0.4.
				if (BackgroundFade && !MenuOpened)
				{
					GDIHelper.SimpleAlphaBlit(e.Graphics, bmBackgroundHover, 0, 0, BackgroundFadeStep / 100f);
				}
			}
			else
			{
				// A fully transparent DisabledColor paints no background when disabled.
				if (DisabledColor.A != 0)
				{
					e.Graphics.DrawImage(bmBackgroundDisabled, new Point(0, 0));
				}
			}

			// Paint the icon and the text acording to the mouse
			if ((!String.IsNullOrWhiteSpace(this.Text) && DisplayText) || (!String.IsNullOrWhiteSpace(Subtext) && DisplaySubtext) || DisplayDownArrow)
			{
				int textWidth = this.bmText != null ? DisplayText ? this.bmText.Width + pxPadding : 0 : 0; ;
				int subtextWidth = this.bmSubtext != null ? DisplaySubtext ? this.bmSubtext.Width + pxPadding : 0 : 0; ;
				int downArrowWidth = (DisplayDownArrow ? bmDownArrow.Width + pxPadding : 0);
				int imageWidth = (DisplayImage && Image != null ? Image.Width + pxPadding : 0);

				// Each element width already includes pxPadding. With text 60 wide and the 7-pixel
				// arrow, combinedWidth is 66 + 13 + 0 + 8 = 87, and a 200-pixel button starts at
				// (200 - 87) / 2 = 56. AutoSize starts at 0 because the width was already sized to
				// fit.
				int combinedWidth = textWidth + downArrowWidth + imageWidth + pxEdge + pxEdge;
				int startOffset = AutoSize ? 0 : (this.ClientRectangle.Width - combinedWidth) / 2;

				if (DisplayDownArrow && bmDownArrow != null)
				{
					// The arrow sits after the text and the image, whichever comes first. With the
					// numbers above it lands at x = 56 + 4 + 66 + 6 = 132.
					e.Graphics.DrawImage(bmDownArrow, new Point(startOffset + pxEdge + textWidth + pxPadding + imageWidth, (this.ClientRectangle.Height - bmDownArrow.Height) / 2));
				}

				if (TextBeforeImage)
				{
					if (DisplayText && bmText != null)
					{
						e.Graphics.DrawImage(bmText, new Point(startOffset + pxEdge + pxPadding, (this.ClientRectangle.Height - bmText.Height) / 2));
					}
					if (DisplayImage && Image != null)
					{
						// HoverImage is drawn into a rectangle measured from Image and cropped to
						// Image's size, so it should have the same dimensions.
						e.Graphics.DrawImage((State == ButtonState.Hover || State == ButtonState.Selected) && HoverImage != null ? HoverImage : Image, new Rectangle(startOffset + pxEdge + pxPadding + textWidth, (this.ClientRectangle.Height - Image.Height) / 2, Image.Width, Image.Height), new Rectangle(0, 0, Image.Width, Image.Height), GraphicsUnit.Pixel);
					}
				}
				else
				{
					if (DisplayImage && Image != null)
					{
						e.Graphics.DrawImage((State == ButtonState.Hover || State == ButtonState.Selected) && HoverImage != null ? HoverImage : Image, new Rectangle(startOffset + pxEdge + pxPadding, (this.ClientRectangle.Height - Image.Height) / 2, Image.Width, Image.Height), new Rectangle(0, 0, Image.Width, Image.Height), GraphicsUnit.Pixel);
					}
					if (DisplayText && bmText != null)
					{
						e.Graphics.DrawImage(bmText, new Point(startOffset + imageWidth + pxEdge + pxPadding, (this.ClientRectangle.Height - bmText.Height) / 2));
					}
				}
			}
			else
			{
				// With no text, subtext or arrow to lay out, the image alone is centred.
				if (DisplayImage && Image != null)
				{
					e.Graphics.DrawImage((State == ButtonState.Hover || State == ButtonState.Selected) && HoverImage != null ? HoverImage : Image, new Rectangle((this.Width - Image.Width) / 2, (this.Height - Image.Height) / 2, Image.Width, Image.Height), new Rectangle(0, 0, Image.Width, Image.Height), GraphicsUnit.Pixel);
				}
			}
		}

		private void CoolDropdownButton_MouseEnter(object sender, EventArgs e)
		{
			State = ButtonState.Hover;
		}

		private void CoolDropdownButton_MouseLeave(object sender, EventArgs e)
		{
			State = ButtonState.Default;
		}

		private void CoolDropdownButton_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left) State = ButtonState.Selected;
		}

		private void CoolDropdownButton_MouseUp(object sender, MouseEventArgs e)
		{
			// PerformClick calls this after raising Click, and those handlers may have disposed
			// the control.
			if (!this.IsDisposed)
			{
				if (_ContextMenuStrip != null) _ContextMenuStrip.Show(this, new Point(0, this.ClientRectangle.Height));

				if (e.Button == MouseButtons.Left) State = ButtonState.Default;
				// Whatever the mouse button, the final state follows the cursor: Hover inside the
				// control, Default outside.
				if (ClientRectangle.Contains(PointToClient(Cursor.Position))) State = ButtonState.Hover; else State = ButtonState.Default;
				this.Invalidate();
				if (BackgroundFade) timeRefresh.Start();
			}
		}

		private void CoolDropdownButton_EnabledChanged(object sender, EventArgs e)
		{
			if (!this.Enabled)
			{
				// Resetting here keeps a re-enabled button from coming back looking hovered or
				// pressed.
				State = ButtonState.Default;
			}
			this.Invalidate(false);
		}

		private void CoolDropdownButton_Leave(object sender, EventArgs e)
		{
			State = ButtonState.Default;
		}

		private void CoolDropdownButton_MouseClick(object sender, MouseEventArgs e)
		{
			PerformClick();
		}

		/// <summary>
		/// The Bitmap constructor throws on a zero width or height, so this needs a non-empty
		/// client area. The fill is inset one pixel with a smaller radius to sit inside the
		/// outline. On 246 by 29 the outline spans 0..245 by 0..28, and the fill starts at 1,1 with
		/// size 243 by 26.
		/// </summary>
		private Bitmap GenerateBackground(Color c)
		{
			// Prepare vars
			Bitmap bitmap = new Bitmap(this.ClientRectangle.Width, this.ClientRectangle.Height);
			Graphics graphics;
			graphics = Graphics.FromImage(bitmap);
			graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
			graphics.SmoothingMode = SmoothingMode.HighQuality;

			// Setup everything else
			Color lighter = GDIHelper.BlendColors(c, Color.White, 0.4f);
			Color darker = GDIHelper.BlendColors(c, Color.Black, 0.07f);
			LinearGradientBrush gradientBrush = new LinearGradientBrush(new Point(0, 0), new Point(0, this.ClientRectangle.Height), lighter, darker);

			Pen BackPen = new Pen(GDIHelper.BlendColors(c, Color.Black, 0.2f));
			Pen highlightPen = new Pen(GDIHelper.BlendColors(c, Color.White, 0.3f));

			GraphicsPath path;

			if (ButtonPart == ButtonPartType.Whole)
			{
				GDIHelper.DrawRoundRect(graphics, highlightPen, 0, 0, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1, 3);
				GDIHelper.DrawRoundRect(graphics, BackPen, 0, 0, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1, 3);
				GDIHelper.FillRoundRect(graphics, gradientBrush, 1, 1, this.ClientRectangle.Width - 3, this.ClientRectangle.Height - 3, 2);
			}
			else if (ButtonPart == ButtonPartType.Middle)
			{
				graphics.DrawRectangle(highlightPen, 0, 0, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1);
				graphics.DrawRectangle(BackPen, 0, 0, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1);
				graphics.FillRectangle(gradientBrush, 1, 1, this.ClientRectangle.Width - 3, this.ClientRectangle.Height - 3);
			}
			else if (ButtonPart == ButtonPartType.Left || ButtonPart == ButtonPartType.Right)
			{
				path = ButtonPart == ButtonPartType.Left
					? GDIHelper.GenerateLeftButtonPiece(new RectangleF(0, 0, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1), 3)
					: GDIHelper.GenerateRightButtonPiece(new RectangleF(0, 0, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1), 3);
				graphics.DrawPath(highlightPen, path);
				graphics.DrawPath(BackPen, path);

				path = ButtonPart == ButtonPartType.Left
					? GDIHelper.GenerateLeftButtonPiece(new RectangleF(1, 1, this.ClientRectangle.Width - 3, this.ClientRectangle.Height - 3), 2)
					: GDIHelper.GenerateRightButtonPiece(new RectangleF(1, 1, this.ClientRectangle.Width - 3, this.ClientRectangle.Height - 3), 2);
				graphics.FillPath(gradientBrush, path);
			}


			graphics.Dispose();

			return bitmap;
		}

		private void UpdateGDIObjects()
		{
			// CreateGraphics below fails on a disposed control.
			if (this.IsDisposed) return;

			// Render backgrounds; the ones they replace are disposed
			foreach (Bitmap old in new[] { bmBackgroundDefault, bmBackgroundHover, bmBackgroundSelected, bmBackgroundDisabled, bmDownArrow })
				if (old != null) old.Dispose();
			bmBackgroundDefault = GenerateBackground(DefaultColor);
			bmBackgroundHover = GenerateBackground(HoverColor);
			bmBackgroundSelected = GenerateBackground(SelectedColor);
			bmBackgroundDisabled = GenerateBackground(DisabledColor);

			// Render Down Arrow
			Graphics graphics;
			// A triangle 7 wide and 4 tall. The 7 by 5 bitmap leaves one row for the translucent
			// white copy drawn one pixel lower, under the ForeColor fill.
			GraphicsPath arrow = new GraphicsPath(new PointF[] { new Point(0, 0), new Point(7, 0), new Point(3, 4) }, new byte[] { 0, 1, 1 });
			arrow.CloseFigure();
			bmDownArrow = new Bitmap(7, 5);
			graphics = Graphics.FromImage(bmDownArrow);
			graphics.TranslateTransform(0, 1);
			graphics.FillPath(new SolidBrush(Color.FromArgb(200, Color.White)), arrow);
			graphics.TranslateTransform(0, -1);
			graphics.FillPath(new SolidBrush(ForeColor), arrow);
			graphics.Dispose();

			// Create subtext
			if (Subtext != null && Subtext.Trim() != "")
			{
				Graphics measure = this.CreateGraphics();
				measure.TextRenderingHint = TextRenderingHint.AntiAlias;
				SizeF subtextSize = measure.MeasureString(" " + Subtext, Font, new SizeF(this.ClientRectangle.Width, this.ClientRectangle.Height));
				measure.Dispose();
				// A failure leaves no subtext bitmap instead of throwing out of a setter or
				// Resize.
				try
				{
					bmSubtext = new Bitmap((int)subtextSize.Width + 1, (int)subtextSize.Height + 1);
					graphics = Graphics.FromImage(bmSubtext);
					graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
					graphics.DrawString(" " + Subtext, Font, new SolidBrush(Color.FromArgb(65, 80, 200)), new Point(0, 0));
					graphics.Dispose();
				}
				catch
				{
					bmSubtext = null;
				}
			}
			else
			{
				bmSubtext = null;
			}

			// Display text
			if (!String.IsNullOrWhiteSpace(Text) && DisplayText)
			{
				// Render text
				Graphics measure = this.CreateGraphics();
				measure.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
				// Trimming is set on the clone, leaving the format from GenericTypographic as it
				// was.
				StringFormat stringFormat = (StringFormat)StringFormat.GenericTypographic.Clone();
				Rectangle textArea;
				if (!_AutoSize)
				{
					stringFormat.Trimming = StringTrimming.EllipsisCharacter;
					// Room left for the caption before it is cut with an ellipsis. On a 246-pixel
					// button with only the arrow: 246 - (7 + 12) - 8 = 219.
					textArea = new Rectangle(
					0,
					0,
					this.ClientRectangle.Width
						- (_DisplayDownArrow ? bmDownArrow.Width + 12 : 0)
						- (_DisplayImage && _Image != null ? _Image.Width + 12 : 0)
						- (_DisplaySubtext && bmSubtext != null ? bmSubtext.Width : 0)
						- pxEdge - pxEdge,
					this.ClientRectangle.Height
			);
				}
				else
				{
					stringFormat.Trimming = StringTrimming.None;
					textArea = this.ClientRectangle;
				}
				SizeF strSize = measure.MeasureString(Text, Font, new SizeF(textArea.Width, textArea.Height), stringFormat);
				measure.Dispose();
				try
				{
					int subtextWidth = _DisplaySubtext && bmSubtext != null ? bmSubtext.Width : 0;

					// The shadow goes to its own bitmap so it can be copied one pixel lower, with
					// Matrix33, the alpha scale, at 0.9.
					Bitmap shadow = new Bitmap((int)strSize.Width + 1, (int)strSize.Height + 1);
					// The caption bitmap is widened by the subtext, which is copied to its right
					// end. Text 80.4 wide gives 81, and a 40-pixel subtext makes it 121, with the
					// subtext at x = 80.
					bmText = new Bitmap((int)strSize.Width + 1 + subtextWidth, (int)strSize.Height + 1);
					graphics = Graphics.FromImage(shadow);
					graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;

					if (TextShadow)
					{
						graphics.DrawString(Text, Font, new SolidBrush(TextShadowColor), new RectangleF(0, 0, textArea.Width, textArea.Height), stringFormat);
					}
					graphics.Dispose();

					var matrix = new System.Drawing.Imaging.ColorMatrix();
					matrix.Matrix33 = 0.9f;
					var attributes = new System.Drawing.Imaging.ImageAttributes();
					attributes.SetColorMatrix(matrix);

					graphics = Graphics.FromImage(bmText);
					graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;

					graphics.DrawImage(shadow, new Rectangle(0, 1, shadow.Width, shadow.Height), 0, 0, shadow.Width, shadow.Height, GraphicsUnit.Pixel, attributes);
					graphics.DrawString(Text, Font, new SolidBrush(ForeColor), new RectangleF(0, 0, textArea.Width, textArea.Height), stringFormat);
					if (_DisplaySubtext && bmSubtext != null)
					{
						graphics.DrawImage(bmSubtext, new Point(bmText.Width - bmSubtext.Width - 1, 0));
					}

					graphics.Dispose();
				}
				catch
				{

				}
			}
			else
			{
				// Cleared text (or text not shown) leaves no caption to paint.
				bmText = null;
			}

		}

		private void UpdateElementPositioning()
		{
			// Rendering comes first because the AutoSize width reads bmDownArrow.
			UpdateGDIObjects();
			if (AutoSize)
			{
				Size textSize, subtextSize;
				using (Graphics measure = this.CreateGraphics())
				{
					textSize = measure.MeasureString(Text, Font).ToSize();
					subtextSize = measure.MeasureString(Subtext, Font).ToSize();
				}
				// Setting Width or Height raises Resize, which runs this again. The sizes come
				// from unconstrained measurement, so the second pass computes the same values and
				// stops there. A 22-pixel image, 60-pixel text and the arrow give 8 + 28 + 66 + 13
				// = 115.
				this.Width = pxEdge + pxEdge
					+ (DisplayImage && _Image != null ? (_Image.Width + pxPadding) : 0)
					+ (DisplayText && !String.IsNullOrEmpty(Text) ? textSize.Width + pxPadding : 0)
					+ (DisplaySubtext && !String.IsNullOrEmpty(_Subtext) ? subtextSize.Width + pxPadding : 0)
					+ (DisplayDownArrow ? bmDownArrow.Width + pxPadding : 0);
				this.Height = textSize.Height + pxEdge + pxEdge;
			}
			else
			{
				this.Invalidate(false);
			}
		}

		private void _ContextMenuStrip_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			MenuOpened = false;
			this.Enabled = true;
			// DoEvents handles pending messages, including any left by the close, before the
			// cursor position is read. Other handlers can run re-entrantly here.
			Application.DoEvents();
			if (this.ClientRectangle.Contains(PointToClient(Cursor.Position))) State = ButtonState.Hover; else State = ButtonState.Default;
		}

		private void _ContextMenuStrip_Opened(object sender, EventArgs e)
		{
			MenuOpened = true;
			this.Invalidate(false);
			// While the menu is open the button is disabled, so it gets no mouse events and can't
			// show the menu again. Closed re-enables it.
			this.Enabled = false;
		}

		private void timeRefresh_Tick(object sender, EventArgs e)
		{
			if (BackgroundFade)
			{
				if (State == ButtonState.Hover || MenuOpened)
				{
					// Each 10 ms tick moves the fade by 10, so a full fade takes ten ticks, about
					// 100 ms nominal. The timer stops at either end.
					BackgroundFadeStep += 10;
					if (BackgroundFadeStep >= 100)
					{
						BackgroundFadeStep = 100;
						timeRefresh.Stop();
					}
				}
				else if (State == ButtonState.Default)
				{
					BackgroundFadeStep -= 10;
					if (BackgroundFadeStep <= 0)
					{
						BackgroundFadeStep = 0;
						timeRefresh.Stop();
					}
				}
				this.Invalidate(true);
			}
			else
			{
				timeRefresh.Stop();
			}
		}




		public void NotifyDefault(bool value)
		{
		}

		/// <summary>
		/// Replays press, Click and release so the state and the menu behave as for a mouse click.
		/// Enabled is checked before each step because a Click handler may disable the button.
		/// </summary>
		public void PerformClick()
		{
			if (Enabled) CoolDropdownButton_MouseDown(this, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
			if (Enabled) _Click?.Invoke(this, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
			if (Enabled) CoolDropdownButton_MouseUp(this, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
		}

	}
}
