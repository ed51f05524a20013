/*
 * Shows a fixed dialog with a title label below a custom-painted header band 80 pixels high. The
 * Paint handler tiles the header background across the width, clipped to the band, and draws the
 * paper-stack image flush with the right edge. It then draws the logo aligned with the title's
 * left edge and centred in the band, a black line under the band, and a two-tone rule below the
 * title.
 */
namespace BellaTra.Forms
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class frmForgotPassword : Form
    {
        private Bitmap bmBG = Properties.Resources.header_background;
        private Bitmap bmLogo = Properties.Resources.header_logo;
        private Bitmap bmStack = Properties.Resources.header_paper_stack;
        private IContainer components = null;
        private const int pxHeaderHeight = 80;
        private System.Windows.Forms.Label lblTitle;

        public frmForgotPassword()
        {
            this.InitializeComponent();
        }

        private void frmForgotPassword_Paint(object sender, PaintEventArgs e)
        {
            // Each step moves one background tile width to the right until the tiles cover the
            // client width.
            for (int i = 0; i < base.ClientRectangle.Width; i += Properties.Resources.header_background.Width)
            {
                Region oldClip = e.Graphics.Clip;
                // The clip stops tiles and the stack image from drawing below the header band.
                Region header = new Region(new System.Drawing.Rectangle(0, 0, base.ClientRectangle.Width, pxHeaderHeight));
                e.Graphics.Clip = header;
                e.Graphics.DrawImage(this.bmBG, new System.Drawing.Point(i, 0));
                e.Graphics.DrawImage(this.bmStack, new System.Drawing.Point(base.ClientRectangle.Width - this.bmStack.Width, 0));
                e.Graphics.Clip = oldClip;
                // The graphics keep copies of the regions, so both are released here.
                header.Dispose();
                oldClip.Dispose();
            }
            // The logo is centred vertically in the band: a 48-pixel-tall logo, for example, sits
            // at y = (80 - 48) / 2 = 16.
            e.Graphics.DrawImage(this.bmLogo, new System.Drawing.Point(this.lblTitle.Left, (pxHeaderHeight - this.bmLogo.Height) / 2));
            e.Graphics.DrawLine(Pens.Black, new System.Drawing.Point(0, pxHeaderHeight), new System.Drawing.Point(base.ClientRectangle.Width, pxHeaderHeight));
            // Puts the rule as far below the title as the title sits below the header. For
            // example, Top 88 and Height 26 give y = 8 + 114 = 122, which is 8 pixels under the
            // title's bottom.
            int y = (this.lblTitle.Top - pxHeaderHeight) + (this.lblTitle.Top + this.lblTitle.Height);
            e.Graphics.DrawLine(new Pen(Color.FromArgb(0xdd, 0xe4, 0xea)), new System.Drawing.Point(0, y), new System.Drawing.Point(base.ClientRectangle.Width, y));
            e.Graphics.DrawLine(Pens.White, new System.Drawing.Point(0, y + 1), new System.Drawing.Point(base.ClientRectangle.Width, y + 1));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style layout that also hooks the Paint handler above the header drawing.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            base.SuspendLayout();
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new Font("Calibri", 15.75f, FontStyle.Bold);
            this.lblTitle.ForeColor = Color.FromArgb(0x54, 0x6c, 0x97);
            this.lblTitle.Location = new System.Drawing.Point(0x29, 0x58);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(0xd0, 0x1a);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Forgot Your Password?";
            base.AutoScaleDimensions = new SizeF(8f, 19f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.BackgroundImage = BellaTra.Properties.Resources.background;
            base.ClientSize = new System.Drawing.Size(450, 0x171);
            base.Controls.Add(this.lblTitle);
            base.Font = new Font("Calibri", 12f);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Margin = new Padding(4);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmForgotPassword";
            this.Text = "Forgot Password";
            base.Paint += new PaintEventHandler(this.frmForgotPassword_Paint);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
