namespace BellaTra
{
    partial class frmAddDashboard
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnAdd = new CoolControls.CoolDropdownButton();
            this.btnCancel = new CoolControls.CoolDropdownButton();
            this.txtDashboard = new CoolControls.CoolTextBox();
            this.SuspendLayout();
            //
            // btnAdd
            //
            this.btnAdd.BackColor = System.Drawing.Color.Transparent;
            this.btnAdd.DefaultColor = System.Drawing.Color.FromArgb(90, 177, 234);
            this.btnAdd.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnAdd.DisabledColor = System.Drawing.Color.FromArgb(220, 220, 220);
            this.btnAdd.DisplayDownArrow = false;
            this.btnAdd.Enabled = false;
            this.btnAdd.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAdd.ForeColor = System.Drawing.Color.White;
            this.btnAdd.HoverColor = System.Drawing.Color.FromArgb(60, 140, 200);
            this.btnAdd.HoverImage = null;
            this.btnAdd.Image = null;
            this.btnAdd.Location = new System.Drawing.Point(244, 87);
            this.btnAdd.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.SelectedColor = System.Drawing.Color.FromArgb(20, 110, 160);
            this.btnAdd.Size = new System.Drawing.Size(172, 29);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "Create Workspace";
            this.btnAdd.TextShadow = false;
            this.btnAdd.TextShadowColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            //
            // btnCancel
            //
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.DisabledColor = System.Drawing.Color.FromArgb(220, 220, 220);
            this.btnCancel.DisplayDownArrow = false;
            this.btnCancel.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnCancel.HoverImage = null;
            this.btnCancel.Image = null;
            this.btnCancel.Location = new System.Drawing.Point(137, 87);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(101, 29);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextShadowColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            // txtDashboard
            //
            this.txtDashboard.BackColor = System.Drawing.Color.Transparent;
            this.txtDashboard.FieldDescription = "Add New Workspace";
            this.txtDashboard.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDashboard.ForeColor = System.Drawing.Color.Black;
            this.txtDashboard.GlowDistance = 5;
            this.txtDashboard.Location = new System.Drawing.Point(4, 25);
            this.txtDashboard.Margin = new System.Windows.Forms.Padding(4);
            this.txtDashboard.Multiline = false;
            this.txtDashboard.Name = "txtDashboard";
            this.txtDashboard.Padding = new System.Windows.Forms.Padding(6);
            this.txtDashboard.Size = new System.Drawing.Size(418, 40);
            this.txtDashboard.TabIndex = 0;
            this.txtDashboard.TextChanged += new System.EventHandler(this.txtDashboard_TextChanged);
            //
            // frmAddDashboard
            //
            this.AcceptButton = this.btnAdd;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = BellaTra.Properties.Resources.background;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(428, 128);
            this.Controls.Add(this.txtDashboard);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAdd);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddDashboard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add New Workspace";
            this.ResumeLayout(false);
        }

        private CoolControls.CoolDropdownButton btnAdd;
        private CoolControls.CoolDropdownButton btnCancel;
        private CoolControls.CoolTextBox txtDashboard;
    }
}
