/*
 * Writes log lines to a file named after the program, in its own folder under the user's local
 * application data folder. Every public method ends in Write, which builds the line, then appends
 * it under one lock and swallows any file error.
 */
using System;
using System.Globalization;
using System.IO;

namespace Mars.Common.Logging
{
    /// <summary>
    /// Appends "time LEVEL message" lines to the program's log file; safe from any thread and never throws.
    /// </summary>
    public static class Log
    {
        private static readonly object syncRoot = new object();

        /// <summary>
        /// Rebuilt on each read from AppInfo.Name, falling back to "Mars" when that is null, so the
        /// folder and the file share the name: "&lt;local app data&gt;\Mars\Mars.log".
        /// </summary>
        public static string LogFile
        {
            get
            {
                string name = AppInfo.Name ?? "Mars";
                string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                return Path.Combine(Path.Combine(folder, name), name + ".log");
            }
        }

        /// <summary>
        /// Optional, because Write creates the folder again before each append.
        /// </summary>
        public static void Init()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(LogFile));
            }
            catch (Exception)
            {
                // logging must never break the program
            }
        }

        public static void Info(string message)
        {
            Write("INFO", message);
        }

        /// <summary>
        /// Formats with the invariant culture, so 1.5 is always written as "1.5". An invalid format
        /// string is logged as it stands, without its arguments.
        /// </summary>
        public static void InfoFormat(string format, params object[] args)
        {
            string message;
            try
            {
                message = String.Format(CultureInfo.InvariantCulture, format, args);
            }
            catch (FormatException)
            {
                message = format;
            }
            Write("INFO", message);
        }

        /// <summary>
        /// Written only while CommandLine.IsDebug is true; otherwise the message is dropped.
        /// </summary>
        public static void Debug(string message)
        {
            if (CommandLine.IsDebug)
                Write("DEBUG", message);
        }

        public static void Error(string message)
        {
            Write("ERROR", message);
        }

        public static void Error(string message, Exception ex)
        {
            // Puts the exception's text, with its stack trace, on the lines after the message.
            Write("ERROR", ex == null ? message : message + Environment.NewLine + ex);
        }

        private static void Write(string level, string message)
        {
            // The timestamp is taken before the lock is entered, so two threads can append their
            // lines slightly out of time order.
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture)
                + " " + level + " " + message + Environment.NewLine;
            // Serializes the appends, so lines from different threads never interleave inside the
            // file.
            lock (syncRoot)
            {
                try
                {
                    string file = LogFile;
                    // Recreates the folder if it was deleted while the program runs.
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    File.AppendAllText(file, line);
                }
                catch (Exception)
                {
                    // logging must never break the program
                }
            }
        }
    }
}
