/*
 * A modal form that shows the read-only report text with Send and Close buttons; Close ends the
 * dialog through CancelButton. Send first builds a zip in the temp folder with
 * CreateReportArchive. It then PUTs the zip with WebClient to the static ReportUrl plus the zip's
 * file name, tells the user the outcome in a message box, and deletes the zip.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Mars.Common.Logging;

namespace Mars.Common.Exeptions
{
    /// <summary>
    /// Shows an error report and sends it, zipped with its files, to ReportUrl.
    /// </summary>
    public class ErrorReportDialog : Form
    {
        private readonly ErrorReport report;

        private System.Windows.Forms.TextBox txtReport;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblInfo;

        public ErrorReportDialog(ErrorReport report)
        {
            this.report = report;
            InitializeComponent();
            txtReport.Text = report.Text;
            // the report is read, not edited, so it starts unselected
            ActiveControl = btnSend;
            // The title gets the product name in front, e.g. "Product - Error Report".
            if (!String.IsNullOrEmpty(AppInfo.ProductName))
                Text = AppInfo.ProductName + " - " + Text;
        }

        /// <summary>
        /// Where reports are uploaded (the zip's name is appended); relative to the program's folder
        /// when relative.
        /// </summary>
        public static string ReportUrl { get; set; }

        /// <summary>
        /// Zips report.txt, the report's files that exist and, when asked, the log into the temp folder.
        /// </summary>
        /// <returns>The zip's path.</returns>
        public string CreateReportArchive()
        {
            // The name comes from local time to the second, so a second archive made in the same
            // second overwrites the first one.
            string zipPath = Path.Combine(Path.GetTempPath(), "report-" + DateTime.Now.ToString("yyyyMMdd-HHmmss") + ".zip");
            // Entry names are compared case-insensitively. The first file with a given name wins,
            // and report.txt is claimed first so no attached file can replace it.
            var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            // Disposing the archive writes the zip's directory and closes the stream, so the file
            // is complete only after this block ends.
            using (var zip = new ZipArchive(new FileStream(zipPath, FileMode.Create), ZipArchiveMode.Create))
            {
                ZipArchiveEntry entry = zip.CreateEntry("report.txt");
                using (var writer = new StreamWriter(entry.Open(), Encoding.UTF8))
                    writer.Write(report.Text);
                names.Add("report.txt");

                // A copy is made, so adding the log does not change report.Files.
                var files = new List<string>(report.Files);
                if (report.AttachLogs)
                    files.Add(Log.LogFile);

                foreach (string file in files)
                {
                    string path = Path.GetFullPath(file);
                    string name = Path.GetFileName(path);
                    // Missing files and later files with an already-used name are skipped
                    // silently.
                    if (!File.Exists(path) || !names.Add(name))
                        continue;

                    // the log may be open for writing, so the file is shared while it is read
                    using (var source = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                    using (var target = zip.CreateEntry(name).Open())
                        source.CopyTo(target);
                }
            }
            return zipPath;
        }

        /// <summary>
        /// Uploads the report archive and tells the user how it went.
        /// </summary>
        public void Send()
        {
            string zipPath = null;
            try
            {
                zipPath = CreateReportArchive();
                // The file name is appended to the resolved URL's text, so ReportUrl must end with
                // a slash to act as a folder, e.g. "reports/" becomes ".../reports/report-….zip".
                var url = new Uri(AppInfo.ResolveUrl(ReportUrl) + Path.GetFileName(zipPath));
                // a file:// PUT writes the file, but only into a folder that exists
                if (url.IsFile)
                    Directory.CreateDirectory(Path.GetDirectoryName(url.LocalPath));
                using (var client = new WebClient())
                    client.UploadFile(url, "PUT", zipPath);

                Log.Info("Error report sent to " + url);
                MessageBox.Show(this, "The error report has been sent. Thank you.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                Log.Error("The error report could not be sent", ex);
                MessageBox.Show(this, "The error report could not be sent: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The zip is deleted whether the upload succeeded or failed. zipPath is still null
                // when building the archive threw.
                if (zipPath != null)
                {
                    try
                    {
                        File.Delete(zipPath);
                    }
                    catch (IOException)
                    {
                        // left in the temp folder
                    }
                }
            }
        }

        private void SendClick(object sender, EventArgs e)
        {
            // Send runs synchronously on the UI thread, so the wait cursor shows for the whole
            // upload, and finally restores the default cursor.
            Cursor = Cursors.WaitCursor;
            try
            {
                Send();
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void InitializeComponent()
        {
            this.lblInfo = new System.Windows.Forms.Label();
            this.txtReport = new System.Windows.Forms.TextBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInfo.Location = new System.Drawing.Point(12, 9);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(460, 32);
            this.lblInfo.Text = "An error report has been prepared. Send it, with the files it lists, to help us fix the problem.";
            // 
            // txtReport
            // 
            this.txtReport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtReport.Location = new System.Drawing.Point(12, 44);
            this.txtReport.Multiline = true;
            this.txtReport.Name = "txtReport";
            this.txtReport.ReadOnly = true;
            this.txtReport.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtReport.Size = new System.Drawing.Size(460, 270);
            this.txtReport.TabIndex = 0;
            this.txtReport.WordWrap = false;
            // 
            // btnSend
            // 
            this.btnSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSend.Location = new System.Drawing.Point(316, 326);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(75, 23);
            this.btnSend.TabIndex = 1;
            this.btnSend.Text = "Send";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.SendClick);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(397, 326);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // ErrorReportDialog
            // 
            this.AcceptButton = this.btnSend;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(484, 361);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.txtReport);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.btnClose);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(360, 240);
            this.Name = "ErrorReportDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Error Report";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
