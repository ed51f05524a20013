/*
 * Draws a rounded, padded frame around its child controls and, while focus is inside it, a blue
 * glow that spreads outward into the padding. A change to Highlighted renders the whole look into
 * the cached bmBackground, which Paint copies; Resize renders it again at the new size. Each
 * control added directly to it has its Enter and Leave routed to the same handlers, so focusing a
 * child lights the region.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;

namespace BellaTra.Controls
{
	[Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(IDesigner))]
	public class HighlightRegion : UserControl
	{
		private bool _Highlighted = false;
		/// <summary>
		/// Only a real change re-renders and repaints, so repeated Enter events from several
		/// children cost nothing.
		/// </summary>
		private bool Highlighted
		{
			get { return _Highlighted; }
			set
			{
				if (_Highlighted != value)
				{
					_Highlighted = value;
					UpdateGDIObjects();
					Invalidate(false);
				}
			}
		}

		Bitmap bmBackground;
		/// <summary>
		/// Renders the whole look into an off-screen bitmap; Paint only copies it. With a zero Width
		/// or Height (a minimised form) there is nothing to render.
		/// </summary>
		private void UpdateGDIObjects()
		{
			if (Width <= 0 || Height <= 0)
				return;
			// The previous rendering is released, and what draws this one is released at the end.
			if (bmBackground != null)
				bmBackground.Dispose();
			bmBackground = new Bitmap(Width, Height);
			Graphics g = Graphics.FromImage(bmBackground);

			g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

			// Clipped to the area inside Padding so the two light inner strokes cannot spill into
			// the padding.
			g.SetClip(new Rectangle(Padding.Left, Padding.Top, Width - Padding.Left - Padding.Right, Height - Padding.Top - Padding.Bottom));

			// Inset 0.9 and then 1.8 on each side, so each size shrinks by twice the inset: with
			// no padding and a width of 465, the widths are 463.2 and 461.4.
			using (Pen pen = new Pen(Color.FromArgb(235, 238, 244)))
				CoolControls.GDIHelper.DrawRoundRect(g, pen, Padding.Left + 0.9f, Padding.Top + 0.9f, ClientRectangle.Width - this.Padding.Left - this.Padding.Right - 1.8f, ClientRectangle.Height - this.Padding.Top - this.Padding.Bottom - 1.8f, 1F);
			using (Pen pen = new Pen(Color.FromArgb(248, 249, 251)))
				CoolControls.GDIHelper.DrawRoundRect(g, pen, Padding.Left + 1.8f, Padding.Top + 1.8f, ClientRectangle.Width - this.Padding.Left - this.Padding.Right - 3.6f, ClientRectangle.Height - this.Padding.Top - Padding.Bottom - 3.6f, 1F);

			// The clip is widened to the whole client area because the glow rings grow outward
			// into the padding.
			g.SetClip(ClientRectangle);

			//If the control is hightlighted, create the effects
			if (Highlighted)
			{
				Color HighlightColor = Color.FromArgb(206, 227, 247);

				// Six rings, each 0.9 further out per side, fading as they grow: i=0 gives alpha
				// 212, i=2 gives 127, and i=5 gives 0, so the outermost ring is fully transparent.
				for (int i = 0; i < 6; i++)
				{
					float alpha = 255 - (((float)(i + 1) / 6) * 255);
					using (Pen pen = new Pen(Color.FromArgb((int)alpha, HighlightColor)))
						CoolControls.GDIHelper.DrawRoundRect(g, pen, this.Padding.Left - (0.9f * i), Padding.Top - (0.9f * i), ClientRectangle.Width - this.Padding.Left - this.Padding.Right + (0.9f * i * 2), ClientRectangle.Height - Padding.Top - this.Padding.Bottom + (0.9f * i * 2), 0.3f);
				}					
			}

			// The border is drawn last so it sits on top of the glow, blue when highlighted and
			// light grey otherwise.
			Pen p = new Pen(Highlighted ? Color.FromArgb(76, 152, 229) : Color.FromArgb(240, 240, 240));
			CoolControls.GDIHelper.DrawRoundRect(g, p, Padding.Left, Padding.Top, ClientRectangle.Width - Padding.Left - Padding.Right, ClientRectangle.Height - Padding.Top - Padding.Bottom, 2F);
			p.Dispose();
			g.Dispose();
			Invalidate(false);
		}

		private IContainer components = null;

		public HighlightRegion()
		{
			InitializeComponent();
		}

		private void ctlHighlightRegion_Enter(object sender, EventArgs e)
		{
			Highlighted = true;
		}

		private void ctlHighlightRegion_Leave(object sender, EventArgs e)
		{
			Highlighted = false;
		}

		private void ctlHighlightRegion_Paint(object sender, PaintEventArgs e)
		{
			// Renders lazily when no bitmap exists yet, for example when the control had a zero
			// size at its last render.
			if (bmBackground == null)
				UpdateGDIObjects();

			// Still null while Width or Height is zero, and then nothing is drawn.
			if (bmBackground != null)
			{
				e.Graphics.DrawImage(bmBackground, new Point(0, 0));
			}
		}

		private void ctlHighlightRegion_Resize(object sender, EventArgs e)
		{
			UpdateGDIObjects();
		}

		private void ctlHighlightRegion_ControlAdded(object sender, ControlEventArgs e)
		{
			// Only direct children are wired, because ControlAdded fires for this control's own
			// Controls collection.
			e.Control.Enter += ctlHighlightRegion_Enter;
			e.Control.Leave += ctlHighlightRegion_Leave;
		}

		private void ctlHighlightRegion_ControlRemoved(object sender, ControlEventArgs e)
		{
			// Unwiring on removal stops a removed child from toggling this region afterwards.
			e.Control.Enter -= ctlHighlightRegion_Enter;
			e.Control.Leave -= ctlHighlightRegion_Leave;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ctlHighlightRegion
			// 
			this.AutoScaleDimensions = new SizeF(7F, 15F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			this.Font = new Font("Calibri", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.Name = "ctlHighlightRegion";
			this.Size = new Size(465, 77);
			this.ControlAdded += new ControlEventHandler(this.ctlHighlightRegion_ControlAdded);
			this.ControlRemoved += new ControlEventHandler(this.ctlHighlightRegion_ControlRemoved);
			this.Paint += new PaintEventHandler(this.ctlHighlightRegion_Paint);
			this.Enter += new EventHandler(this.ctlHighlightRegion_Enter);
			this.Leave += new EventHandler(this.ctlHighlightRegion_Leave);
			this.Resize += new EventHandler(this.ctlHighlightRegion_Resize);
			this.ResumeLayout(false);
		}

	}
}
