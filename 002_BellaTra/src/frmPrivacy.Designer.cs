namespace BellaTra {
    partial class frmPrivacy {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public CoolControls.CoolDropdownButton btnClose;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chEmail;
        private CoolControls.CoolLabel lblTitle;
        private System.Windows.Forms.ListView lvUserList;
        private System.Windows.Forms.ImageList imlUserIcons;
        private BusyAnimation busyAnimation;
        private System.ComponentModel.BackgroundWorker bgwUsers;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPrivacy));
            this.lvUserList = new System.Windows.Forms.ListView();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chEmail = new System.Windows.Forms.ColumnHeader();
            this.btnClose = new CoolControls.CoolDropdownButton();
            this.lblTitle = new CoolControls.CoolLabel();
            this.imlUserIcons = new System.Windows.Forms.ImageList(this.components);
            this.busyAnimation = new BellaTra.BusyAnimation();
            this.bgwUsers = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // lvUserList
            // 
            this.lvUserList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chName,
            this.chEmail});
            this.lvUserList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvUserList.Location = new System.Drawing.Point(16, 30);
            this.lvUserList.MultiSelect = false;
            this.lvUserList.Name = "lvUserList";
            this.lvUserList.ShowGroups = false;
            this.lvUserList.Size = new System.Drawing.Size(540, 232);
            this.lvUserList.SmallImageList = this.imlUserIcons;
            this.lvUserList.TabIndex = 2;
            this.lvUserList.UseCompatibleStateImageBehavior = false;
            this.lvUserList.View = System.Windows.Forms.View.Details;
            // 
            // chName
            // 
            this.chName.Text = "Name";
            this.chName.Width = 194;
            // 
            // chEmail
            // 
            this.chEmail.Text = "Email Address";
            this.chEmail.Width = 294;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.btnClose.DisplayDownArrow = false;
            this.btnClose.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnClose.HoverImage = null;
            this.btnClose.Image = null;
            this.btnClose.Location = new System.Drawing.Point(433, 292);
            this.btnClose.Margin = new System.Windows.Forms.Padding(4);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(123, 29);
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "Close";
            this.btnClose.TextShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Location = new System.Drawing.Point(16, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(253, 18);
            this.lblTitle.TabIndex = 11;
            this.lblTitle.Text = "Users that are allowed to view this task:";
            this.lblTitle.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            // 
            // imlUserIcons
            // 
            this.imlUserIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imlUserIcons.ImageSize = new System.Drawing.Size(16, 16);
            this.imlUserIcons.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // busyAnimation
            // 
            this.busyAnimation.BackColor = System.Drawing.Color.White;
            this.busyAnimation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("busyAnimation.BackgroundImage")));
            this.busyAnimation.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.busyAnimation.Location = new System.Drawing.Point(262, 127);
            this.busyAnimation.Margin = new System.Windows.Forms.Padding(4);
            this.busyAnimation.MaximumSize = new System.Drawing.Size(64, 66);
            this.busyAnimation.Name = "busyAnimation";
            this.busyAnimation.Size = new System.Drawing.Size(48, 48);
            this.busyAnimation.TabIndex = 12;
            // 
            // bgwUsers
            // 
            this.bgwUsers.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwUsers_DoWork);
            this.bgwUsers.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwUsers_RunWorkerCompleted);
            // 
            // frmPrivacy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::BellaTra.Properties.Resources.background;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(573, 337);
            this.Controls.Add(this.busyAnimation);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lvUserList);
            this.Controls.Add(this.lblTitle);
            this.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPrivacy";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Privacy";
            this.Load += new System.EventHandler(this.frmPrivacy_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
