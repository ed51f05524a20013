namespace BellaTra
{
    partial class frmNotifications
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("New", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("Read", System.Windows.Forms.HorizontalAlignment.Left);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNotifications));
            this.btnClose = new CoolControls.CoolDropdownButton();
            this.lstNotifications = new System.Windows.Forms.ListView();
            this.chMessage = new System.Windows.Forms.ColumnHeader();
            this.chWhen = new System.Windows.Forms.ColumnHeader();
            this.imlActivities = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.btnClose.DisplayDownArrow = false;
            this.btnClose.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.ForeColor = System.Drawing.Color.Black;
            this.btnClose.HoverImage = null;
            this.btnClose.Image = null;
            this.btnClose.Location = new System.Drawing.Point(355, 248);
            this.btnClose.Margin = new System.Windows.Forms.Padding(4);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(157, 34);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.TextShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lstNotifications
            // 
            this.lstNotifications.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chMessage,
            this.chWhen});
            listViewGroup1.Header = "New";
            listViewGroup1.Name = "lvgNew";
            listViewGroup1.Tag = "New";
            listViewGroup2.Header = "Read";
            listViewGroup2.Name = "lvgRead";
            listViewGroup2.Tag = "Read";
            this.lstNotifications.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup1,
            listViewGroup2});
            this.lstNotifications.Location = new System.Drawing.Point(12, 12);
            this.lstNotifications.Name = "lstNotifications";
            this.lstNotifications.Size = new System.Drawing.Size(500, 215);
            this.lstNotifications.SmallImageList = this.imlActivities;
            this.lstNotifications.TabIndex = 1;
            this.lstNotifications.UseCompatibleStateImageBehavior = false;
            this.lstNotifications.View = System.Windows.Forms.View.Details;
            // 
            // chMessage
            // 
            this.chMessage.Text = "Message";
            this.chMessage.Width = 331;
            // 
            // chWhen
            // 
            this.chWhen.Text = "When";
            this.chWhen.Width = 150;
            // 
            // imlActivities
            // 
            this.imlActivities.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlActivities.ImageStream")));
            this.imlActivities.TransparentColor = System.Drawing.Color.Transparent;
            this.imlActivities.Images.SetKeyName(0, "alert.png");
            this.imlActivities.Images.SetKeyName(1, "nt_userjoin.png");
            this.imlActivities.Images.SetKeyName(2, "nt_userleave.png");
            this.imlActivities.Images.SetKeyName(3, "nt_taskcreate.png");
            this.imlActivities.Images.SetKeyName(4, "nt_taskresponsible.png");
            this.imlActivities.Images.SetKeyName(5, "nt_tasknote.png");
            this.imlActivities.Images.SetKeyName(6, "nt_taskcomplete.png");
            this.imlActivities.Images.SetKeyName(7, "nt_taskhot.png");
            this.imlActivities.Images.SetKeyName(8, "nt_taskstar.png");
            // 
            // frmNotifications
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::BellaTra.Properties.Resources.background;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(525, 295);
            this.Controls.Add(this.lstNotifications);
            this.Controls.Add(this.btnClose);
            this.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNotifications";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Notifications";
            this.Load += new System.EventHandler(this.frmNotifications_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private CoolControls.CoolDropdownButton btnClose;
        private System.Windows.Forms.ListView lstNotifications;
        private System.Windows.Forms.ImageList imlActivities;
        private System.Windows.Forms.ColumnHeader chMessage;
        private System.Windows.Forms.ColumnHeader chWhen;


    }
}
