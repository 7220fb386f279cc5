using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using Mars.Common;
using Mars.Common.Exeptions;
using Mars.Common.Tools;
using Xunit;

namespace Mars.Tests
{
    /// <summary>
    /// Rules of Mars.Common: the single-instance lock, TWAIN signal files, the password encoding
    /// and the error report archive.
    /// </summary>
    public class CommonTests
    {
        [Fact]
        public void LockHeldByAnotherProcessMeansAlreadyRunning()
        {
            string name = "mars-test-" + Guid.NewGuid().ToString("N");
            string path = Path.Combine(Path.GetTempPath(), name);
            var start = new ProcessStartInfo("python3")
            {
                Arguments = "-c \"import fcntl,sys,time; f=open(sys.argv[1],'a'); fcntl.lockf(f, fcntl.LOCK_EX); print('locked', flush=True); time.sleep(30)\" \"" + path + "\"",
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (Process child = Process.Start(start))
            {
                try
                {
                    Assert.Equal("locked", child.StandardOutput.ReadLine());
                    Assert.True(UnmanagedUtilities.IsAppAlreadyRunning(name));
                }
                finally
                {
                    child.Kill();
                    child.WaitForExit();
                    File.Delete(path);
                }
            }
        }

        [Fact]
        public void UnusedNameIsNotRunning()
        {
            string name = "mars-test-" + Guid.NewGuid().ToString("N");
            try
            {
                Assert.False(UnmanagedUtilities.IsAppAlreadyRunning(name));
            }
            finally
            {
                File.Delete(Path.Combine(Path.GetTempPath(), name));
            }
        }

        [Fact]
        public void SignalFileRaisesItsEventOnceAndIsRemoved()
        {
            string signal = Path.Combine(Path.GetTempPath(), "inPhoto2GoToForeground");
            int raised = 0;
            EventHandler handler = (sender, args) => Interlocked.Increment(ref raised);
            UnmanagedUtilities.OnGoToForeground += handler;
            UnmanagedUtilities.StartTWAINListener();
            try
            {
                File.WriteAllText(signal, "");
                for (int i = 0; i < 50 && (raised == 0 || File.Exists(signal)); i++)
                    Thread.Sleep(100);
                Thread.Sleep(600);

                Assert.Equal(1, raised);
                Assert.False(File.Exists(signal));
            }
            finally
            {
                UnmanagedUtilities.StopTWAINListener();
                UnmanagedUtilities.OnGoToForeground -= handler;
                File.Delete(signal);
            }
        }

        [Fact]
        public void EncryptedTextDecryptsToTheOriginal()
        {
            string encrypted = "pässword 1".Encrypt();

            Assert.NotEqual("pässword 1", encrypted);
            Assert.Equal("pässword 1", encrypted.Decrypt());
        }

        [Fact]
        public void EmptyTextStaysEmpty()
        {
            Assert.Equal("", "".Encrypt());
            Assert.Equal("", ((string)null).Decrypt());
        }

        [Fact]
        public void InvalidEncryptedTextDecryptsToEmpty()
        {
            Assert.Equal("", "not base64!".Decrypt());
            Assert.Equal("", Convert.ToBase64String(new byte[] { 1, 2, 3 }).Decrypt());
        }

        [Fact]
        public void ReportArchiveHoldsTheReportAndTheExistingFiles()
        {
            string folder = Path.Combine(Path.GetTempPath(), "mars-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string existing = Path.Combine(folder, "settings.config");
            File.WriteAllText(existing, "<settings />");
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
