using System.Drawing;
using System.Windows.Forms;
using BellaTra.Properties;
namespace BellaTra
{
	public class frmReminder : System.Windows.Forms.Form
	{
		public frmReminder()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
		}
		private System.ComponentModel.IContainer components = null;
        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.
        //Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (frmReminder));
            this.SuspendLayout();
            //
            //frmReminder
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(475, 192);
            this.Icon = (Icon) resources.GetObject("$this.Icon");
            this.Name = "frmReminder";
            this.Text = "# Reminders";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
		#endregion
	}
}
