/*
 * Fixed-size dialog with a title text box and Add and Cancel buttons; Cancel closes it.
 */
using System;
using System.Windows.Forms;

namespace BellaTra
{
    public partial class frmLabelBase : Form {
        public frmLabelBase() {
            InitializeComponent();
            this.txtLabelTitle.Focus();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
