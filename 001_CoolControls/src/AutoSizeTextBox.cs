using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace CoolControls
{
    /// <summary>
    /// A Multiline Textbox that automatically resizes to its fonts being used/number of lines
    /// </summary>
    public class AutoSizeTextBox : TextBox
    {
        private IContainer components = null;

        // Windows API Stuff
        private const int EM_GETLINECOUNT = 0xba;
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg,
            IntPtr wParam, IntPtr lParam);

        public AutoSizeTextBox()
        {
            InitializeComponent();
            ResizeTextBox();
        }

        /// <summary>
        /// The Code that makes the Textbox Resizes
        /// </summary>
        private void ResizeTextBox()
        {
            // Get the line count (Mono answers 0 to EM_GETLINECOUNT; its GetLineFromCharIndex
            // counts wrapped lines and is 1-based, so the last character's line is the count)
            int lineCount = Type.GetType("Mono.Runtime") != null
                ? GetLineFromCharIndex(TextLength)
                : SendMessage(this.Handle, EM_GETLINECOUNT, IntPtr.Zero, IntPtr.Zero).ToInt32();

            // Calculate the total height of the text
            int textHeight = lineCount * this.Font.Height;

            // Resize the control
            int resizeAmount = textHeight - (ClientSize.Height - 4);
            // The height changes only when it differs, which ends the Resize → ResizeTextBox loop
            // once the size settles.
            if (resizeAmount != 0)
            {
                this.Height += resizeAmount;
            }
        }

        #region Auto-Generated Code
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        /// 
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AutoSize_TextBox
            // 
            this.TextChanged += new EventHandler(AutoSizeTextBox_TextChanged);
            this.Resize += new EventHandler(AutoSizeTextBox_Resize);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        void AutoSizeTextBox_TextChanged(object sender, EventArgs e)
        {
            ResizeTextBox();
        }

        void AutoSizeTextBox_Resize(object sender, EventArgs e)
        {
            ResizeTextBox();
        }
    }
}
