using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using System.IO;
using BellaTra.Services;
using BellaTra.Properties;

namespace BellaTra.AutoUpdate
{
    /// <summary>
    /// List of <see cref="AppVersion"/> constructed from an ini file
    /// </summary>
    public class AppVersionList : List<AppVersion>
    {
        /// <summary>
        /// Create a list of <see cref="AppVersion"/> from an INI file, represented as a stream
        /// </summary>
        /// <remarks>
        /// The INI file has entries of the form [W.X.Y.Z description]
        /// </remarks>
        public static AppVersionList FromIni(Stream IniStream)
        {
            var sb = new StringBuilder();
            byte[] bytes = new Byte[1024];
            int chunkSize = 0;

            // Reads 1024-byte chunks until Read returns 0; each chunk is decoded as ASCII on its
            // own, so non-ASCII bytes do not survive.
            do
            {
                chunkSize = IniStream.Read(bytes, 0, bytes.Length);
                if (chunkSize > 0)
                {
                    sb.Append(Encoding.ASCII.GetString(bytes, 0, chunkSize));
                }
            } while (chunkSize > 0);

            return AppVersionList.FromIni(sb.ToString());
        }

        /// <summary>
        /// Create a list of <see cref="AppVersion"/> from an INI file, represented as a string
        /// </summary>
        /// <remarks>
        /// The INI file has entries of the form [W.X.Y.Z description]
        /// </remarks>
        public static AppVersionList FromIni(string IniText)
        {
            // Character-by-character state machine: atStart until the first '[', atVersion while
            // reading the version number, then description text until the next '['.
            AppVersionList versions = new AppVersionList();
            // Placeholder only; it is replaced by the parsed version before any description is
            // attached.
            AppVersion version = new AppVersion();

            bool atStart = true;
            bool atVersion = false;
            bool atTrailingSpace = false;
            bool justSpace = false;

            string versionNumber = "";
            string cumulativeString = "";

            foreach (char ch in IniText)
            {
                if (atStart)
                {
                    if (ch == '[')
                    {
                        atStart = false;
                        atVersion = true;
                        continue;
                    }
                }

                // inside a [#.#.#.# description] tag
                if (!atStart && !atVersion && !atTrailingSpace && !justSpace)
                {
                    if (ch == '[')
                    {
                        // A version whose description is empty or blank is not added to the list.
                        if (String.IsNullOrWhiteSpace(cumulativeString) == false)
                        {
                            version.Description = cumulativeString.Trim();
                            versions.Add(version);
                        }

                        cumulativeString = "";
                        // Must reset before the next version is read, or its description would
                        // carry over.
                        version = new AppVersion();

                        atVersion = true;
                    }
                    else
                    {
                        cumulativeString += ch;
                    }

                }
                else if (atVersion)
                {
                    if (ch == ']' || ch == ' ')
                    {
                        version = AppVersion.ParseVersionNumber(versionNumber);
                        versionNumber = "";
                        atVersion = false;

                        // The character right after the separating space starts the description.
                        if (ch == ' ')
                            atTrailingSpace = true;

                    }
                    else
                    {
                        versionNumber += ch;
                    }
                }
                else if (atTrailingSpace)
                {
                    atTrailingSpace = false;
                    cumulativeString += ch;
                    continue;
                }
                else if (justSpace)
                {
                    justSpace = false;
                    continue;
                }
            }

            // save the last AppVersion and description
            if (!atStart && !atTrailingSpace && !justSpace && !atVersion)
            {
                version.Description = cumulativeString.Trim();
                versions.Add(version);
            }

            return versions;
        }

    }
}
