/*
 * Shows an about dialog with a title, a logo, a version line and a Close button that closes the
 * form. The version label's placeholder text is replaced with the current printable version right
 * after the controls are built. A bottom panel sits behind the button and has an empty Paint
 * handler hooked to it.
 */
namespace BellaTra
{
    using BellaTra.AutoUpdate;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class frmAbout : Form
    {
        private CoolControls.CoolDropdownButton btnClose;
        private IContainer components = null;
        private CoolControls.CoolLabel lblTitle;
        private CoolControls.CoolLabel lblVersion;
        private PictureBox pbLogo;
        private Panel pnlClose;

        public frmAbout()
        {
            this.InitializeComponent();
            // This must run after InitializeComponent, which creates the label and sets the
            // placeholder text.
            this.lblVersion.Text = AppVersion.GetCurrentPrintableVersion();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnClose = new CoolControls.CoolDropdownButton();
            this.lblTitle = new CoolControls.CoolLabel();
            this.lblVersion = new CoolControls.CoolLabel();
            this.pbLogo = new PictureBox();
            this.pnlClose = new Panel();
            ((System.ComponentModel.ISupportInitialize)this.pbLogo).BeginInit();
            base.SuspendLayout();
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.BackgroundFade = true;
            this.btnClose.DefaultColor = System.Drawing.Color.FromArgb(90, 0xb1, 0xea);
            this.btnClose.DialogResult = DialogResult.None;
            this.btnClose.DisabledColor = System.Drawing.Color.FromArgb(220, 220, 220);
            this.btnClose.DisplayDownArrow = false;
            this.btnClose.Font = new System.Drawing.Font("Calibri", 11.25f);
            this.btnClose.ForeColor = System.Drawing.Color.White;
            this.btnClose.HoverColor = System.Drawing.Color.FromArgb(60, 140, 200);
            this.btnClose.HoverImage = null;
            this.btnClose.Image = null;
            this.btnClose.Location = new Point(0x58, 0x137);
            this.btnClose.Margin = new Padding(4, 4, 4, 4);
            this.btnClose.Name = "btnClose";
            this.btnClose.SelectedColor = System.Drawing.Color.FromArgb(20, 110, 160);
            this.btnClose.Size = new System.Drawing.Size(150, 0x20);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Close";
            this.btnClose.TextShadow = false;
            this.btnClose.TextShadowColor = System.Drawing.Color.FromArgb(0xff, 0xff, 0xff);
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Calibri", 15.75f, FontStyle.Bold);
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(0x54, 0x6c, 0x97);
            this.lblTitle.ImeMode = ImeMode.NoControl;
            this.lblTitle.Location = new Point(0, 0x16);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(328, 0x1d);
            this.lblTitle.TabIndex = 5;
            this.lblTitle.Text = "Welrevo Windows";
            this.lblTitle.TextAlign = ContentAlignment.TopCenter;
            this.lblTitle.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            this.lblVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblVersion.Font = new System.Drawing.Font("Calibri", 11.25f, FontStyle.Bold);
            this.lblVersion.ForeColor = System.Drawing.Color.FromArgb(0x54, 0x6c, 0x97);
            this.lblVersion.ImeMode = ImeMode.NoControl;
            this.lblVersion.Location = new Point(14, 0x33);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(298, 0x1a);
            this.lblVersion.TabIndex = 6;
            this.lblVersion.Text = "v#.#.#";
            this.lblVersion.TextAlign = ContentAlignment.TopCenter;
            this.lblVersion.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            this.pbLogo.BackColor = System.Drawing.Color.Transparent;
            this.pbLogo.Image = BellaTra.Properties.Resources.taskin_128;
            this.pbLogo.InitialImage = BellaTra.Properties.Resources.taskin_128;
            this.pbLogo.Location = new Point(99, 108);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new System.Drawing.Size(0x80, 0x80);
            this.pbLogo.TabIndex = 7;
            this.pbLogo.TabStop = false;
            this.pnlClose.Location = new Point(-7, 0x128);
            this.pnlClose.Name = "pnlClose";
            this.pnlClose.Size = new System.Drawing.Size(344, 123);
            this.pnlClose.TabIndex = 8;
            this.pnlClose.Paint += new PaintEventHandler(this.pnlClose_Paint);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.BackColor = System.Drawing.Color.White;
            base.BackgroundImage = BellaTra.Properties.Resources.background;
            base.ClientSize = new System.Drawing.Size(327, 0x164);
            base.Controls.Add(this.pbLogo);
            base.Controls.Add(this.lblVersion);
            base.Controls.Add(this.lblTitle);
            base.Controls.Add(this.btnClose);
            base.Controls.Add(this.pnlClose);
            base.Font = new System.Drawing.Font("Calibri", 8.25f);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmAbout";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About Welrevo";
            ((System.ComponentModel.ISupportInitialize)this.pbLogo).EndInit();
            base.ResumeLayout(false);
        }

        private void pnlClose_Paint(object sender, PaintEventArgs e)
        {
        }
    }
}
