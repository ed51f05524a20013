/*
 * Dialog that announces a newer version and shows its version string and description. The
 * constructor stores the version after building the controls, and Load, which runs when the form
 * is shown, fills the read-only text box from it. Downloading shows instructions, opens the
 * download address through the shell and records the version in the IgnoreUpdate setting.
 * Declining asks whether to skip this version, and records it only on Yes. Both buttons save any
 * change and then close the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace BellaTra
{
    public class frmUpdateNotify : Form
    {
        private PictureBox pbIcon;
        private CoolControls.CoolLabel lblTitle;
        private CoolControls.CoolLabel lblMessage;
        private RichTextBox rtbChanges;
        private CoolControls.CoolDropdownButton btnUpdate;
        private CoolControls.CoolDropdownButton btnCancel;
        private IContainer components = null;

        private AutoUpdate.AppVersion VersionInfo;

        public frmUpdateNotify(AutoUpdate.AppVersion VersionInfo)
        {
            InitializeComponent();
            this.VersionInfo = VersionInfo;
        }

        private void frmUpdateNotify_Load(object sender, EventArgs e)
        {
            rtbChanges.Text = "Version " + VersionInfo.ToVersionString() + "\r\n- - - - - - - - - - - - -\r\n" + VersionInfo.Description;
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            MessageBox.Show("You will be prompted to download the new version of Bellatra. Please uninstall your current version and then install the new version.", "Update", MessageBoxButtons.OK, MessageBoxIcon.Information);
            Process.Start("http://downloads.example/windows/app-windows-v1.zip");
            // The version string is added to IgnoreUpdate and saved before closing, so the choice
            // persists beyond this session.
            Properties.Settings.Default.IgnoreUpdate.Add(VersionInfo.ToVersionString());
            Properties.Settings.Default.Save();
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Answering No closes the form without recording the version.
            if (MessageBox.Show("Do you want to ignore this update entirely?", "Skip update", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Properties.Settings.Default.IgnoreUpdate.Add(VersionInfo.ToVersionString());
                Properties.Settings.Default.Save();
            }
            Close();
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmUpdateNotify));
            this.pbIcon = new PictureBox();
            this.lblTitle = new CoolControls.CoolLabel();
            this.lblMessage = new CoolControls.CoolLabel();
            this.rtbChanges = new RichTextBox();
            this.btnUpdate = new CoolControls.CoolDropdownButton();
            this.btnCancel = new CoolControls.CoolDropdownButton();
            ((ISupportInitialize)(this.pbIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // pbIcon
            // 
            this.pbIcon.BackColor = Color.Transparent;
            this.pbIcon.Image = Properties.Resources.taskin_64;
            this.pbIcon.Location = new Point(23, 30);
            this.pbIcon.Name = "pbIcon";
            this.pbIcon.Size = new Size(64, 64);
            this.pbIcon.TabIndex = 0;
            this.pbIcon.TabStop = false;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = Color.Transparent;
            this.lblTitle.Font = new Font("Calibri", 15.75F, FontStyle.Bold);
            this.lblTitle.ForeColor = Color.FromArgb(84, 108, 151);
            this.lblTitle.Location = new Point(105, 30);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(151, 26);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "Stay Up-To-Date";
            this.lblTitle.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.BackColor = Color.Transparent;
            this.lblMessage.Location = new Point(110, 66);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(344, 18);
            this.lblMessage.TabIndex = 2;
            this.lblMessage.Text = "A new version of Welrevo for Windows is available.";
            this.lblMessage.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            // 
            // rtbChanges
            // 
            this.rtbChanges.Location = new Point(110, 107);
            this.rtbChanges.Name = "rtbChanges";
            this.rtbChanges.ReadOnly = true;
            this.rtbChanges.Size = new Size(344, 96);
            this.rtbChanges.TabIndex = 3;
            this.rtbChanges.Text = "";
            // 
            // btnUpdate
            // 
            this.btnUpdate.BackColor = Color.Transparent;
            this.btnUpdate.BackgroundFade = true;
            this.btnUpdate.DefaultColor = Color.FromArgb(90, 177, 234);
            this.btnUpdate.DialogResult = DialogResult.None;
            this.btnUpdate.DisabledColor = Color.FromArgb(220, 220, 220);
            this.btnUpdate.DisplayDownArrow = false;
            this.btnUpdate.Font = new Font("Calibri", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnUpdate.ForeColor = Color.White;
            this.btnUpdate.HoverColor = Color.FromArgb(60, 140, 200);
            this.btnUpdate.HoverImage = null;
            this.btnUpdate.Image = null;
            this.btnUpdate.Location = new Point(285, 241);
            this.btnUpdate.Margin = new Padding(4, 4, 4, 4);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.SelectedColor = Color.FromArgb(20, 110, 160);
            this.btnUpdate.Size = new Size(169, 32);
            this.btnUpdate.TabIndex = 5;
            this.btnUpdate.Text = "Download Update";
            this.btnUpdate.TextShadow = false;
            this.btnUpdate.TextShadowColor = Color.FromArgb(255, 255, 255);
            this.btnUpdate.Click += new EventHandler(this.btnUpdate_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = Color.Transparent;
            this.btnCancel.BackgroundFade = true;
            this.btnCancel.DefaultColor = Color.FromArgb(249, 249, 249);
            this.btnCancel.DialogResult = DialogResult.None;
            this.btnCancel.DisabledColor = Color.FromArgb(220, 220, 220);
            this.btnCancel.DisplayDownArrow = false;
            this.btnCancel.Font = new Font("Calibri", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = Color.FromArgb(32, 32, 32);
            this.btnCancel.HoverImage = null;
            this.btnCancel.Image = null;
            this.btnCancel.Location = new Point(121, 241);
            this.btnCancel.Margin = new Padding(4, 4, 4, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(149, 32);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "No, Thanks";
            this.btnCancel.TextShadowColor = Color.FromArgb(255, 255, 255);
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // frmUpdateNotify
            // 
            this.AutoScaleDimensions = new SizeF(8F, 18F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Properties.Resources.background;
            this.ClientSize = new Size(499, 297);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.rtbChanges);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.pbIcon);
            this.Font = new Font("Calibri", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = Color.Black;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUpdateNotify";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "New Version Available";
            this.Load += new EventHandler(this.frmUpdateNotify_Load);
            ((ISupportInitialize)(this.pbIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
