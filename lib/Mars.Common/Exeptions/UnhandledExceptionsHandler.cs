/*
 * Start routes Windows Forms thread exceptions and AppDomain unhandled exceptions into Handle, and
 * Stop unhooks both. Handle logs the error and shows a modal ErrorReportDialog with the config
 * files, the registered report files and the log attached. AddReportFile may be called from any
 * thread, because the list is locked and Handle copies it under the lock before building the
 * report.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Mars.Common.Logging;

namespace Mars.Common.Exeptions
{
    /// <summary>
    /// Catches exceptions nobody handled, logs them and offers to send an error report.
    /// </summary>
    public static class UnhandledExceptionsHandler
    {
        private static readonly List<string> reportFiles = new List<string>();

        public static void Start()
        {
            // CatchException sends UI-thread exceptions to ThreadException instead of ending the
            // program. Windows Forms accepts this mode only before the first window is created.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += OnThreadException;
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
        }

        public static void Stop()
        {
            Application.ThreadException -= OnThreadException;
            AppDomain.CurrentDomain.UnhandledException -= OnUnhandledException;
        }

        /// <summary>
        /// Adds a file to attach to the reports.
        /// </summary>
        public static void AddReportFile(string file)
        {
            lock (reportFiles)
                reportFiles.Add(file);
        }

        private static void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Handle(e.Exception);
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject may not be an Exception; then ex is null and the report has no
            // exception text.
            Handle(e.ExceptionObject as Exception);
        }

        private static void Handle(Exception ex)
        {
            Log.Error("Unhandled exception", ex);
            try
            {
                List<string> files;
                lock (reportFiles)
                    files = new List<string>(reportFiles);

                var report = new ErrorReport(AppInfo.ProductName, ex, AppInfo.ConfigFiles, files, attachLogs: true);
                using (var dialog = new ErrorReportDialog(report))
                    dialog.ShowDialog();
            }
            catch (Exception dialogError)
            {
                Log.Error("The error report could not be shown", dialogError);
            }
        }
    }
}
