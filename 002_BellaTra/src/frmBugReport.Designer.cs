namespace BellaTra
{
    partial class frmBugReport
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBugReport));
            this.btnSend = new CoolControls.CoolDropdownButton();
            this.btnCancel = new CoolControls.CoolDropdownButton();
            this.tcTabs = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.lblDirections = new CoolControls.CoolLabel();
            this.txtReport = new CoolControls.CoolTextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.lbSysInfo = new System.Windows.Forms.ListBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.lbErrorLog = new System.Windows.Forms.ListBox();
            this.txtSubject = new CoolControls.CoolTextBox();
            this.tcTabs.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSend
            // 
            this.btnSend.BackColor = System.Drawing.Color.Transparent;
            this.btnSend.BackgroundFade = true;
            this.btnSend.DefaultColor = System.Drawing.Color.FromArgb(90, 177, 234);
            this.btnSend.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnSend.DisabledColor = System.Drawing.Color.FromArgb(220, 220, 220);
            this.btnSend.DisplayDownArrow = false;
            this.btnSend.Enabled = false;
            this.btnSend.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSend.ForeColor = System.Drawing.Color.White;
            this.btnSend.HoverColor = System.Drawing.Color.FromArgb(60, 140, 200);
            this.btnSend.HoverImage = null;
            this.btnSend.Image = null;
            this.btnSend.Location = new System.Drawing.Point(288, 439);
            this.btnSend.Margin = new System.Windows.Forms.Padding(10);
            this.btnSend.Name = "btnSend";
            this.btnSend.SelectedColor = System.Drawing.Color.FromArgb(20, 110, 160);
            this.btnSend.Size = new System.Drawing.Size(145, 32);
            this.btnSend.TabIndex = 5;
            this.btnSend.Text = "Send Report";
            this.btnSend.TextShadow = false;
            this.btnSend.TextShadowColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.BackgroundFade = true;
            this.btnCancel.DefaultColor = System.Drawing.Color.FromArgb(249, 249, 249);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnCancel.DisabledColor = System.Drawing.Color.FromArgb(220, 220, 220);
            this.btnCancel.DisplayDownArrow = false;
            this.btnCancel.Enabled = false;
            this.btnCancel.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(32, 32, 32);
            this.btnCancel.HoverImage = null;
            this.btnCancel.Image = null;
            this.btnCancel.Location = new System.Drawing.Point(147, 439);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(125, 32);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextShadowColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tcTabs
            // 
            this.tcTabs.Controls.Add(this.tabPage1);
            this.tcTabs.Controls.Add(this.tabPage2);
            this.tcTabs.Controls.Add(this.tabPage3);
            this.tcTabs.Location = new System.Drawing.Point(12, 31);
            this.tcTabs.Name = "tcTabs";
            this.tcTabs.SelectedIndex = 0;
            this.tcTabs.Size = new System.Drawing.Size(424, 399);
            this.tcTabs.TabIndex = 7;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.txtSubject);
            this.tabPage1.Controls.Add(this.lblDirections);
            this.tabPage1.Controls.Add(this.txtReport);
            this.tabPage1.Location = new System.Drawing.Point(4, 27);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(416, 368);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Details";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // lblDirections
            // 
            this.lblDirections.BackColor = System.Drawing.Color.Transparent;
            this.lblDirections.Location = new System.Drawing.Point(9, 22);
            this.lblDirections.Margin = new System.Windows.Forms.Padding(6, 6, 6, 0);
            this.lblDirections.Name = "lblDirections";
            this.lblDirections.Size = new System.Drawing.Size(398, 44);
            this.lblDirections.TabIndex = 9;
            this.lblDirections.Text = "Please describe your issue the best you can. The more details you can provide, the better:";
            this.lblDirections.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            // 
            // txtReport
            // 
            this.txtReport.BackColor = System.Drawing.Color.Transparent;
            this.txtReport.ExteriorBevel = false;
            this.txtReport.FieldDescription = "Message";
            this.txtReport.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtReport.ForeColor = System.Drawing.Color.Black;
            this.txtReport.GlowDistance = 10;
            this.txtReport.Icon = null;
            this.txtReport.Location = new System.Drawing.Point(7, 110);
            this.txtReport.Margin = new System.Windows.Forms.Padding(4);
            this.txtReport.Multiline = true;
            this.txtReport.Name = "txtReport";
            this.txtReport.Padding = new System.Windows.Forms.Padding(10);
            this.txtReport.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtReport.Size = new System.Drawing.Size(400, 238);
            this.txtReport.TabIndex = 1;
            this.txtReport.TextChanged += new System.EventHandler(this.txtReport_TextChanged);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.lbSysInfo);
            this.tabPage2.Location = new System.Drawing.Point(4, 27);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(416, 368);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "System Info";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // lbSysInfo
            // 
            this.lbSysInfo.BackColor = System.Drawing.Color.White;
            this.lbSysInfo.Font = new System.Drawing.Font("Courier New", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbSysInfo.ForeColor = System.Drawing.Color.SaddleBrown;
            this.lbSysInfo.FormattingEnabled = true;
            this.lbSysInfo.ItemHeight = 17;
            this.lbSysInfo.Location = new System.Drawing.Point(17, 17);
            this.lbSysInfo.Name = "lbSysInfo";
            this.lbSysInfo.Size = new System.Drawing.Size(380, 327);
            this.lbSysInfo.TabIndex = 0;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.lbErrorLog);
            this.tabPage3.Location = new System.Drawing.Point(4, 27);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(416, 368);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Application Log";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // lbErrorLog
            // 
            this.lbErrorLog.BackColor = System.Drawing.Color.White;
            this.lbErrorLog.Font = new System.Drawing.Font("Courier New", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbErrorLog.ForeColor = System.Drawing.Color.Teal;
            this.lbErrorLog.ItemHeight = 17;
            this.lbErrorLog.Location = new System.Drawing.Point(17, 17);
            this.lbErrorLog.Name = "lbErrorLog";
            this.lbErrorLog.Size = new System.Drawing.Size(380, 327);
            this.lbErrorLog.TabIndex = 0;
            // 
            // txtSubject
            // 
            this.txtSubject.BackColor = System.Drawing.Color.Transparent;
            this.txtSubject.FieldDescription = "Subject (Optional)";
            this.txtSubject.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSubject.ForeColor = System.Drawing.Color.Black;
            this.txtSubject.GlowDistance = 5;
            this.txtSubject.Icon = null;
            this.txtSubject.Location = new System.Drawing.Point(11, 70);
            this.txtSubject.Margin = new System.Windows.Forms.Padding(4);
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.Padding = new System.Windows.Forms.Padding(6);
            this.txtSubject.Size = new System.Drawing.Size(392, 40);
            this.txtSubject.TabIndex = 0;
            // 
            // frmBugReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::BellaTra.Properties.Resources.background;
            this.ClientSize = new System.Drawing.Size(448, 486);
            this.Controls.Add(this.tcTabs);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBugReport";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Report a Problem";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmBugReport_FormClosing);
            this.Shown += new System.EventHandler(this.frmBugReport_Shown);
            this.tcTabs.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private CoolControls.CoolDropdownButton btnSend;
        private CoolControls.CoolDropdownButton btnCancel;
        private System.Windows.Forms.TabControl tcTabs;
        private System.Windows.Forms.TabPage tabPage1;
        private CoolControls.CoolLabel lblDirections;
        private CoolControls.CoolTextBox txtReport;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.ListBox lbSysInfo;
        private System.Windows.Forms.ListBox lbErrorLog;
        private CoolControls.CoolTextBox txtSubject;
    }
}
