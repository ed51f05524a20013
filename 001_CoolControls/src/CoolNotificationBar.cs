using System.Windows.Forms;
using System.Drawing;
using System.Timers;
using System.Drawing.Drawing2D;

namespace CoolControls
{
    /// <summary>
    /// CoolNotificationBar doesn't require closing or anything like that;
    /// basically, it just displays a notification.
    /// 
    /// Useful for telling the user they have a new mail, their program has been updated, etc.
    /// </summary>
    public class CoolNotificationBar : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// So far the control only sets up its size and an empty Paint handler. Nothing is drawn
        /// yet.
        /// </summary>
        public CoolNotificationBar()
        {
            // Initialize
            InitializeComponent();
        }
        #region Auto-Generated Code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CoolNotificationBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CoolNotificationBar";
            this.Size = new System.Drawing.Size(990, 40);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CoolNotificationBar_Paint);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion

        /// <summary>
        /// Paints nothing beyond the default background.
        /// </summary>
        private void CoolNotificationBar_Paint(object sender, PaintEventArgs e)
        {
        }
    }
}
