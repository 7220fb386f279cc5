/*
 * Checks two behaviours of the common library through its public calls. The first is that Decrypt
 * turns text it cannot decode into an empty string. The second is that the error report dialog
 * builds a zip holding a report text plus only those listed config files that exist. The archive
 * test works in a fresh temp folder and deletes both the folder and the zip afterwards, even when
 * an assert fails.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Mars.Common;
using Mars.Common.Exeptions;
using Mars.Common.Tools;
using Xunit;

namespace Mars.Tests
{
    /// <summary>
    /// Rules of Mars.Common: the password encoding and the error report archive.
    /// </summary>
    public class CommonTests
    {
        [Fact]
        public void InvalidEncryptedTextDecryptsToEmpty()
        {
            Assert.Equal("", "not base64!".Decrypt());
            // Valid base64 whose three bytes are no proper encrypted payload must also give an
            // empty string rather than throw.
            Assert.Equal("", Convert.ToBase64String(new byte[] { 1, 2, 3 }).Decrypt());
        }

        [Fact]
        public void ReportArchiveHoldsTheReportAndTheExistingFiles()
        {
            string folder = Path.Combine(Path.GetTempPath(), "mars-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string existing = Path.Combine(folder, "settings.config");
            File.WriteAllText(existing, "<settings />");
            // Never created, so the archive has to leave it out without failing.
            string missing = Path.Combine(folder, "missing.config");
            var report = new ErrorReport(productName: "Test", exeption: new InvalidOperationException("boom"),
                configFiles: new[] { existing, missing }, errorReportFiles: null, attachLogs: false);

            string zipPath = null;
            try
            {
                using (var dialog = new ErrorReportDialog(report))
                    zipPath = dialog.CreateReportArchive();

                using (var zip = new ZipArchive(File.OpenRead(zipPath)))
                {
                    // The names are sorted before comparing, so the order in which the dialog
                    // writes its entries does not matter.
                    Assert.Equal(new[] { "report.txt", "settings.config" }, zip.Entries.Select(e => e.FullName).OrderBy(n => n));
                    using (var reader = new StreamReader(zip.GetEntry("report.txt").Open()))
                        Assert.Contains("boom", reader.ReadToEnd());
                }
            }
            finally
            {
                Directory.Delete(folder, true);
                if (zipPath != null)
                    File.Delete(zipPath);
            }
        }
    }
}
