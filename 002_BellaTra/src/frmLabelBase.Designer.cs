namespace BellaTra {
    partial class frmLabelBase {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.btnAdd = new CoolControls.CoolDropdownButton();
            this.btnCancel = new CoolControls.CoolDropdownButton();
            this.txtLabelTitle = new CoolControls.CoolTextBox();
            this.SuspendLayout();
            // 
            // btnAdd
            // 
            this.btnAdd.BackColor = System.Drawing.Color.Transparent;
            this.btnAdd.DefaultColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(177)))), ((int)(((byte)(234)))));
            this.btnAdd.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnAdd.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.btnAdd.DisplayDownArrow = false;
            this.btnAdd.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAdd.ForeColor = System.Drawing.Color.White;
            this.btnAdd.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(140)))), ((int)(((byte)(200)))));
            this.btnAdd.Image = null;
            this.btnAdd.Location = new System.Drawing.Point(244, 87);
            this.btnAdd.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.SelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(110)))), ((int)(((byte)(160)))));
            this.btnAdd.Size = new System.Drawing.Size(172, 29);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "Action";
            this.btnAdd.TextShadow = false;
            this.btnAdd.TextShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.btnCancel.DisplayDownArrow = false;
            this.btnCancel.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnCancel.Image = null;
            this.btnCancel.Location = new System.Drawing.Point(137, 87);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(101, 29);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtLabelTitle
            // 
            this.txtLabelTitle.BackColor = System.Drawing.Color.Transparent;
            this.txtLabelTitle.FieldDescription = "";
            this.txtLabelTitle.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLabelTitle.ForeColor = System.Drawing.Color.Black;
            this.txtLabelTitle.GlowDistance = 5;
            this.txtLabelTitle.Location = new System.Drawing.Point(4, 25);
            this.txtLabelTitle.Margin = new System.Windows.Forms.Padding(4);
            this.txtLabelTitle.Multiline = false;
            this.txtLabelTitle.Name = "txtLabelTitle";
            this.txtLabelTitle.Padding = new System.Windows.Forms.Padding(6);
            this.txtLabelTitle.Size = new System.Drawing.Size(418, 40);
            this.txtLabelTitle.TabIndex = 0;
            // 
            // frmLabelBase
            // 
            this.AcceptButton = this.btnAdd;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::BellaTra.Properties.Resources.background;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(428, 128);
            this.Controls.Add(this.txtLabelTitle);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAdd);
            this.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLabelBase";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Label";
            this.ResumeLayout(false);

        }

        #endregion

        internal CoolControls.CoolTextBox txtLabelTitle;
        public CoolControls.CoolDropdownButton btnCancel;
        public CoolControls.CoolDropdownButton btnAdd;
    }
}
