using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Mars.Common;
using Mars.Common.Controls;
using Mars.Common.Logging;
using Mars.Common.Tools;
using Mars.inPhoto.Core.Controls;
using Mars.inPhoto.Core.Interfaces;
using Mars.inPhoto.Core.Options;
using Mars.inPhoto.Core.Properties;
using Mars.inPhoto.Voice;

namespace Mars.inPhoto.Core
{
    /// <summary>
    /// The main window's logic that does not depend on the kind of camera.
    /// </summary>
    public class MainFormController
    {
        private readonly IMainForm mainForm;
        private ApplicationMode? countdownMode;

        public MainFormController(IMainForm mainForm)
        {
            this.mainForm = mainForm;
            mainForm.FormActivated += (sender, e) => UpdateCommonStatusBar();
            mainForm.GridMenuItem.Click += OverlayMenuItemClick;
            mainForm.CrossHairMenuItem.Click += OverlayMenuItemClick;
        }

        /// <summary>
        /// Shows the shot size, the preview size and the preview scale, or nothing without a camera.
        /// </summary>
        public void UpdateCommonStatusBar()
        {
            ICommonStatusBarForm statusBar = mainForm as ICommonStatusBarForm;
            if (statusBar == null)
                return;

            if (!mainForm.IsCameraConnected)
            {
                statusBar.ShotSizeStatus.Text = "";
                statusBar.PreviewSizeStatus.Text = "";
                statusBar.PreviewScaleStatus.Text = "";
                return;
            }

            Size frame = mainForm.LastPreviewFrameSize;
            Size view = mainForm.LiveViewSize;
            // The preview is drawn fitted into the live view.
            double scale = DrawingUtils.FitScale(frame, view);

            statusBar.ShotSizeStatus.Text = String.Format("{0} x {1}", frame.Width, frame.Height);
            statusBar.PreviewSizeStatus.Text = String.Format("{0} x {1}", view.Width, view.Height);
            statusBar.PreviewScaleStatus.Text = String.Format("{0}%", Math.Round(scale * 100));
        }

        /// <summary>
        /// Location and size are stored only in the Normal state; Minimized is stored as Normal.
        /// </summary>
        public void StoreWindowProperties()
        {
            IMainFormSettings settings = mainForm.Settings;
            FormWindowState state = mainForm.WindowState;
            if (state == FormWindowState.Normal)
            {
                settings.MainFormLocation = mainForm.Location;
                settings.MainFormSize = mainForm.Size;
            }
            settings.MainFormWindowState = state == FormWindowState.Minimized ? FormWindowState.Normal : state;
        }

        /// <summary>
        /// Captures when that capture is enabled; with the voice informant, when its countdown ends.
        /// </summary>
        /// <returns>false when that capture is disabled.</returns>
        public bool CaptureImage(ApplicationMode mode)
        {
            bool enabled = mode == ApplicationMode.Twain
                               ? mainForm.IsCaptureToTwainEnabled
                               : mainForm.IsCaptureToFileEnabled;
            if (!enabled)
                return false;

            if (Settings.Default.VoiceInformant)
            {
                countdownMode = mode;
                CountdownInformant.StartCountdown(Settings.Default.CountdownSeconds);
                return true;
            }
            return mainForm.CaptureImage(mode);
        }

        /// <summary>
        /// Called once: the end of a countdown that this controller started captures in the mode
        /// remembered by CaptureImage.
        /// </summary>
        public void SubscribeToVoiceEvents()
        {
            CountdownInformant.Finished += (sender, e) =>
                                           {
                                               ApplicationMode? mode = countdownMode;
                                               countdownMode = null;
                                               if (mode.HasValue)
                                                   mainForm.CaptureImage(mode.Value);
                                           };
        }

        public void UpdateAeAf()
        {
            if (mainForm.IsUpdateAeAfEnabled)
                mainForm.UpdateAeAf();
        }

        /// <summary>
        /// Shows the Processing options once the password check passes.
        /// </summary>
        public void ConfigureImageProcessor()
        {
            if (!mainForm.CheckPassword())
                return;

            using (OptionsForm optionsForm = new OptionsForm(OptionPage.Processing))
            {
                optionsForm.ShowDialog();
            }
        }

        /// <summary>
        /// Compares the version at UpdateUrl (relative to the program's folder) with ours. At start
        /// only a newer version is shown, and a failure is only logged.
        /// </summary>
        public void CheckUpdate(bool atStart)
        {
            try
            {
                Uri uri = AppInfo.ResolveUrl(Settings.Default.UpdateUrl);
                string text;
                using (WebClient client = new WebClient())
                {
                    text = client.DownloadString(uri);
                }

                Version latest = new Version(text.Trim());
                Log.InfoFormat("Update check: latest version {0}, this version {1}", latest, AppInfo.Version);
                if (latest > new Version(AppInfo.Version))
                {
                    ShowMessage(String.Format("A newer version ({0}) of {1} is available.", latest, AppInfo.ProductName),
                                MessageBoxIcon.Information);
                }
                else if (!atStart)
                {
                    ShowMessage("You have the latest version.", MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                Log.Error("Update check failed", ex);
                if (!atStart)
                    ShowMessage("Could not check for updates: " + ex.Message, MessageBoxIcon.Error);
            }
        }

        private void OverlayMenuItemClick(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            item.Checked = !item.Checked;

            bool anyOn = IsChecked(mainForm.GridMenuItem) || IsChecked(mainForm.CrossHairMenuItem);
            mainForm.SetOverlay(anyOn ? DrawGuides : (DrawOverlay)null);
        }

        private static bool IsChecked(ToolStripItem item)
        {
            return ((ToolStripMenuItem)item).Checked;
        }

        /// <summary>
        /// The grid divides the image in thirds; the cross hair marks its centre.
        /// </summary>
        private void DrawGuides(Graphics g, Rectangle imageBounds)
        {
            if (IsChecked(mainForm.GridMenuItem))
            {
                using (Pen pen = new Pen(Color.FromArgb(160, Color.White)))
                {
                    for (int i = 1; i < 3; i++)
                    {
                        int x = imageBounds.Left + imageBounds.Width * i / 3;
                        int y = imageBounds.Top + imageBounds.Height * i / 3;
                        g.DrawLine(pen, x, imageBounds.Top, x, imageBounds.Bottom);
                        g.DrawLine(pen, imageBounds.Left, y, imageBounds.Right, y);
                    }
                }
            }

            if (IsChecked(mainForm.CrossHairMenuItem))
            {
                Point centre = new Point(imageBounds.Left + imageBounds.Width / 2,
                                         imageBounds.Top + imageBounds.Height / 2);
                int arm = Math.Min(imageBounds.Width, imageBounds.Height) / 10;
                using (Pen pen = new Pen(Color.Red))
                {
                    g.DrawLine(pen, centre.X - arm, centre.Y, centre.X + arm, centre.Y);
                    g.DrawLine(pen, centre.X, centre.Y - arm, centre.X, centre.Y + arm);
                }
            }
        }

        /// <summary>
        /// Every message box of the controller goes through here.
        /// </summary>
        private static void ShowMessage(string text, MessageBoxIcon icon)
        {
            MessageBox.Show(text, AppInfo.ProductName, MessageBoxButtons.OK, icon);
        }
    }
}
