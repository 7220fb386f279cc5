/*
 * Shows a live camera preview and captures frames from it to TWAIN or to a file. `SelectCamera`
 * picks a camera, either by a preset name, the last used one or a selection dialog. `SetCamera`
 * wraps it in a `Camera` and hands it to the worker, whose processor chain is built once in
 * `ConfigureWorker` when the form is first shown. `WorkerNewResult` receives each processed
 * preview frame, puts a copy on the surface, refreshes the status bar, and captures once when
 * `ShouldCapture` was set. Locked mode is kept in core settings and, as a marker prefix, in the
 * stored password, and it gates buttons and admin menus. The nested `TlcController` runs
 * time-lapse shots on a one-second UI timer and overrides some core settings while its dialog is
 * open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Mars.Common;
using Mars.Common.Controls;
using Mars.Common.Interfaces;
using Mars.Common.Logging;
using Mars.Common.Tools;
using Mars.inPhoto.Core;
using Mars.inPhoto.Core.Controls;
using Mars.inPhoto.Core.FaceDetectionConfigure;
using Mars.inPhoto.Core.Interfaces;
using Mars.inPhoto.Core.Options;
using Mars.inPhoto.Core.Processors;
using Mars.inPhoto.Core.Protection;
using Mars.inPhoto.WDM.Processors;

namespace Mars.inPhoto.WDM.Gui
{
    public partial class MainForm : Form, IMainForm, ICommonStatusBarForm
    {
        #region Static field

        /// <summary>
        /// Number of ticks in one second (10,000,000, since a tick is 100 ns). `ShowPreviewRate`
        /// compares elapsed ticks against it to decide when to publish a new rate.
        /// </summary>
        private static readonly long ticksPerSecond = TimeSpan.FromSeconds(1).Ticks;

        #endregion

        #region Private fields

        /// <summary>
        /// Created only by the mode constructor, with this form passed in; the designer constructor
        /// leaves it null. Capture, status bar refresh, update checks and storing window properties
        /// go through it.
        /// </summary>
        private readonly MainFormController mainFormController;
        /// <summary>
        /// The mode the form was started in; it is never reassigned. `ChangeAppMode` compares
        /// against it so that a form started for TWAIN closes when switched to File mode.
        /// </summary>
        private readonly ApplicationMode startedMode;
        /// <summary>
        /// Current mode. `FileExitClicked` sets it to Exit, which tells `MainForm_FormClosing` to
        /// close for real instead of hiding to the tray.
        /// </summary>
        private ApplicationMode appMode;

        /// <summary>
        /// Assigned to `mainMenu.Renderer` in the mode constructor and kept for the form's
        /// lifetime.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage",
            "CA2213:DisposableFieldsShouldBeDisposed",
            MessageId = "renderer",
            Justification = "Can't be disposed, becouse used in mainmenu")]
        private readonly WindowsVistaRenderer renderer;

        /// <summary>
        /// Both bitmaps are loaded from resources embedded next to `WindowsVistaRenderer`. They
        /// become the background images of `gradientPanel` and `statusStrip`.
        /// </summary>
        private readonly Image separatorImage;
        private readonly Image statusBarImage;

        /// <summary>
        /// Backing field for `LockedMode`. Write through the property so the interface, border and
        /// stored password stay in step.
        /// </summary>
        private bool lockedMode;
        /// <summary>
        /// Form size minus preview surface size, measured in `OnLoad`. Example: a form of 800x600
        /// with a surface of 640x480 gives 160x120. `PreviewSizeChanged` then sizes the form as
        /// this plus the wanted preview size.
        /// </summary>
        private Size sizeWithoutPlayer;
        /// <summary>
        /// The active camera, or null before selection, after an error stop, or while
        /// `StopCurrentCamera` is replacing it.
        /// </summary>
        private Camera camera;
        /// <summary>
        /// Pulls frames from the camera and runs the processors. Its `SyncRoot` is taken whenever
        /// `LastResult` is read or rotation state changes, so neither is seen half-updated.
        /// </summary>
        private readonly Worker<CameraInfo, ImageInfo> worker;
        private readonly RotateProcessor<ImageInfo> rotateProcessor;
        private readonly WdmProcessor wdmProcessor;
        private readonly DemoTextProcessor<ImageInfo> demoTextProcessor;
        private readonly ExposureControlProcessor<ImageInfo> exposureControlProcessor;

        /// <summary>
        /// `framesReceived` counts calls to `ShowPreviewRate` since the last published rate.
        /// `fpsUpdateTick` holds the UTC ticks of that publication; its zero start makes the first
        /// call publish at once.
        /// </summary>
        private int framesReceived;
        private long fpsUpdateTick;
        /// <summary>
        /// Set when a camera was found through `CameraName`. In that case a later camera error
        /// exits the application, unless time-lapse capture is running.
        /// </summary>
        private bool cameraWasPreselected;

        /// <summary>
        /// Shared core settings: lock state, tray behaviour, close-on-capture and the face
        /// detection flags read by `SetDetectorOptions`.
        /// </summary>
        private readonly inPhoto.Core.Properties.Settings coreSettings;
        /// <summary>
        /// True while a `TlcController` dialog is open. It stops a missing or failing preset camera
        /// from closing the application mid time-lapse.
        /// </summary>
        private bool isTlcRunning;
        #endregion

        #region Constructors

        /// <summary>
        /// Builds the same fields as the mode constructor but sets no mode, controller, icon or
        /// localized texts. The error flag on `Obsolete` makes any compiled call to it fail,
        /// leaving it to the designer.
        /// </summary>
        [Obsolete("Only for designer support", true)]
        public MainForm()
        {
            renderer = new WindowsVistaRenderer();
            separatorImage = new Bitmap(typeof(WindowsVistaRenderer), "Images.vertical_gradient.png");
            statusBarImage = new Bitmap(typeof(WindowsVistaRenderer), "Images.status_image.png");

            worker = new Worker<CameraInfo, ImageInfo>();
            rotateProcessor = new RotateProcessor<ImageInfo>();
            wdmProcessor = new WdmProcessor();
            demoTextProcessor = new DemoTextProcessor<ImageInfo>();
            exposureControlProcessor = new ExposureControlProcessor<ImageInfo>
                                       {
                                           Mode = ProcessorMode.PreviewOnly,
                                           IsEnabled = false
                                       };
            coreSettings = inPhoto.Core.Properties.Settings.Default;
            InitializeComponent();
        }

        /// <summary>
        /// Fields and processors are built first. After `InitializeComponent` come the localized
        /// captions, renderer, backgrounds and controller, then shortcuts, optional helper windows,
        /// event wiring and the time-lapse menu.
        /// </summary>
        public MainForm(ApplicationMode mode)
        {
            renderer = new WindowsVistaRenderer();
            separatorImage = new Bitmap(typeof(WindowsVistaRenderer), "Images.vertical_gradient.png");
            statusBarImage = new Bitmap(typeof(WindowsVistaRenderer), "Images.status_image.png");

            worker = new Worker<CameraInfo, ImageInfo>();
            rotateProcessor = new RotateProcessor<ImageInfo>();
            wdmProcessor = new WdmProcessor();
            demoTextProcessor = new DemoTextProcessor<ImageInfo>();

            // Exposure control starts disabled and touches previews only. The checkable menu item
            // wired below switches `IsEnabled` on and off.
            exposureControlProcessor = new ExposureControlProcessor<ImageInfo>
                                       {
                                           Mode = ProcessorMode.PreviewOnly,
                                           IsEnabled = false
                                       };

            coreSettings = inPhoto.Core.Properties.Settings.Default;

            // Both start equal; only `appMode` changes later.
            startedMode = mode;
            appMode = mode;

            // Controls are created inside `InitializeComponent`, so every control access below
            // must come after it.
            InitializeComponent();
            Icon = Properties.Resources.inphotoid;
            trayIcon.Icon = Icon;

            btnCaptureTWAIN.HeaderText = Properties.Resources.Main_btnCaptureTWAIN;
            btnCaptureFile.HeaderText = Properties.Resources.Main_btnCaptureFile;
            btnCameraSettings.HeaderText = Properties.Resources.Main_btnCameraSettings;
            btnCameraFormat.HeaderText = Properties.Resources.Main_btnCameraFormat;
            btnProcessingSettings.HeaderText = Properties.Resources.Main_btnProcessingSettings;
            btnUpdateAeAf.HeaderText = Properties.Resources.Main_btnUpdateAeAf;

            // The rotate buttons copy their captions from the menu items, whose text comes from
            // resources, so button and menu read the same.
            btnRotateLeft.HeaderText = mnuRotateLeft.Text;
            btnRotateRight.HeaderText = mnuRotateRight.Text;

            mainMenu.Renderer = renderer;
            gradientPanel.BackgroundImage = separatorImage;
            statusStrip.BackgroundImage = statusBarImage;
            mainFormController = new MainFormController(this);

            // Alt+* is assigned here with its own display string, next to the resource-applied
            // settings of this item.
            miViewActualSize.ShortcutKeys = Keys.Multiply | Keys.Alt;
            miViewActualSize.ShortcutKeyDisplayString = "Alt+*";

            // When the core `FaceDetectionHelper` setting is on, a `FaceDetectorConfigure` window
            // opens modelessly beside the main form.
            if (inPhoto.Core.Properties.Settings.Default.FaceDetectionHelper)
            {
                FaceDetectorConfigure faceDetectorConfigure = new FaceDetectorConfigure();
                faceDetectorConfigure.Show();
            }
            // Keeps the WDM processor's preview size and the status bar current while the window
            // is resized.
            Resize += OnResize;
            exposureControlToolStripMenuItem.CheckedChanged +=
                (s, e) => { exposureControlProcessor.IsEnabled = exposureControlToolStripMenuItem.Checked; };

            // Adds the time-lapse menu only when the registry flag read by `IsTlcEnabled` is true;
            // otherwise the item stays as the designer left it.
            ConfigureTlc();
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Explicit `IMainForm` members expose window state, location and size read-only to callers
        /// holding the interface.
        /// </summary>
        FormWindowState IMainForm.WindowState
        {
            get { return WindowState; }
        }
        Point IMainForm.Location
        {
            get { return Location; }
        }
        Size IMainForm.Size
        {
            get { return Size; }
        }
        /// <summary>
        /// Order matters in the setter: the field is written first, so `UpdateInterface` and the
        /// admin menu visibility see the new value. The lock flag is also mirrored into the stored
        /// password as a marker prefix. Example: stored "abc" becomes "[inPhoto_LOCKED_MODE]abc"
        /// when locking and "abc" again when unlocking. The `Contains` checks keep repeated sets
        /// from doubling or over-stripping the marker.
        /// </summary>
        private bool LockedMode
        {
            get { return lockedMode; }
            set
            {
                lockedMode = value;
                UpdateInterface();
                miAdminBlockParameters.Visible = !value;
                miAdminPassword.Visible = !value;
                FormBorderStyle = value ? FormBorderStyle.FixedSingle : FormBorderStyle.Sizable;
                statusStrip.SizingGrip = !value;
                MaximizeBox = !value;
                // Because of this marker, every password comparison in this class strips the
                // prefix before comparing it with user input.
                string password = LockData.Password.Decrypt();
                if (lockedMode)
                {
                    if (!password.Contains("[inPhoto_LOCKED_MODE]"))
                    {
                        password = "[inPhoto_LOCKED_MODE]" + password;
                    }
                }
                else
                {
                    if (password.Contains("[inPhoto_LOCKED_MODE]"))
                    {
                        password = password.Substring("[inPhoto_LOCKED_MODE]".Length);
                    }
                }
                LockData.Password = password.Encrypt();

                // Core settings are written only on change. Assigning the loaded value in
                // `MainForm_Shown` therefore does not save again.
                if (coreSettings.LockedMode != value)
                {
                    coreSettings.LockedMode = value;
                    coreSettings.Save();
                }
            }
        }
        /// <summary>
        /// The TWAIN capture button and menu item are enabled only in this mode.
        /// </summary>
        private bool IsTwainMode
        {
            get { return appMode == ApplicationMode.Twain; }
        }
        /// <summary>
        /// Consumed by `WorkerNewResult`: the next processed frame clears it and queues one capture
        /// on the UI thread.
        /// </summary>
        public bool ShouldCapture { get; set; }
        /// <summary>
        /// When set before `SelectCamera` runs, that camera is looked up by name without a dialog,
        /// and the name is cleared once found.
        /// </summary>
        public string CameraName { get; set; }
        public Size LiveViewSize
        {
            get { return liveViewSurface.Size; }
        }
        /// <summary>
        /// Read from the current camera, so it needs one to be set.
        /// </summary>
        public Size LastPreviewFrameSize
        {
            get { return camera.LastFrameSize; }
        }

        /// <summary>
        /// Returns this assembly's settings through the interface type.
        /// </summary>
        IMainFormSettings IMainForm.Settings
        {
            get { return Properties.Settings.Default; }
        }

        /// <summary>
        /// The grid and crosshair items are exposed as plain `ToolStripItem`s; this class attaches
        /// no Click handler to them.
        /// </summary>
        public ToolStripItem GridMenuItem
        {
            get { return gridToolStripMenuItem; }
        }

        public ToolStripItem CrossHairMenuItem
        {
            get { return crossHairToolStripMenuItem; }
        }
        #endregion Properties
        #region MainForm Event Handlers

        /// <summary>
        /// Sets the minimum preview size, measures the window chrome, derives the form's minimum
        /// size, restores location, size and state from settings, then sets the title and tray
        /// text.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            informantCountdown.Initialize();
            liveViewSurface.MinimumSize = new Size(320, 240);
            // Measured from the designer layout before any stored size is applied, so it captures
            // only the chrome around the surface.
            sizeWithoutPlayer = new Size(Width - liveViewSurface.Width, Height - liveViewSurface.Height);
            wdmProcessor.PreviewSize = liveViewSurface.Size;
            MinimumSize = sizeWithoutPlayer + liveViewSurface.MinimumSize;
            if (!Properties.Settings.Default.LastMainFormLocation.IsEmpty)
            {
                Point location = Properties.Settings.Default.LastMainFormLocation;
                // Negative saved coordinates are clamped to 0. Example: (-20, 15) becomes (0, 15).
                if (location.X < 0)
                {
                    location.X = 0;
                }
                if (location.Y < 0)
                {
                    location.Y = 0;
                }
                Location = location;
            }

            // A stored size is used only when it meets the minimum. Example: with chrome 160x120
            // plus the 320x240 surface minimum, the form minimum is 480x360, so a stored 400x500
            // is ignored.
            if (!Properties.Settings.Default.LastMainFormSize.IsEmpty &&
                Properties.Settings.Default.LastMainFormSize.Width >= MinimumSize.Width &&
                Properties.Settings.Default.LastMainFormSize.Height >= MinimumSize.Height)
            {
                Size = Properties.Settings.Default.LastMainFormSize;
            }
            // State is applied after location and size, so a restored maximized window keeps the
            // normal bounds underneath.
            WindowState = Properties.Settings.Default.MainFormWindowState;

            Text = AppInfo.ProductName;
            if (ProtectionStatus.DemoMode)
            {
                // In demo mode the suffix goes into the title, and through the next lines into the
                // tray tooltip too.
                Text += " - " + TxtRes.DemoMode;
            }

            trayIcon.Icon = Icon;
            trayIcon.Text = Text;

            mainFormController.UpdateCommonStatusBar();
        }

        /// <summary>
        /// Runs after the first display: update check, voice events, then detector options, then
        /// the processor chain, then lock state. The camera is selected last so the processors are
        /// in place before the first frame arrives.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            mainFormController.CheckUpdate(true);
            mainFormController.SubscribeToVoiceEvents();
            ActiveControl = null;
            SetDetectorOptions();
            ConfigureWorker();
            LockedMode = coreSettings.LockedMode;

            SelectCamera(true);
        }

        private void HelpAboutClick(object sender, EventArgs e)
        {
            // Modal About dialog owned by this form; disposed when it closes.
            using (var dlg = new AboutForm())
            {
                dlg.ShowDialog(this);
            }
        }

        private void HelpSendErrorReportClick(object sender, EventArgs e)
        {
            // Manual report with no exception and no log attachments, carrying only the
            // application's config files.
            var errorReport = new ErrorReport(
                            productName: AppInfo.ProductName,
                            exeption: null,
                            configFiles: new List<string>(AppInfo.ConfigFiles),
                            errorReportFiles: null,
                            attachLogs: false);
            using (var dlg = new Common.Exeptions.ErrorReportDialog(errorReport))
                dlg.ShowDialog();
        }

        /// <summary>
        /// Setting Exit before `Close` makes `MainForm_FormClosing` skip hiding to the tray and
        /// shut down instead.
        /// </summary>
        private void FileExitClicked(object sender, EventArgs e)
        {
            appMode = ApplicationMode.Exit;
            Close();
        }

        /// <summary>
        /// Closes other than by the user only notify DS close and skip saving. A user close with
        /// `HideToTray` on, and not an explicit exit, is cancelled and the form hides, and
        /// `MainFormVisibleChanged` then stops the camera. Otherwise settings are saved and the
        /// camera is detached and disposed.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.UserClosing)
            {
                Mars.Common.Tools.UnmanagedUtilities.NotifyDSClose();
                return;
            }

            if (coreSettings.HideToTray && appMode != ApplicationMode.Exit)
            {
                e.Cancel = true;
                trayIcon.Visible = true;
                Hide();
                return;
            }
            SaveSettings();

            if (worker != null)
            {
                // Detaching from the worker first means the worker stops using the camera before
                // it is stopped and disposed.
                worker.SetCamera(null);
            }

            if (camera != null)
            {
                camera.Stop();
                camera.Dispose();
            }

            Mars.Common.Tools.UnmanagedUtilities.NotifyDSClose();
        }

        #endregion MainForm Event Handlers

        #region Public Methods

        private void SaveSettings()
        {
            // The controller writes window position and size into settings before they are
            // persisted.
            mainFormController.StoreWindowProperties();
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Restores this assembly's settings to their defaults and persists them; core settings are
        /// untouched.
        /// </summary>
        public static void ResetOptions()
        {
            Properties.Settings.Default.Reset();
            Properties.Settings.Default.Save();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Processors are added in this order: rotation (previews only, restored from the last
        /// rotation), demo text (shots only, demo mode only), WDM, then exposure control.
        /// `NewResult` is subscribed at the end.
        /// </summary>
        private void ConfigureWorker()
        {
            // rotate processor
            rotateProcessor.RotateFlip = Properties.Settings.Default.LastRotation;
            rotateProcessor.Mode = ProcessorMode.PreviewOnly;
            worker.AddProcessor(rotateProcessor);

            // demo text processor
            if (ProtectionStatus.DemoMode)
            {
                demoTextProcessor.Mode = ProcessorMode.ShotOnly;
                demoTextProcessor.Text = String.Format(TxtRes.DemoText, AppInfo.ProductName);
                worker.AddProcessor(demoTextProcessor);
            }

            worker.AddProcessor(wdmProcessor);
            worker.AddProcessor(exposureControlProcessor);

            worker.NewResult += WorkerNewResult;
        }

        /// <summary>
        /// The surface gets its own clone of the frame. Status updates are marshalled with
        /// `SafeInvoke`. `ShouldCapture` is cleared before the capture is queued, so later frames
        /// do not capture again. This path calls this form's `CaptureImage` with the current
        /// `appMode`.
        /// </summary>
        private void WorkerNewResult(Bitmap previewframe, ImageInfoBase imageInfo)
        {
            liveViewSurface.Image = (Bitmap)previewframe.Clone();
            this.SafeInvoke(() =>
                                {
                                    mainFormController.UpdateCommonStatusBar();
                                    ShowPreviewRate();
                                });

            if (ShouldCapture)
            {
                ShouldCapture = false;
                this.SafeInvoke(() => CaptureImage(appMode));
            }
        }

        private void OnResize(object sender, EventArgs e)
        {
            // Keeps the WDM processor's preview size equal to the surface, which docking may
            // change on resize.
            wdmProcessor.PreviewSize = liveViewSurface.Size;
            mainFormController.UpdateCommonStatusBar();
        }

        /// <summary>
        /// The camera is paused for the length of a drag resize. `OnResizeEnd` stores the final
        /// window properties and resumes it.
        /// </summary>
        private void OnResizeBegin(object sender, EventArgs e)
        {
            if (camera != null)
                camera.Paused = true;
        }

        private void OnResizeEnd(object sender, EventArgs e)
        {
            mainFormController.StoreWindowProperties();
            if (camera != null)
                camera.Paused = false;
        }

        /// <summary>
        /// Shared with the tray icon double-click. The item is enabled only while the form is
        /// hidden, so a visible form is not shown again.
        /// </summary>
        private void RestoreToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (restoreToolStripMenuItem.Enabled)
            {
                Show();
            }
        }

        /// <summary>
        /// The restore item and tray icon are active only while the form is hidden. Hiding stops
        /// the camera and notifies DS close; showing starts it again.
        /// </summary>
        private void MainFormVisibleChanged(object sender, EventArgs e)
        {
            restoreToolStripMenuItem.Enabled = !Visible;
            trayIcon.Visible = restoreToolStripMenuItem.Enabled;

            if (!Visible)
            {
                if (camera != null)
                    camera.Stop();
                Mars.Common.Tools.UnmanagedUtilities.NotifyDSClose();
            }
            else
            {
                if (camera != null)
                    camera.Start();
            }
        }

        private void FileOptionsClicked(object sender, EventArgs e)
        {
            // Detector options are re-read only when the dialog returns OK.
            using (OptionsForm optionsForm = new OptionsForm(OptionPage.All))
            {
                if (optionsForm.ShowDialog(this) != DialogResult.OK)
                    return;

                SetDetectorOptions();
            }
        }

        private void CameraSelectClicked(object sender, EventArgs e)
        {
            // Focus is cleared in `finally`, so it happens even if selection throws.
            try
            {
                SelectCamera(false);
            }
            finally
            {
                ActiveControl = null;
            }
        }

        private void CameraSettingsClicked(object sender, EventArgs e)
        {
            // The camera's own property page, parented to this window. It needs a selected camera.
            camera.DisplayPropertyPage(Handle);
        }

        private void CameraFormatClicked(object sender, EventArgs e)
        {
            // Property page of the camera's output pin, with the same parent window and the same
            // need for a camera.
            camera.DisplayPinPropertyPage(Handle);
        }

        private void CaptureToTwainClick(object sender, EventArgs e)
        {
                // TWAIN capture passes the current mode, while the file button always forces File.
                mainFormController.CaptureImage(appMode);
        }

        private void CaptureToFileClick(object sender, EventArgs e)
        {
            mainFormController.CaptureImage(ApplicationMode.File);
        }

        private void UpdateAeAfClick(object sender, EventArgs e)
        {
            // Forwarded to the controller, which in turn uses this form's `IMainForm` members.
            mainFormController.UpdateAeAf();
        }

        private void ProcessingSettingsClick(object sender, EventArgs e)
        {
            // Detector options are re-read afterwards so that face flag changes made in the dialog
            // take effect on the WDM processor.
            mainFormController.ConfigureImageProcessor();
            SetDetectorOptions();
        }

        /// <summary>
        /// Acts only in locked mode. It closes the drop-down, asks for the password and compares it
        /// with the stored one minus the lock marker. A match unlocks and reopens the menu; a
        /// mismatch keeps the lock and shows an error; Cancel leaves everything as is.
        /// </summary>
        private void AdminClick(object sender, EventArgs e)
        {
            if (!LockedMode)
                return;

            miAdmin.HideDropDown();
            using (var fp = new FormPassword())
            {
                fp.SetPasswordMode(false, LockData.Password.Decrypt());
                if (fp.ShowDialog() != DialogResult.OK)
                    return;

                string password = LockData.Password.Decrypt();
                if (password.Contains("[inPhoto_LOCKED_MODE]"))
                    password = password.Substring("[inPhoto_LOCKED_MODE]".Length);

                // Assigning the property even when staying locked reruns the whole setter, so the
                // interface and the marker are refreshed.
                LockedMode = password != fp.Password;
                if (LockedMode)
                {
                    ShowMessage(Properties.Resources.Main_WrongPassword, MessageBoxIcon.Error);
                    return;
                }

                miAdmin.ShowDropDown();
            }
        }

        /// <summary>
        /// Locks at once when a password already exists. Otherwise it asks for a non-empty new
        /// password, stores it unmarked and unlocks, then rechecks and locks if a password now
        /// exists. Example: with no password, entering "x" stores "x", then the recheck locks and
        /// stores it with the marker. Cancelling leaves no password and the form unlocked.
        /// </summary>
        private void AdminBlockParametersClick(object sender, EventArgs e)
        {

            string password = LockData.Password.Decrypt();
            if (password.Contains("[inPhoto_LOCKED_MODE]"))
                password = password.Substring("[inPhoto_LOCKED_MODE]".Length);

            if (!string.IsNullOrEmpty(password))
            {
                LockedMode = true;
                return;
            }
            using (var fp = new FormPassword())
            {
                fp.SetPasswordMode(true, LockData.Password.Decrypt());
                fp.AllowEmptyPassword = false;

                if (fp.ShowDialog() == DialogResult.OK)
                {
                    LockData.Password = fp.Password.Encrypt();
                    LockedMode = false;
                }
            }

            password = LockData.Password.Decrypt();

            if (password.Contains("[inPhoto_LOCKED_MODE]"))
                password = password.Substring("[inPhoto_LOCKED_MODE]".Length);

            if (!string.IsNullOrEmpty(password))
            {
                LockedMode = true;

            }
        }

        /// <summary>
        /// Stores the new password, then unlocks through the setter, which strips the marker if
        /// present.
        /// </summary>
        private void AdminPasswordClick(object sender, EventArgs e)
        {
            using (var fp = new FormPassword())
            {
                fp.SetPasswordMode(true, LockData.Password.Decrypt());
                if (fp.ShowDialog() == DialogResult.OK)
                {
                    LockData.Password = fp.Password.Encrypt();
                    LockedMode = false;
                }
            }
        }

        private void CheckForUpdatesClick(object sender, EventArgs e)
        {
            mainFormController.CheckUpdate(false);
        }

        private void SetDetectorOptions()
        {
            // The WDM processor runs only when face detection, face tracking and image processing
            // are all enabled in core settings.
            wdmProcessor.FaceTrackingSpeed = coreSettings.FaceTrackingSpeed;
            wdmProcessor.IsEnabled = coreSettings.EnableFaceDetection &&
                coreSettings.EnableFaceTracking && coreSettings.EnableImageProcessing;
        }

        /// <summary>
        /// With `CameraName` set, a failed lookup exits the application (unless time-lapse is
        /// running) and returns. A successful lookup clears the name and marks the camera
        /// preselected. Otherwise the loop below chooses a camera. Returning without a selection
        /// leaves the current camera unchanged.
        /// </summary>
        private void SelectCamera(bool isStart)
        {
            // try to find camera by name (without show select dialog)
            CameraController cameraController = new CameraController();
            CameraInfo cameraInfo = null;
            if (!String.IsNullOrEmpty(CameraName))
            {
                cameraInfo = (CameraInfo)cameraController.FindCameraByName(CameraName);
                if (cameraInfo == null)
                {
                    if (!isTlcRunning)
                        FileExitClicked(this, EventArgs.Empty);
                    return;
                }
                CameraName = "";
                cameraWasPreselected = true;
            }

            while (cameraInfo == null)
            {
                DialogResult result;
                var cameraList = cameraController.CameraList;
                var camCount = cameraList.Count;
                // Zero cameras: Yes retries with a fresh list, No returns. At start with more than
                // one camera, the last used camera is taken, or the first one if it is gone. On a
                // user request the dialog opens on the current camera. A single camera is taken
                // either way; on a user request the dialog is still shown, but the result is that
                // camera.
                switch (camCount)
                {
                    case 0:
                        result = MessageBox.Show(this, Properties.Resources.Main_NoCamera, Text, MessageBoxButtons.YesNo,
                                                 MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                        if (result != DialogResult.Yes)
                                return;
                        continue;

                    default:
                        if (camCount > 1 || !isStart)
                        {
                            string camName = Properties.Settings.Default.LastCameraName;
                            if (isStart)
                            {
                                cameraInfo = (CameraInfo)(cameraController.FindCameraByName(camName) ?? cameraList[0]);
                            }
                            else
                            {
                                if (camera != null)
                                    camName = camera.DisplayName;
                                using (var cameraSelectForm = new CameraSelectForm())
                                {
                                    cameraSelectForm.SetController(cameraController, camName);
                                    result = cameraSelectForm.ShowDialog(this);
                                    if (result != DialogResult.OK)
                                        return;
                                    cameraInfo = cameraSelectForm.SelectedCameraInfo as CameraInfo;
                                }
                            }
                        }

                        if (camCount == 1)
                            cameraInfo = cameraList[0] as CameraInfo;
                        break;
                }
            }
            SetCamera(cameraInfo);
        }

        /// <summary>
        /// Any previous camera is stopped before the new one is built. The stored frame size and
        /// bit depth are applied only when present. Events are subscribed before `Init` and
        /// `Start`, so a quick `PlayingStarted` is not missed. The camera name and window
        /// properties are saved before streaming starts.
        /// </summary>
        private void SetCamera(CameraInfo cameraInfo)
        {
            StopCurrentCamera();

            camera = new Camera
                       {
                           CameraCheckInterval = Properties.Settings.Default.CameraCheckInterval
                       };
            if (!Properties.Settings.Default.LastFrameSize.IsEmpty)
                camera.DesiredFrameSize = Properties.Settings.Default.LastFrameSize;
            if (Properties.Settings.Default.LastBpp > 0)
                camera.DesiredBpp = Properties.Settings.Default.LastBpp;
            camera.PlayingStarted += CameraOnPlayingStarted;
            camera.PlayingFinished += CameraOnPlayingFinished;

            camera.Init(cameraInfo);
            worker.SetCamera(camera);

            statusLabel.Text = Properties.Resources.Main_ConnectedTo + " " + cameraInfo.DisplayName;
            Properties.Settings.Default.LastCameraName = cameraInfo.DisplayName;
            SaveSettings();

            camera.Start();
        }

        /// <summary>
        /// Called when playing finished.
        /// </summary>
        /// <param name="sender">Camera instance.</param>
        /// <param name="error">The error (null if playback was successful)</param>
        private void CameraOnPlayingFinished(Mars.Common.Interfaces.ICamera<CameraInfo, ImageInfo> sender, Exception error)
        {
            // On error the work runs on the UI thread: log, stop the camera and blank the preview.
            // A preset camera then exits the application unless time-lapse is running. The
            // interface is refreshed after both failed and normal ends.
            if (error != null)
            {
                this.SafeInvoke(
                    () =>
                    {
                    string message = string.Format("Camera error: {0}", error.Message);
                    Log.Error(message);

                    StopCurrentCamera();
                    liveViewSurface.Image = null;
                    if (cameraWasPreselected && !isTlcRunning)
                        this.SafeInvoke(() => FileExitClicked(this, EventArgs.Empty));
                }
                );
            }
            UpdateInterface();
        }

        /// <summary>
        /// Events are unsubscribed before `Dispose`, so the old camera cannot call back into this
        /// form. The worker is detached and the status text reset even when no camera was set.
        /// </summary>
        private void StopCurrentCamera()
        {
            // stop passive camera
            if (camera != null)
            {
                camera.Stop();

                // unsubscribe from old camera events
                camera.PlayingStarted -= CameraOnPlayingStarted;
                camera.PlayingFinished -= CameraOnPlayingFinished;

                camera.Dispose();
                camera = null;
            }
            worker.SetCamera(null);
            statusLabel.Text = inPhoto.Core.Properties.Resources.StatusBar_NoCameraToolTip;
        }

        private void CameraOnPlayingStarted(Mars.Common.Interfaces.ICamera<CameraInfo, ImageInfo> sender)
        {
            // The actual frame size and bit depth are kept in memory and become the desired values
            // for the next `SetCamera`. They are written to disk on the next settings save.
            Properties.Settings.Default.LastFrameSize = camera.LastFrameSize;
            Properties.Settings.Default.LastBpp = camera.LastBpp;
            UpdateInterface();
        }

        public bool IsCameraConnected
        {
            get { return (camera != null && camera.IsRunning); }
        }
        /// <summary>
        /// Marshalled through `SafeInvoke` because camera events can call this from outside the UI
        /// thread.
        /// </summary>
        private void UpdateInterface()
        {
            this.SafeInvoke(() =>
                                {
                                    UpdateInterface(IsCameraConnected);
                                    UpdateStatusBar();
                                });
        }

        /// <summary>
        /// TWAIN capture also needs TWAIN mode; file capture, camera settings and format also need
        /// the form unlocked; AE/AF, rotation and time-lapse need only `enabled`. Menu items copy
        /// their button. Example: locked, connected, TWAIN mode: TWAIN capture and AE/AF stay on,
        /// while file capture, settings and format are off.
        /// </summary>
        public void UpdateInterface(bool enabled)
        {
            btnCaptureTWAIN.Enabled = enabled && IsTwainMode;
            btnCaptureFile.Enabled = enabled && !LockedMode;
            btnCameraSettings.Enabled = enabled && !LockedMode;
            btnCameraFormat.Enabled = enabled && !LockedMode;
            btnUpdateAeAf.Enabled = enabled;
            btnRotateLeft.Enabled = enabled;
            btnRotateRight.Enabled = enabled;

            miViewCameraSettings.Enabled = btnCameraSettings.Enabled;
            miCameraCaptureTWAIN.Enabled = btnCaptureTWAIN.Enabled;
            miCameraCaptureFile.Enabled = btnCaptureFile.Enabled;

            mnuRotateLeft.Enabled = btnRotateLeft.Enabled;
            mnuRotateRight.Enabled = btnRotateRight.Enabled;
            mnuRotationReset.Enabled = enabled;

            miTimeLapseCapture.Enabled = enabled;
        }

        private void UpdateStatusBar()
        {
            // The connected camera's text set by `SetCamera` is left in place; only the
            // disconnected case overwrites the label here.
            if (!IsCameraConnected)
            {
                statusLabel.Text = inPhoto.Core.Properties.Resources.StatusBar_NoCameraToolTip;
            }
            mainFormController.UpdateCommonStatusBar();
            ShowPreviewRate();
        }

        /// <summary>
        /// Counts calls, and once more than a second has passed since the last update, shows the
        /// count and restarts it. Example: 25 calls within 1.04 s shows 25. The status bar path
        /// also calls it, so the count covers those calls too.
        /// </summary>
        private void ShowPreviewRate()
        {
            framesReceived++;
            long now = DateTime.UtcNow.Ticks;
            if (now - fpsUpdateTick > ticksPerSecond)
            {
                if (IsCameraConnected)
                {
                    previewRateStatusLabel.Text = String.Format(Properties.Resources.MainForm_PreviewRate, framesReceived);
                    previewRateStatusLabel.ToolTipText = String.Format(Properties.Resources.MainForm_PreviewRateToolTip,
                                                                       framesReceived);
                }
                else
                {
                    // Without a camera the rate text is formatted with an empty string and the
                    // tooltip reports no camera.
                    previewRateStatusLabel.Text = String.Format(Properties.Resources.MainForm_PreviewRate, "");
                    previewRateStatusLabel.ToolTipText = inPhoto.Core.Properties.Resources.StatusBar_NoCameraToolTip;
                }
                fpsUpdateTick = now;
                framesReceived = 0;
            }
        }

        /// <summary>
        /// TWAIN capture is enabled only in TWAIN mode with a running camera. A form started for
        /// TWAIN and switched to File closes.
        /// </summary>
        internal void ChangeAppMode(ApplicationMode newMode)
        {
            appMode = newMode;
            bool enabled = IsTwainMode && camera != null && camera.IsRunning;
            miCameraCaptureTWAIN.Enabled = btnCaptureTWAIN.Enabled = enabled;
            if (startedMode == ApplicationMode.Twain && appMode == ApplicationMode.File)
            {
                Close();
            }
        }

        private static void ShowMessage(string message, MessageBoxIcon type)
        {
            // Question gets a warning caption with Yes/No; Error gets an error caption with OK;
            // any other icon gets an info caption with OK. The dialog result is not returned.
            MessageBoxButtons buttons;
            string caption;
            switch (type)
            {
                case MessageBoxIcon.Question:
                    caption = Properties.Resources.Common_Warning;
                    buttons = MessageBoxButtons.YesNo;
                    break;
                case MessageBoxIcon.Error:
                    caption = Properties.Resources.Common_Error;
                    buttons = MessageBoxButtons.OK;
                    break;
                default:
                    caption = Properties.Resources.Common_Info;
                    buttons = MessageBoxButtons.OK;
                    break;
            }
            MessageBox.Show(message, caption, buttons, type);
        }
        #endregion
        #region IMainForm Members

        /// <summary>
        /// Raised from `OnActivated` after the base handling.
        /// </summary>
        public event EventHandler FormActivated;

        public bool IsCaptureToTwainEnabled
        {
            // Mirrors the button, which `UpdateInterface` and `ChangeAppMode` keep current.
            get { return btnCaptureTWAIN.Enabled; }
        }

        /// <summary>
        /// Read from the menu item, which UpdateInterface keeps equal to the button: under Mono a
        /// modal dialog such as the time-lapse window disables the whole form, button included.
        /// </summary>
        public bool IsCaptureToFileEnabled
        {
            get { return miCameraCaptureFile.Enabled; }
        }

        public bool IsUpdateAeAfEnabled
        {
            // Mirrors the AE/AF button's enabled state.
            get { return btnUpdateAeAf.Enabled; }
        }
        /// <summary>
        /// Checks whether or not a password is required to use camera <see cref="LockedMode"/>, if a password
        /// is required prompt the user to enter it.
        /// </summary>
        /// <returns>true if the user can use the camera, false otherwise.</returns>
        public bool CheckPassword()
        {
            // Unlocked: returns true without a prompt. Locked: Cancel or a wrong password returns
            // false, the latter after an error message. The right password returns true. The lock
            // state itself is not changed.
            bool result = LockedMode;
            if (result)
            {
                using (var fp = new FormPassword())
                {
                    fp.SetPasswordMode(false, LockData.Password.Decrypt());
                    if (fp.ShowDialog() == DialogResult.OK)
                    {
                        string password = LockData.Password.Decrypt();

                        if (password.Contains("[inPhoto_LOCKED_MODE]"))
                            password = password.Substring("[inPhoto_LOCKED_MODE]".Length);

                        if (password != fp.Password)
                        {
                            ShowMessage(Properties.Resources.Main_WrongPassword, MessageBoxIcon.Error);
                        }
                        else
                        {
                            result = false;
                        }
                    }
                }
            }
            return !result;
        }

        public void SetStatusText(string text)
        {
            // Overwrites the connection text until the next `SetCamera`, `StopCurrentCamera` or
            // disconnected status update.
            statusLabel.Text = text;
        }

        /// <summary>
        /// Capture current image.
        /// </summary>
        /// <param name="mode">Capture TWAIN or file.</param>
        public bool CaptureImage(ApplicationMode mode)
        {
            Bitmap currentFrame;
            string tempFilename;

            // The last source frame is cloned under the worker's lock so it cannot be replaced
            // mid-copy. With no frame yet, nothing is captured.
            lock (worker.SyncRoot)
            {
                if (worker.LastResult == null || worker.LastResult.Source == null)
                {
                    return true;
                }
                currentFrame = (Bitmap) worker.LastResult.Source.Clone();
            }

            // The temp directory is created on demand, and each capture gets a fresh random file
            // name in it.
            if (!Directory.Exists(AppInfo.TempDir))
                Directory.CreateDirectory(AppInfo.TempDir);

            tempFilename = Path.Combine(AppInfo.TempDir, Path.GetRandomFileName());
            currentFrame.Save(tempFilename);
            currentFrame.Dispose();

            // The worker is handed the file path, the mode and this form. Close-on-capture applies
            // only when processing succeeds; time-lapse turns that setting off while it runs.
            bool success = worker.ProcessCaptured(tempFilename, mode, this);
            if (!success)
                return true;
            
            if (coreSettings.CloseOnCapture)
                Close();
            
            return true;
        }

        public void UpdateAeAf()
        {
            // The camera is looked up by its display name before `StopCurrentCamera` clears the
            // field, then rebuilt through `SetCamera`, which reapplies the stored frame size and
            // restarts streaming.
            CameraInfo cameraInfo = (CameraInfo) new CameraController().FindCameraByName(camera.DisplayName);
            StopCurrentCamera();
            SetCamera(cameraInfo);
        }

        public void SetOverlay(DrawOverlay overlay)
        {
            // Passed straight to the preview surface.
            liveViewSurface.SetOverlay(overlay);
        }
        #endregion

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // The handler is copied to a local first, so an unsubscribe between the check and the
            // call cannot leave it null.
            var handler = FormActivated;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// The item's Tag holds a percentage string. Example: "150" becomes 1.5, so the last frame
        /// size is scaled by 1.5 and the form is resized to the chrome plus that size. Nothing
        /// happens without a camera.
        /// </summary>
        private void ChangeSizeClick(object sender, EventArgs e)
        {
            ToolStripItem item = sender as ToolStripItem;
            if (item == null || camera == null)
                return;

            double size = double.Parse((string)item.Tag) / 100.0;
            Size newSize = DrawingUtils.Scale(camera.LastFrameSize, size);
            PreviewSizeChanged(newSize);
        }

        private void PreviewSizeChanged(Size newSize)
        {
            // Leaves the maximized state first; a maximized form would not take the new size.
            if (WindowState == FormWindowState.Maximized)
                WindowState = FormWindowState.Normal;
            Size = sizeWithoutPlayer + newSize;
        }

        private void RotateRightClick(object sender, EventArgs e)
        {
            // Under the worker's lock, the WDM processor's held result is discarded and the
            // orientation changed in one step. The rotation is stored in settings in memory and
            // persisted with the next save.
            lock (worker.SyncRoot)
            {
                wdmProcessor.ResetResult();
                rotateProcessor.RotateRight();
                Properties.Settings.Default.LastRotation = rotateProcessor.RotateFlip;
            }

        }

        private void RotateLeftClick(object sender, EventArgs e)
        {
            // Same locked sequence as rotating right, in the other direction.
            lock (worker.SyncRoot)
            {
                wdmProcessor.ResetResult();
                rotateProcessor.RotateLeft();
                Properties.Settings.Default.LastRotation = rotateProcessor.RotateFlip;
            }
        }

        private void RotationResetClick(object sender, EventArgs e)
        {
            // Returns to the unrotated state with the same locking and storing.
            lock (worker.SyncRoot)
            {
                wdmProcessor.ResetResult();
                rotateProcessor.ResetRotation();
                Properties.Settings.Default.LastRotation = rotateProcessor.RotateFlip;
            }
        }
        #region ICommonStatusBarForm members
        /// <summary>
        /// Status bar items exposed through `ICommonStatusBarForm` for the controller's common
        /// status updates.
        /// </summary>
        public ToolStripItem ShotSizeStatus
        {
            get { return shotSizeStatusLabel; }
        }
        public ToolStripItem PreviewSizeStatus
        {
            get { return previewSizeStatusLabel; }
        }
        public ToolStripItem PreviewScaleStatus
        {
            get { return previewScaleStatusLabel; }
        }
        #endregion
        private void ConfigureTlc()
        {
            // Nothing changes when the flag is off or unreadable as true.
            if (!IsTlcEnabled())
                return;

            AddTlcMenuItem();
        }

        private static bool IsTlcEnabled()
        {
            // Reads the "TLCEnabled" value under the application's root key. A missing key gives
            // false and a missing value defaults to "False". `Boolean.Parse` accepts "True" or
            // "False" in any case and throws `FormatException` on other text.
            using (var key = AppInfo.OpenAppRootKey())
            {
                if (key == null)
                {
                    return false;
                }
                string valueString = (string)key.GetValue("TLCEnabled", "False");
                return Boolean.Parse(valueString);
            }
        }

        private void AddTlcMenuItem()
        {
            // Makes the hidden item visible and attaches the handler; each click creates a new
            // controller.
            this.miTimeLapseCapture.Visible = true;
            this.miTimeLapseCapture.Click +=
                (s, e) => this.ShowTlcView();
        }

        private void ShowTlcView()
        {
            var controller = new TlcController(this);
            controller.ShowView();
        }
        #region TLC

        /// <summary>
        /// Time-lapse capture driven by a dialog. It overrides some core settings while open,
        /// shoots when a one-second UI timer passes the scheduled time, and restores the settings
        /// when the dialog closes.
        /// </summary>
        class TlcController
        {
            private readonly MainForm mainForm;

            /// <summary>
            /// A Windows Forms timer ticks on the UI thread, so captures run there as well.
            /// </summary>
            private readonly System.Windows.Forms.Timer timer;
            private TimeLapseCaptureForm form;

            /// <summary>
            /// `shotsDone` counts successful shots since the last stop. `nextShotTime` is null
            /// while stopped. `shotInterval` is taken from the form when started.
            /// </summary>
            private int shotsDone;
            private DateTime? nextShotTime;
            private TimeSpan shotInterval;

            /// <summary>
            /// Running means shooting; pausing keeps the schedule but shoots nothing. `isCapturing`
            /// blocks a second capture during one in progress.
            /// </summary>
            private bool isRunning;
            private bool isPausing;
            private bool isCapturing;

            /// <summary>
            /// Values saved by `RememberSettings` and written back by `RestoreSettings`.
            /// </summary>
            bool askBeforeSave;
            bool closeOnCapture;
            bool hideToTray;
            bool overwriteExisting;
            int imageProcessingMode;
            /// <summary>
            /// Camera at the time the dialog opened. `Capture` reconnects to it by name if the main
            /// form has lost its camera.
            /// </summary>
            private string cameraName;

            public TlcController(MainForm mainForm)
            {
                this.mainForm = mainForm;
                this.timer = new System.Windows.Forms.Timer();
                this.timer.Tick +=
                    (sender, args) => this.TimerTick();
            }

            /// <summary>
            /// Needs a current camera, because its name is read first. Settings are overridden
            /// before the modal dialog opens. `ViewClosed` restores them while it closes, and the
            /// form and timer are disposed after `ShowDialog` returns.
            /// </summary>
            internal void ShowView()
            {
                mainForm.isTlcRunning = true;
                this.cameraName = this.mainForm.camera.DisplayName;
                this.RememberSettings();
                this.ChangeSettings();

                form = new TimeLapseCaptureForm();
                form.StartButtonPressed += this.StartClicked;
                form.CancelButtonPressed += this.CancelClicked;
                form.Closed += this.ViewClosed;
                form.Interval = Properties.Settings.Default.TlcInterval;
                form.ShowDialog();
                form.Dispose();
                this.timer.Dispose();
            }

            private void RememberSettings()
            {
                askBeforeSave = inPhoto.Core.Properties.Settings.Default.AskBeforeSave;
                closeOnCapture = inPhoto.Core.Properties.Settings.Default.CloseOnCapture;
                hideToTray = inPhoto.Core.Properties.Settings.Default.HideToTray;
                overwriteExisting = inPhoto.Core.Properties.Settings.Default.OverwriteExistingImage;
                imageProcessingMode = inPhoto.Core.Properties.Settings.Default.ProcessingWindowMode;
            }

            /// <summary>
            /// Turns off prompts, close-on-capture and tray hiding, allows overwriting, and selects
            /// manual processing mode, so unattended shots never stop the run. These changes are
            /// not saved; `RestoreSettings` saves only the original values.
            /// </summary>
            private void ChangeSettings()
            {
                inPhoto.Core.Properties.Settings.Default.AskBeforeSave = false;
                inPhoto.Core.Properties.Settings.Default.CloseOnCapture = false;
                inPhoto.Core.Properties.Settings.Default.HideToTray = false;
                inPhoto.Core.Properties.Settings.Default.OverwriteExistingImage = true;
                inPhoto.Core.Properties.Settings.Default.ProcessingWindowMode = (int)
                    ImageProcessingMode.Manual;
                
            }

            private void RestoreSettings()
            {
                inPhoto.Core.Properties.Settings.Default.AskBeforeSave = askBeforeSave;
                inPhoto.Core.Properties.Settings.Default.CloseOnCapture = closeOnCapture;
                inPhoto.Core.Properties.Settings.Default.HideToTray = hideToTray;
                inPhoto.Core.Properties.Settings.Default.OverwriteExistingImage = overwriteExisting;
                inPhoto.Core.Properties.Settings.Default.ProcessingWindowMode = imageProcessingMode;

                inPhoto.Core.Properties.Settings.Default.Save();
            }

            /// <summary>
            /// Stops an active or paused run before restoring settings and clearing the main form's
            /// flag.
            /// </summary>
            private void ViewClosed(object sender, EventArgs e)
            {
                if (isRunning || isPausing) {
                    this.Stop();
                }
                this.RestoreSettings();
                mainForm.isTlcRunning = false;

            }

            /// <summary>
            /// Toggles the same button: running pauses; idle or paused starts. A start from pause
            /// keeps the shot count but schedules a fresh interval.
            /// </summary>
            private void StartClicked(object sender, EventArgs e)
            {
                if (isRunning) {
                    Pause();
                }
                else {
                    Start();
                }
            }

            private void Start()
            {
                // The interval is saved for the next session, then converted from seconds.
                // Example: 10 gives a first shot at the first one-second tick on or after 10 s
                // from now.
                Properties.Settings.Default.TlcInterval = form.Interval;
                Properties.Settings.Default.Save();
                isRunning = true;
                isPausing = false;
                form.SetStartButtonText("Pause");
                form.SetCancelButtonText("Stop");
                this.shotInterval = TimeSpan.FromSeconds(form.Interval);
                this.UpdateNextShotTime();
                this.UpdateUi();
                timer.Interval = (int)TimeSpan.FromSeconds(1).TotalMilliseconds;
                timer.Start();
            }

            private void Pause()
            {
                // The timer keeps ticking and updating the UI, but `ShouldShot` and the countdown
                // both require `isRunning`.
                isRunning = false;
                isPausing = true;
                form.SetStartButtonText("Continue");
            }

            private void CancelClicked(object sender, EventArgs e)
            {
                // Stops an active or paused run; when idle, closes the dialog instead.
                if (isRunning || isPausing) {
                    Stop();
                }
                else {
                    form.Close();
                }
            }
            private void Stop()
            {
                // The count and schedule are cleared before the UI refresh, so the dialog shows
                // zero shots and no countdown.
                timer.Stop();
                this.shotsDone = 0;
                this.nextShotTime = null;
                this.UpdateUi();
                form.SetStartButtonText("Start");
                form.SetCancelButtonText("Cancel");
                isRunning = isPausing = timer.Enabled = false;
            }

            private void UpdateUi()
            {
                // Called by every tick and by start and stop, so the dialog stays current.
                form.SetShotsDone(shotsDone);
                form.SetTimeToNextShot(GetTimeToNextShot());
            }

            private int? GetTimeToNextShot()
            {
                // Rounds to one decimal, then the int cast truncates. Example: 4.96 s rounds to
                // 5.0 and shows 5, while 4.94 s rounds to 4.9 and shows 4.
                if (!isRunning || !nextShotTime.HasValue)
                    return null;

                return (int) Math.Round((nextShotTime.Value - DateTime.Now).TotalSeconds, 1);
            }

            private bool ShouldShot
            {
                // A null `nextShotTime` makes the lifted comparison false, so nothing is shot
                // before a schedule exists.
                get { return ((DateTime.Now >= nextShotTime) && isRunning); }
            }

            private void UpdateNextShotTime()
            {
                // Measured from now rather than from the previous slot, so capture time lengthens
                // the gap between shots. 500 ms more is added only when called during a capture,
                // which is the re-entry path of `Capture`.
                this.nextShotTime = DateTime.Now + this.shotInterval;

                if (isCapturing)
                {
                    this.nextShotTime = this.nextShotTime.Value.AddMilliseconds(500);
                }
            }

            private void TimerTick()
            {
                // Shoots when due, then refreshes the count and countdown on every tick.
                if (ShouldShot)
                    Capture();

                UpdateUi();
            }

            private void Capture()
            {
                // A tick arriving during a capture only reschedules, with the 500 ms extra, and
                // returns.
                if (isCapturing)
                {
                    this.UpdateNextShotTime();
                    return;
                }

                this.isCapturing = true;
                try
                {
                    // After a camera loss, the saved name is preset, so `SelectCamera` looks it up
                    // without a dialog. Because `isTlcRunning` is set, a missing camera does not
                    // exit the application.
                    if (this.mainForm.camera == null)
                    {
                        Log.InfoFormat("TLC: Connecting to camera '{0}'", this.cameraName);
                        this.mainForm.CameraName = this.cameraName;
                        this.mainForm.SelectCamera(false);
                    }
                    // A shot is counted only when a camera is present. File mode is forced
                    // whatever the application mode is.
                    if (this.mainForm.camera != null)
                    {
                        Log.Debug("TLC: Capturing...");
                        this.mainForm.mainFormController.CaptureImage(ApplicationMode.File);
                        Log.Debug("TLC: Capturing done");
                        this.shotsDone++;
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged and the run goes on with the next scheduled shot.
                    Log.Error(string.Format("TLC: Error while capture: {0}", ex.Message));
                }
                finally
                {
                    // In `finally` the flag is cleared before rescheduling, so the normal interval
                    // applies without the 500 ms extra.
                    isCapturing = false;
                    this.UpdateNextShotTime();
                }
            }
        }
        #endregion
    }

}
