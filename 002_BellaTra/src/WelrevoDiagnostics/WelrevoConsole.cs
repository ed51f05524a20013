/*
 * A small command interpreter that writes to a CoolTextBox. The constructor fills a
 * name-to-delegate table. ProcessCommandString splits the input with ParsedCommand, echoes it with
 * a "> " prefix, and invokes the matching handler with the parsed arguments or reports an unknown
 * command. Every handler writes its output through WriteLine, which appends to the box and scrolls
 * to the end. The handlers report update, version and sync details from settings, AutoUpdater,
 * AppVersion and Program.p.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using CoolControls;
using System.Text;
using BellaTra.AutoUpdate;

namespace BellaTra.WelrevoDiagnostics
{
    /// <summary>
    /// A simple console to run commands against from within an interactive GraphicalTerminal.
    /// </summary>
    public class WelrevoConsole
    {
        public WelrevoConsole(CoolTextBox Output)
        {
            OutputBox = Output;

            // The dictionary matches names exactly and case-sensitively; "help" and "?" share one
            // handler.
            RegisterCommand("echo", Echo);
            RegisterCommand("lastupdate", LastUpdate);
            RegisterCommand("clearupdate", ClearUpdate);
            RegisterCommand("update", ProductUpdate);
            RegisterCommand("updateinfo", UpdateInfo);
            RegisterCommand("lastsync", LastSync);
            RegisterCommand("horse_ebooks", ProductKiev);
            RegisterCommand("version", Version);
            RegisterCommand("help", Help);
            RegisterCommand("?", Help);
        }

        /// <summary>
        /// Keyed by command name; the first registration of a name wins.
        /// </summary>
        private Dictionary<string, Command> commands = new Dictionary<string, Command>();
        private CoolTextBox OutputBox;

        public delegate void Command(string[] arg);

        public bool RegisterCommand(string Command, Command Function)
        {
            // A duplicate name returns false and keeps the existing handler.
            if (commands.ContainsKey(Command))
                return false;

            try
            {
                commands.Add(Command, Function);
                return true;
            } catch {
                return false;
            }
        }

        /// <summary>
        /// Processes command strings as if they're entered into TTY.
        /// </summary>
        /// <param name="CommandString">A command string to execute in the interpreter.</param>
        public void ProcessCommandString(string CommandString)
        {
            ParsedCommand pCommand = new ParsedCommand(CommandString);
            WriteLine("> " + CommandString);
            // The parsed name is looked up as it stands; a name that is not in the table is
            // repeated in the error line.
            if (commands.ContainsKey(pCommand.Command))
                commands[pCommand.Command].Invoke(pCommand.CommandArgs);
            else
                WriteLine("Unknown command, '" + pCommand.Command + "'");
        }

        /// <summary>
        /// Writes a line of text to the output TextBox.
        /// </summary>
        /// <param name="Message">A message to be written to the TextBox</param>
        public void WriteLine(string Message)
        {
            OutputBox.Text += Message + "\r\n";
            // Puts the caret at the end of the text, so ScrollToCaret brings the newest line into
            // view.
            OutputBox.Select(OutputBox.Text.Length - 1, 0);
            OutputBox.ScrollToCaret();
        }

        /// <summary>
        /// Concatenates an array of strings into a space-delimited list, then writes them.
        /// </summary>
        /// <param name="args">Arguments given from the command string.</param>
        public void Echo(string[] args)
        {
            // Arguments are joined with single spaces, so ["a","b"] prints "a b"; null arguments
            // print an empty line.
            if (args != null)
            {
                StringBuilder bldr = new StringBuilder();
                bool first = true;
                foreach (string s in args)
                {
                    if (first)
                        first = false;
                    else
                        bldr.Append(" ");
                    bldr.Append(s);
                }
                WriteLine(bldr.ToString());
            }
            else
                WriteLine("");
        }

        /// <summary>
        /// I don't judge.
        /// </summary>
        /// <param name="args">Command arguments</param>
        public void ProductKiev(string[] args)
        {
            // Does nothing when the main window is absent or already disposed.
            if (Program.MainWindow != null && !Program.MainWindow.IsDisposed)
            {
                Program.MainWindow.Text = "Productkiev";
                WriteLine("I hope for your sake you are ready for a life WITHOUT back or neck");
            }
        }

        public void LastUpdate(string[] args)
        {
            WriteLine("Last update check performed at " + Properties.Settings.Default.LastUpdateCheck);
        }

        public void ClearUpdate(string[] args)
        {
            // Resets the stored check time to DateTime.MinValue and prints that value.
            Properties.Settings.Default.LastUpdateCheck = DateTime.MinValue;
            WriteLine(DateTime.MinValue.ToString());
        }

        public void ProductUpdate(string[] args)
        {
            WriteLine("Checking for updates...");
            // The check runs between the two messages, so "Done!" appears only after
            // CheckForUpdates returns.
            AutoUpdate.AutoUpdater.CheckForUpdates();
            WriteLine("Done!");
        }

        public void Help(string[] args)
        {
            List<string> CommandsToPrint = commands.Keys.ToList();
            // Prints every registered name in dictionary order except "horse_ebooks", which can
            // still be run but is not listed.
            CommandsToPrint.Remove("horse_ebooks");
            foreach (string c in CommandsToPrint)
                WriteLine(c);
        }

        public void Version(string[] args)
        {
            WriteLine(AppVersion.GetCurrentPrintableVersion());
        }

        public void UpdateInfo(string[] args)
        {
            AppVersionList versions = AutoUpdater.GetLatestVersionList();
            bool found;
            // With an argument, prints the changelog of each version whose version string equals
            // it exactly; more than one match prints more than one changelog.
            if (args != null && args.Count() > 0)
            {
                found = false;
                foreach (AppVersion v in versions)
                    if (v.ToVersionString() == args[0])
                    {
                        found = true;
                        WriteLine(string.Format("Changelog for v{0}:", v.ToVersionString()));
                        WriteLine(v.Description);
                    }
                if (!found)
                    WriteLine("No version found: " + args[0]);
            }
            else
                foreach (AppVersion v in versions)
                    WriteLine(v.ToVersionString() + (v.ToVersionString() == AppVersion.GetCurrentPlainVersion() ? "<<" : ""));
        }

        public void LastSync(string[] args)
        {
            WriteLine("Last sync at: " + Program.p.LastSyncTime.ToString());
        }
    }
}
