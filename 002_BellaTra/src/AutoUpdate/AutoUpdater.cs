using System;
using System.Linq;
using System.Windows.Forms;
using BellaTra.Exceptions;
using BellaTra.Services;

namespace BellaTra.AutoUpdate
{
    public static class AutoUpdater
    {
        /// <summary>
        /// Directs to the appropriate url for the Welrevo For Windows version information file
        /// </summary>
        static string VersionUrl = Properties.Settings.Default.UpdateUrl;

        static Action CheckForUpdatesAction;

        /// <summary>
        /// Checks for updates
        /// </summary>
        public static void CheckForUpdatesAsync()
        {
            // The check runs on the calling thread, so this blocks until the check and any dialog
            // finish.
            CheckForUpdates();
        }

        /// <summary>
        /// Now checks to see if there's an update and displays the update notification form if there is.
        /// </summary>
        public static void CheckForUpdates()
        {
            // Every failure, including those from the dialog, is logged and swallowed, so callers
            // never see an exception.
            try
            {
                // Offline runs skip the check silently and leave LastUpdateCheck unchanged.
                if (Program.Transport.ConnectedToInternet)
                {
                    AppVersionList AppVersions = GetLatestVersionList();
                    AppVersion Latest = null;

                    AppVersion CurrentVersion = AppVersion.ParseVersionNumber(AppVersion.GetCurrentPlainVersion());

                    // Picks the highest version using the type's comparison operators; an empty
                    // list leaves Latest null.
                    foreach (AppVersion version in AppVersions)
                        if (Latest == null || Latest < version)
                            Latest = version;

                    if (Latest > CurrentVersion)
                    {
                        // The ignore list may be unset in settings, so it is created before use.
                        if (Properties.Settings.Default.IgnoreUpdate == null)
                            Properties.Settings.Default.IgnoreUpdate = new System.Collections.Specialized.StringCollection();

                        // Versions the user chose to ignore are matched by their version string.
                        if (!Properties.Settings.Default.IgnoreUpdate.Contains(Latest.ToVersionString()))
                        {
                            frmUpdateNotify Notify = new frmUpdateNotify(Latest);
                            // ShowDialog blocks until the user closes the notice.
                            Notify.ShowDialog();
                        }
                    }

                    // Recorded only when online and when nothing above threw.
                    Properties.Settings.Default.LastUpdateCheck = DateTime.Now;
                    
                }
            }
            catch (Exception exx)
            {
                Program.Log.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().Name + "() -- Failed to get latest version: " + exx.Message, LogErrorType.App);
            }
        }

        /// <summary>
        /// Gets the latest version list
        /// </summary>
        /// <returns>An AppVersions object containing each version ID, date published, and download URL if applicable</returns>
        /// <exception cref="BellaTra.Exceptions.ServiceException">Thrown if for some reason the version string cannot be downloaded, for example if the user has
        /// not connected to the internet.</exception>
        public static AppVersionList GetLatestVersionList()
        {
            try
            {
                // Being offline is turned into an exception so callers get a ServiceException
                // either way.
                if (Program.Transport.ConnectedToInternet)
                {
                    return AppVersionList.FromIni(Program.Transport.GetHTTPRequest(VersionUrl));
                }
                else
                    throw new Exception("Not connected to the internet");
            }
            catch (Exception exx)
            {
                // Every failure is wrapped with the original kept as the inner exception.
                throw new ServiceException(System.Reflection.MethodBase.GetCurrentMethod().Name + "() -- Failed to get version list: " + exx.Message, exx);
            }
        }
    }
}
