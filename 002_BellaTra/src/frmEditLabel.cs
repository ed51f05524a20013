/*
 * Dialog that shows a label's title for editing; saving writes the trimmed text back through the
 * label's SetTitle and closes, while cancel closes without changes.
 */
using System;
using System.Windows.Forms;
using BellaTra.Model;

namespace BellaTra
{
    public class frmEditLabel : frmLabelBase
    {

        Model.Label Label = null;

        private void InitializeBox(Model.Label Label)
        {
            InitializeComponent();
            this.Label = Label;

            txtLabelTitle.Text = Label.Title;
            
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Text = "Save Label";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // frmEditLabel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(428, 128);
            this.Name = "frmEditLabel";
            this.Text = "Edit Label";
            this.ResumeLayout(false);

        }
        public frmEditLabel(Model.Label Label)
        {
            InitializeBox(Label);
        }
        public frmEditLabel(long idLabel)
        {
            // Looks the label up by id in Program.p.Labels before building the form.
            InitializeBox(BellaTra.Program.p.Labels[idLabel]);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The title is trimmed before it is stored, so surrounding spaces are dropped.
            Label.SetTitle(txtLabelTitle.Text.Trim());
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
