using System.Windows.Forms;

namespace BellaTra
{
    /// <summary>
    /// Asks the user to confirm an action before it is carried out.
    /// </summary>
    public static class UserConfirmation
    {
        /// <summary>
        /// Shows the question with Yes and No; only Yes confirms.
        /// </summary>
        public static bool ConfirmAction(string Message)
        {
            return MessageBox.Show(Program.MainWindow, Message, "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }
    }
}
