using System;
using System.Windows.Forms;
using BellaTra.Collections;
using BellaTra.Model;
using BellaTra.Model.Base;

namespace BellaTra
{
    public partial class frmAddDashboard : Form
    {
        public frmAddDashboard()
        {
            InitializeComponent();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The new workspace is created and then switched to straight away, so the sidebar
            // shows it before the dialog closes.
            long idDashboard = Program.p.Dashboards.Create(txtDashboard.Text);
            Program.MainWindow.sidebar.SwitchDashboard(idDashboard);
            Close();
        }

        private void txtDashboard_TextChanged(object sender, EventArgs e)
        {
            // Add starts disabled and is enabled only for text that is not blank, so empty or
            // whitespace-only names can't be submitted through the button or Enter.
            btnAdd.Enabled = !String.IsNullOrWhiteSpace(txtDashboard.Text);
        }
    }
}
