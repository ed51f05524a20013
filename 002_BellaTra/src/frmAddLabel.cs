/*
 * Dialog built on frmLabelBase's layout that relabels the button as Add Label and wires its click
 * to create a label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BellaTra.Properties;
using BellaTra.Exceptions;
using BellaTra.Model;
using BellaTra.Queue.Actions;
using BellaTra.Model.Base;
using BellaTra.Queue;
using BellaTra.Services;

namespace BellaTra
{
    public partial class frmAddLabel : frmLabelBase
    {
        public frmAddLabel()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // btnAdd
            // 
            this.btnAdd.Text = "Add Label";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);

            // 
            // frmAddLabel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(428, 128);
            this.Name = "frmAddLabel";
            this.Text = "Add Label";
            this.ResumeLayout(false);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            Console.WriteLine("tesT");
             // The label uses the typed title, a fixed grey of 200,200,200 and the current
             // filter's dashboard, and the form closes right after.
             Program.p.Labels.CreateLabel(new Model.Label(txtLabelTitle.Text, System.Drawing.Color.FromArgb(200,200,200), Program.CurrentFilter.idCurrentDashboard));
             this.Close();
        }


    }
}
