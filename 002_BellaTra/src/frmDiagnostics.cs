/*
 * Builds a two-box form in code and hands the output box to a WelrevoConsole, which does the
 * command work. The form only passes each typed line to ProcessCommandString and then empties the
 * command box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CoolControls;
using BellaTra.WelrevoDiagnostics;

namespace BellaTra
{
    /// <summary>
    /// Hosts the diagnostics console: commands typed in the bottom box run on Enter and answer in
    /// the box above.
    /// </summary>
    public class frmDiagnostics : Form
    {
        private CoolTextBox txtOutput;
        private CoolTextBox txtCommand;
        private WelrevoConsole Console;

        public frmDiagnostics()
        {
            this.txtOutput = new CoolTextBox();
            this.txtCommand = new CoolTextBox();
            this.SuspendLayout();
            this.txtOutput.Dock = DockStyle.Fill;
            this.txtOutput.Font = new Font("Consolas", 10F);
            this.txtOutput.Multiline = true;
            this.txtOutput.ScrollBars = ScrollBars.Vertical;
            this.txtOutput.Padding = new Padding(6);
            this.txtCommand.AllowActionTrigger = true;
            this.txtCommand.Dock = DockStyle.Bottom;
            this.txtCommand.FieldDescription = "Type a command (help lists them)";
            this.txtCommand.Font = new Font("Consolas", 10F);
            this.txtCommand.Padding = new Padding(6);
            this.txtCommand.Size = new Size(500, 40);
            this.txtCommand.ActionTriggered += new EventHandler(txtCommand_ActionTriggered);
            this.BackColor = Color.White;
            this.ClientSize = new Size(560, 360);
            this.Controls.Add(this.txtOutput);
            this.Controls.Add(this.txtCommand);
            // Focus starts in the command box so typing can begin at once.
            this.ActiveControl = this.txtCommand;
            this.Name = "frmDiagnostics";
            this.Text = "Diagnostics";
            this.ResumeLayout(false);

            // Created after the boxes exist, since the console is given txtOutput to write into.
            Console = new WelrevoConsole(txtOutput);
        }

        void txtCommand_ActionTriggered(object sender, EventArgs e)
        {
            Console.ProcessCommandString(txtCommand.Text);
            // Cleared after every command, ready for the next one.
            txtCommand.Text = "";
        }
    }
}
