/*
 * Splits a trimmed command line into a command name and its arguments in one pass over the
 * characters. Two flags drive it: text up to the first space or quote is the name; after that,
 * double quotes delimit arguments kept verbatim, and unquoted text between them, spaces included,
 * forms one trimmed argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BellaTra.WelrevoDiagnostics
{
    public class ParsedCommand
    {
        public string Command;
        /// <summary>
        /// Stays null rather than empty when no argument is found.
        /// </summary>
        public String[] CommandArgs = null;

        /// <summary>
        /// Parses commands and automatically encapsulates with command quotes to produce a list of parsed commands
        /// </summary>
        /// <param name="CommandString">A raw string of commands separated by spaces to parse (not guaranteed to fully parse due to surrogates)</param>
        public ParsedCommand(string CommandString)
        {
            CommandString = CommandString.Trim();

            List<String> CommandArgs = new List<String>();

            bool isCommandName = true;
            bool isInsideQuotes = false;
            string currentArg = "";
            string commandName = "";

            foreach (char c in CommandString)
            {

                // A quote also ends the name and opens a quoted argument, so say"hi" gives the
                // name say and the argument hi.
                if (isCommandName)
                {
                    if (c == 0x20)
                    {
                        isCommandName = false;
                    }
                    else if (c == '"')
                    {
                        isCommandName = false;
                        isInsideQuotes = true;
                    }
                    else
                        commandName += c;
                    
                }
                else if (isInsideQuotes)
                {
                    if (c == '"')
                    {
                        isInsideQuotes = false;
                        // A pair of quotes with nothing between them still adds an empty argument.
                        CommandArgs.Add(currentArg);
                        currentArg = ""; // Ready for next
                    }
                    else
                        currentArg += c;
                }
                else
                {
                    if (c == '"')
                    {
                        // Unquoted text before a quote is trimmed and kept only if not blank.
                        // Example: run a b "c d" e gives the arguments "a b", "c d" and "e".
                        if (!String.IsNullOrWhiteSpace(currentArg))
                            CommandArgs.Add(currentArg.Trim());
                            
                        isInsideQuotes = true;
                        currentArg = "";
                    }
                    else
                        currentArg += c;

                }

            }

            // An unclosed quote still yields its text, untrimmed, when it is not empty.
            if (isInsideQuotes)
            {
                if (currentArg.Length > 0)
                    CommandArgs.Add(currentArg);
            }
            else
            {
                if (!String.IsNullOrEmpty(currentArg))
                    CommandArgs.Add(currentArg.Trim());
            }
            

            // It's parsed... here it comes

            if (CommandArgs.Count > 0)
                this.CommandArgs = CommandArgs.ToArray();

            Command = commandName.Trim();

        }
    }
}
