/*
 * Builds the whole report once, in the constructor. The text holds product, version, OS, runtime
 * and UTC time, followed by the full ToString of the exception when there is one. The files are
 * one list merged from the config files and the extra report files. Everything is read-only
 * afterwards; ErrorReportDialog shows Text and zips Files.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Mars.Common
{
    /// <summary>
    /// The content of an error report: its text and the files to attach.
    /// </summary>
    public class ErrorReport
    {
        public ErrorReport(string productName, Exception exeption, IList<string> configFiles, IList<string> errorReportFiles, bool attachLogs)
        {
            var text = new StringBuilder();
            text.AppendLine("Product: " + productName);
            text.AppendLine("Version: " + AppInfo.Version);
            text.AppendLine("OS: " + Environment.OSVersion);
            text.AppendLine("Runtime: " + RuntimeVersion());
            text.AppendLine("Time (UTC): " + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss"));
            if (exeption != null)
            {
                text.AppendLine();
                text.AppendLine(exeption.ToString());
            }
            Text = text.ToString();

            var files = new List<string>();
            // Config files come first, then report files. Null lists and null or empty paths are
            // skipped, while duplicate paths are kept here.
            foreach (IList<string> list in new[] { configFiles, errorReportFiles })
            {
                if (list == null)
                    continue;
                foreach (string file in list)
                {
                    if (!String.IsNullOrEmpty(file))
                        files.Add(file);
                }
            }
            Files = files;
            AttachLogs = attachLogs;
        }

        public string Text { get; private set; }

        public IList<string> Files { get; private set; }

        public bool AttachLogs { get; private set; }

        private static string RuntimeVersion()
        {
            // Type.GetType finds Mono.Runtime only under Mono, and then its non-public static
            // GetDisplayName is called by reflection. Otherwise the CLR version from
            // Environment.Version is used.
            Type mono = Type.GetType("Mono.Runtime");
            if (mono != null)
            {
                var displayName = mono.GetMethod("GetDisplayName", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
                if (displayName != null)
                    return "Mono " + displayName.Invoke(null, null);
            }
            return "CLR " + Environment.Version;
        }
    }
}
