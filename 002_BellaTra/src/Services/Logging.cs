/*
 * Appends timestamped lines to error.log in the executable's folder and echoes each one to the
 * console. The constructor opens the append stream and the finalizer closes it; every file step
 * swallows its exceptions, so if the file cannot be opened, lines still reach the console and
 * writing fails silently. The notify and error helpers all end in WriteLine; ErrorUnrecoverable
 * also shows a message box and exits the application.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Win32;

namespace BellaTra.Services
{
	public class Logging
	{
		private const bool ErrorLogging = true;
		private string LogPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\error.log";
		private StreamWriter sw = null;

		public Logging()
		{
			OpenLogStream();
		}

		~Logging()
		{
			CloseLogStream();
		}

		public void OpenLogStream()
		{
			try
			{
				if (!File.Exists(LogPath))
					File.Create(LogPath).Close();

				sw = File.AppendText(LogPath);
			}
			catch
			{
			}
		}

		public void CloseLogStream()
		{
			try
			{
				sw.Close();
			}
			catch
			{
			}
		}

		public void WriteLine(string Message, LogErrorType ErrorType = LogErrorType.NULL)
		{

			//Build the error code prefix
			string ErrorString;
			// With ErrorType Crit and Message "x", the line becomes "[date time] Crit -- x"; with
			// NULL no type prefix is added.
			if (ErrorType != LogErrorType.NULL) ErrorString = ErrorType.ToString() + " -- " + Message;
			else ErrorString = Message;

			string FormattedString = string.Format("[{0} {1}] {2}", DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString(), ErrorString);


			Console.WriteLine("LOG: " + FormattedString);

			try
			{
				sw.WriteLine(FormattedString);
				// Flushed after each line so entries are on disk even if the process ends without
				// closing the stream.
				sw.Flush();
			}
			catch
			{
			}
		}

		public void NotifyUser(string Message, NotificationType NotifType = NotificationType.Default)
		{
			// Only writes to the log, prefixed with the Msg type.
			WriteLine(Message, LogErrorType.Msg);
		}

		public string GetErrorLogPath()
		{
			return LogPath;
		}

		public void ErrorBulkActionFailure()
		{
			NotifyUser(Properties.Resources.Error_Bulk_Action_Fail, NotificationType.Warning);
		}

		public void ErrorSingleActionFailure()
		{
			NotifyUser(Properties.Resources.Error_Single_Action_Fail, NotificationType.Warning);
		}

		public void ErrorTaskCreateFailure()
		{
			NotifyUser(Properties.Resources.Error_Task_Create_Fail, NotificationType.Warning);
		}

		public void ErrorDashboardActionFailure()
		{
			NotifyUser(Properties.Resources.Error_Dashboard_Action_Fail, NotificationType.Warning);
		}

		//These are bad problems, we need to log the error and close the program
		public void ErrorUnrecoverable(string Message)
		{
			WriteLine(Message, LogErrorType.Crit);
			// The message is appended directly to the resource text, with no separator added here.
			MessageBox.Show(Properties.Resources.Error_Fatal_Unrecoverable + Message);
			Application.Exit();
		}


	}
}
