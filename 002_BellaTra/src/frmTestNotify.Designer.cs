namespace BellaTra {
    partial class frmTestNotify {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.btnNotification = new CoolControls.CoolDropdownButton();
            this.btnOverdue = new CoolControls.CoolDropdownButton();
            this.btnReminder = new CoolControls.CoolDropdownButton();
            this.SuspendLayout();
            // 
            // btnNotification
            // 
            this.btnNotification.BackColor = System.Drawing.Color.Transparent;
            this.btnNotification.DefaultColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.btnNotification.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnNotification.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.btnNotification.DisplayDownArrow = false;
            this.btnNotification.DisplayImage = true;
            this.btnNotification.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNotification.ForeColor = System.Drawing.Color.Black;
            this.btnNotification.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(0)))));
            this.btnNotification.HoverImage = null;
            this.btnNotification.Image = global::BellaTra.Properties.Resources.ta_assign;
            this.btnNotification.Location = new System.Drawing.Point(13, 47);
            this.btnNotification.Name = "btnNotification";
            this.btnNotification.SelectedColor = System.Drawing.Color.Olive;
            this.btnNotification.Size = new System.Drawing.Size(285, 29);
            this.btnNotification.TabIndex = 1;
            this.btnNotification.Text = "Trigger Notification";
            this.btnNotification.TextShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnNotification.Click += new System.EventHandler(this.btnNotification_Click);
            // 
            // btnOverdue
            // 
            this.btnOverdue.BackColor = System.Drawing.Color.Transparent;
            this.btnOverdue.DefaultColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnOverdue.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnOverdue.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.btnOverdue.DisplayDownArrow = false;
            this.btnOverdue.DisplayImage = true;
            this.btnOverdue.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOverdue.ForeColor = System.Drawing.Color.White;
            this.btnOverdue.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnOverdue.HoverImage = null;
            this.btnOverdue.Image = global::BellaTra.Properties.Resources.filter_late;
            this.btnOverdue.Location = new System.Drawing.Point(13, 12);
            this.btnOverdue.Name = "btnOverdue";
            this.btnOverdue.SelectedColor = System.Drawing.Color.Maroon;
            this.btnOverdue.Size = new System.Drawing.Size(285, 29);
            this.btnOverdue.TabIndex = 1;
            this.btnOverdue.Text = "Trigger Overdue Box";
            this.btnOverdue.TextShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnOverdue.Click += new System.EventHandler(this.btnOverdue_Click);
            // 
            // btnReminder
            // 
            this.btnReminder.BackColor = System.Drawing.Color.Transparent;
            this.btnReminder.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnReminder.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.btnReminder.DisplayDownArrow = false;
            this.btnReminder.DisplayImage = true;
            this.btnReminder.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnReminder.ForeColor = System.Drawing.Color.Black;
            this.btnReminder.HoverImage = null;
            this.btnReminder.Image = global::BellaTra.Properties.Resources.ta_deadline;
            this.btnReminder.Location = new System.Drawing.Point(13, 82);
            this.btnReminder.Name = "btnReminder";
            this.btnReminder.Size = new System.Drawing.Size(285, 29);
            this.btnReminder.TabIndex = 1;
            this.btnReminder.Text = "Trigger Reminder";
            this.btnReminder.TextShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnReminder.Click += new System.EventHandler(this.btnReminder_Click);
            // 
            // frmTestNotify
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(310, 128);
            this.Controls.Add(this.btnReminder);
            this.Controls.Add(this.btnNotification);
            this.Controls.Add(this.btnOverdue);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmTestNotify";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Notifications Testing";
            this.ResumeLayout(false);

        }

        #endregion

        private CoolControls.CoolDropdownButton btnOverdue;
        private CoolControls.CoolDropdownButton btnNotification;
        private CoolControls.CoolDropdownButton btnReminder;
    }
}
