namespace BellaTra
{
    partial class frmTestNLP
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

        private void InitializeComponent()
        {
            this.txtDate = new CoolControls.CoolTextBox();
            this.lblInterpreted = new System.Windows.Forms.Label();
            this.lbList = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // txtDate
            // 
            this.txtDate.BackColor = System.Drawing.Color.Transparent;
            this.txtDate.FieldDescription = "";
            this.txtDate.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDate.ForeColor = System.Drawing.Color.Black;
            this.txtDate.GlowDistance = 5;
            this.txtDate.Icon = null;
            this.txtDate.Location = new System.Drawing.Point(54, 57);
            this.txtDate.Margin = new System.Windows.Forms.Padding(4);
            this.txtDate.Multiline = false;
            this.txtDate.Name = "txtDate";
            this.txtDate.Padding = new System.Windows.Forms.Padding(6);
            this.txtDate.Size = new System.Drawing.Size(405, 40);
            this.txtDate.TabIndex = 0;
            this.txtDate.TextChanged += new System.EventHandler(this.txtDate_TextChanged);
            // 
            // lblInterpreted
            // 
            this.lblInterpreted.AutoSize = true;
            this.lblInterpreted.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInterpreted.Location = new System.Drawing.Point(65, 101);
            this.lblInterpreted.Name = "lblInterpreted";
            this.lblInterpreted.Size = new System.Drawing.Size(108, 18);
            this.lblInterpreted.TabIndex = 1;
            this.lblInterpreted.Text = "Interpreted as: -";
            // 
            // lbList
            // 
            this.lbList.FormattingEnabled = true;
            this.lbList.Location = new System.Drawing.Point(54, 191);
            this.lbList.Name = "lbList";
            this.lbList.Size = new System.Drawing.Size(405, 186);
            this.lbList.TabIndex = 2;
            // 
            // frmTestNLP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(525, 395);
            this.Controls.Add(this.lbList);
            this.Controls.Add(this.lblInterpreted);
            this.Controls.Add(this.txtDate);
            this.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "frmTestNLP";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Test window";
            this.Load += new System.EventHandler(this.frmTestNLP_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private CoolControls.CoolTextBox txtDate;
        private System.Windows.Forms.Label lblInterpreted;
        private System.Windows.Forms.ListBox lbList;
    }
}
