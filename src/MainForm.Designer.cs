namespace Mars.inPhoto.WDM.Gui
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                // Mono's NotifyIcon does not join the container. Left to its finalizer, an icon
                // still in the tray reaches for the closed display and the process never ends.
                trayIcon.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.shotSizeStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.previewSizeStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.previewScaleStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.previewRateStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.gradientPanel = new System.Windows.Forms.Panel();
            this.trayIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.sysTrayMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.restoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.miFileOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.miFileProcessingSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.miFileFakeSeparator1 = new Mars.Common.Controls.FakeToolStripSeparator();
            this.miFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.miView = new System.Windows.Forms.ToolStripMenuItem();
            this.miViewCameraSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.fakeToolStripSeparator1 = new Mars.Common.Controls.FakeToolStripSeparator();
            this.miViewScale10 = new System.Windows.Forms.ToolStripMenuItem();
            this.miViewScale25 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.miViewActualSize = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            this.miCamera = new System.Windows.Forms.ToolStripMenuItem();
            this.miCameraCaptureTWAIN = new System.Windows.Forms.ToolStripMenuItem();
            this.miCameraCaptureFile = new System.Windows.Forms.ToolStripMenuItem();
            this.miCameraFakeSeparator1 = new Mars.Common.Controls.FakeToolStripSeparator();
            this.miCameraSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.miTimeLapseCapture = new System.Windows.Forms.ToolStripMenuItem();
            this.miAdmin = new System.Windows.Forms.ToolStripMenuItem();
            this.miAdminBlockParameters = new System.Windows.Forms.ToolStripMenuItem();
            this.miAdminPassword = new System.Windows.Forms.ToolStripMenuItem();
            this.miFakeSeparator1 = new Mars.Common.Controls.FakeToolStripSeparator();
            this.miHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.miHelpSendErrorReport = new System.Windows.Forms.ToolStripMenuItem();
            this.miHelpFakeSeparator1 = new Mars.Common.Controls.FakeToolStripSeparator();
            this.miCheckForUpdates = new System.Windows.Forms.ToolStripMenuItem();
            this.miHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLiveView = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRotateRight = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRotateLeft = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRotationReset = new System.Windows.Forms.ToolStripMenuItem();
            this.fakeToolStripSeparator2 = new Mars.Common.Controls.FakeToolStripSeparator();
            this.gridToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.crossHairToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exposureControlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnCaptureTWAIN = new Mars.Common.Controls.CommandLink();
            this.btnProcessingSettings = new Mars.Common.Controls.CommandLink();
            this.btnCameraFormat = new Mars.Common.Controls.CommandLink();
            this.btnCameraSettings = new Mars.Common.Controls.CommandLink();
            this.btnCaptureFile = new Mars.Common.Controls.CommandLink();
            this.liveViewSurface = new Mars.Common.Controls.LiveViewSurface();
            this.informantCountdown = new Mars.inPhoto.Voice.InformantCountdownControl();
            this.btnUpdateAeAf = new Mars.Common.Controls.CommandLink();
            this.btnRotateLeft = new Mars.Common.Controls.CommandLink();
            this.btnRotateRight = new Mars.Common.Controls.CommandLink();
            this.statusStrip.SuspendLayout();
            this.sysTrayMenu.SuspendLayout();
            this.mainMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip
            // 
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.BackColor = System.Drawing.SystemColors.Control;
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel,
            this.shotSizeStatusLabel,
            this.previewSizeStatusLabel,
            this.previewScaleStatusLabel,
            this.previewRateStatusLabel});
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.ShowItemToolTips = true;
            // 
            // statusLabel
            // 
            this.statusLabel.AutoToolTip = true;
            this.statusLabel.BackColor = System.Drawing.Color.Transparent;
            this.statusLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.statusLabel.Margin = new System.Windows.Forms.Padding(2, 3, 0, 2);
            this.statusLabel.Name = "statusLabel";
            resources.ApplyResources(this.statusLabel, "statusLabel");
            this.statusLabel.Spring = true;
            // 
            // shotSizeStatusLabel
            // 
            resources.ApplyResources(this.shotSizeStatusLabel, "shotSizeStatusLabel");
            this.shotSizeStatusLabel.BackColor = System.Drawing.Color.Transparent;
            this.shotSizeStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.shotSizeStatusLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.shotSizeStatusLabel.Name = "shotSizeStatusLabel";
            // 
            // previewSizeStatusLabel
            // 
            resources.ApplyResources(this.previewSizeStatusLabel, "previewSizeStatusLabel");
            this.previewSizeStatusLabel.BackColor = System.Drawing.Color.Transparent;
            this.previewSizeStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.previewSizeStatusLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.previewSizeStatusLabel.Name = "previewSizeStatusLabel";
            // 
            // previewScaleStatusLabel
            // 
            resources.ApplyResources(this.previewScaleStatusLabel, "previewScaleStatusLabel");
            this.previewScaleStatusLabel.BackColor = System.Drawing.Color.Transparent;
            this.previewScaleStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.previewScaleStatusLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.previewScaleStatusLabel.Name = "previewScaleStatusLabel";
            // 
            // previewRateStatusLabel
            // 
            resources.ApplyResources(this.previewRateStatusLabel, "previewRateStatusLabel");
            this.previewRateStatusLabel.BackColor = System.Drawing.Color.Transparent;
            this.previewRateStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.previewRateStatusLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.previewRateStatusLabel.Name = "previewRateStatusLabel";
            // 
            // gradientPanel
            // 
            resources.ApplyResources(this.gradientPanel, "gradientPanel");
            this.gradientPanel.Name = "gradientPanel";
            // 
            // trayIcon
            // 
            this.trayIcon.ContextMenuStrip = this.sysTrayMenu;
            resources.ApplyResources(this.trayIcon, "trayIcon");
            this.trayIcon.DoubleClick += new System.EventHandler(this.RestoreToolStripMenuItemClick);
            // 
            // sysTrayMenu
            // 
            this.sysTrayMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.restoreToolStripMenuItem,
            this.toolStripSeparator1,
            this.closeToolStripMenuItem});
            this.sysTrayMenu.Name = "sysTrayMenu";
            resources.ApplyResources(this.sysTrayMenu, "sysTrayMenu");
            // 
            // restoreToolStripMenuItem
            // 
            this.restoreToolStripMenuItem.Name = "restoreToolStripMenuItem";
            resources.ApplyResources(this.restoreToolStripMenuItem, "restoreToolStripMenuItem");
            this.restoreToolStripMenuItem.Click += new System.EventHandler(this.RestoreToolStripMenuItemClick);
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            resources.ApplyResources(this.closeToolStripMenuItem, "closeToolStripMenuItem");
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.FileExitClicked);
            // 
            // mainMenu
            // 
            resources.ApplyResources(this.mainMenu, "mainMenu");
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.miView,
            this.miCamera,
            this.miAdmin,
            this.miFakeSeparator1,
            this.miHelp,
            this.mnuLiveView});
            this.mainMenu.Name = "mainMenu";
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFileOptions,
            this.miFileProcessingSettings,
            this.miFileFakeSeparator1,
            this.miFileExit});
            this.mnuFile.Name = "mnuFile";
            resources.ApplyResources(this.mnuFile, "mnuFile");
            // 
            // miFileOptions
            // 
            this.miFileOptions.Name = "miFileOptions";
            resources.ApplyResources(this.miFileOptions, "miFileOptions");
            this.miFileOptions.Click += new System.EventHandler(this.FileOptionsClicked);
            // 
            // miFileProcessingSettings
            // 
            this.miFileProcessingSettings.Name = "miFileProcessingSettings";
            resources.ApplyResources(this.miFileProcessingSettings, "miFileProcessingSettings");
            this.miFileProcessingSettings.Click += new System.EventHandler(this.ProcessingSettingsClick);
            // 
            // miFileFakeSeparator1
            // 
            this.miFileFakeSeparator1.Name = "miFileFakeSeparator1";
            resources.ApplyResources(this.miFileFakeSeparator1, "miFileFakeSeparator1");
            // 
            // miFileExit
            // 
            this.miFileExit.Name = "miFileExit";
            resources.ApplyResources(this.miFileExit, "miFileExit");
            this.miFileExit.Click += new System.EventHandler(this.FileExitClicked);
            // 
            // miView
            // 
            this.miView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miViewCameraSettings,
            this.fakeToolStripSeparator1,
            this.miViewScale10,
            this.miViewScale25,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4,
            this.toolStripMenuItem5,
            this.miViewActualSize,
            this.toolStripMenuItem7,
            this.toolStripMenuItem8,
            this.toolStripMenuItem9,
            this.toolStripMenuItem10,
            this.toolStripMenuItem11});
            this.miView.Name = "miView";
            resources.ApplyResources(this.miView, "miView");
            // 
            // miViewCameraSettings
            // 
            this.miViewCameraSettings.Name = "miViewCameraSettings";
            resources.ApplyResources(this.miViewCameraSettings, "miViewCameraSettings");
            this.miViewCameraSettings.Click += new System.EventHandler(this.CameraSettingsClicked);
            // 
            // fakeToolStripSeparator1
            // 
            this.fakeToolStripSeparator1.Name = "fakeToolStripSeparator1";
            resources.ApplyResources(this.fakeToolStripSeparator1, "fakeToolStripSeparator1");
            // 
            // miViewScale10
            // 
            this.miViewScale10.Name = "miViewScale10";
            resources.ApplyResources(this.miViewScale10, "miViewScale10");
            this.miViewScale10.Tag = "10";
            this.miViewScale10.Click += new System.EventHandler(this.ChangeSizeClick);
            // 
            // miViewScale25
            // 
            this.miViewScale25.Name = "miViewScale25";
            resources.ApplyResources(this.miViewScale25, "miViewScale25");
            this.miViewScale25.Tag = "25";
            this.miViewScale25.Click += new System.EventHandler(this.ChangeSizeClick);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            this.toolStripMenuItem3.Tag = "33";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.ChangeSizeClick);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            this.toolStripMenuItem4.Tag = "50";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.ChangeSizeClick);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
            this.toolStripMenuItem5.Tag = "75";
            this.toolStripMenuItem5.Click += new System.EventHandler(this.ChangeSizeClick);
            // 
            // miViewActualSize
            // 
            this.miViewActualSize.Name = "miViewActualSize";
            resources.ApplyResources(this.miViewActualSize, "miViewActualSize");
            this.miViewActualSize.Tag = "100";
            this.miViewActualSize.Click += new System.EventHandler(this.ChangeSizeClick);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            resources.ApplyResources(this.toolStripMenuItem7, "toolStripMenuItem7");
            this.toolStripMenuItem7.Tag = "150";
            this.toolStripMenuItem7.Click += new System.EventHandler(this.ChangeSizeClick);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            resources.ApplyResources(this.toolStripMenuItem8, "toolStripMenuItem8");
            this.toolStripMenuItem8.Tag = "200";
            this.toolStripMenuItem8.Click += new System.EventHandler(this.ChangeSizeClick);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            resources.ApplyResources(this.toolStripMenuItem9, "toolStripMenuItem9");
            this.toolStripMenuItem9.Tag = "250";
            this.toolStripMenuItem9.Click += new System.EventHandler(this.ChangeSizeClick);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            resources.ApplyResources(this.toolStripMenuItem10, "toolStripMenuItem10");
            this.toolStripMenuItem10.Tag = "300";
            this.toolStripMenuItem10.Click += new System.EventHandler(this.ChangeSizeClick);
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            resources.ApplyResources(this.toolStripMenuItem11, "toolStripMenuItem11");
            this.toolStripMenuItem11.Tag = "400";
            this.toolStripMenuItem11.Click += new System.EventHandler(this.ChangeSizeClick);
            // 
            // miCamera
            // 
            this.miCamera.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miCameraCaptureTWAIN,
            this.miCameraCaptureFile,
            this.miCameraFakeSeparator1,
            this.miCameraSelect,
            this.miTimeLapseCapture});
            this.miCamera.Name = "miCamera";
            resources.ApplyResources(this.miCamera, "miCamera");
            // 
            // miCameraCaptureTWAIN
            // 
            this.miCameraCaptureTWAIN.Name = "miCameraCaptureTWAIN";
            resources.ApplyResources(this.miCameraCaptureTWAIN, "miCameraCaptureTWAIN");
            this.miCameraCaptureTWAIN.Click += new System.EventHandler(this.CaptureToTwainClick);
            // 
            // miCameraCaptureFile
            // 
            this.miCameraCaptureFile.Name = "miCameraCaptureFile";
            resources.ApplyResources(this.miCameraCaptureFile, "miCameraCaptureFile");
            this.miCameraCaptureFile.Click += new System.EventHandler(this.CaptureToFileClick);
            // 
            // miCameraFakeSeparator1
            // 
            this.miCameraFakeSeparator1.Name = "miCameraFakeSeparator1";
            resources.ApplyResources(this.miCameraFakeSeparator1, "miCameraFakeSeparator1");
            // 
            // miCameraSelect
            // 
            this.miCameraSelect.Name = "miCameraSelect";
            resources.ApplyResources(this.miCameraSelect, "miCameraSelect");
            this.miCameraSelect.Click += new System.EventHandler(this.CameraSelectClicked);
            // 
            // miTimeLapseCapture
            // 
            this.miTimeLapseCapture.Name = "miTimeLapseCapture";
            resources.ApplyResources(this.miTimeLapseCapture, "miTimeLapseCapture");
            // 
            // miAdmin
            // 
            this.miAdmin.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.miAdmin.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAdminBlockParameters,
            this.miAdminPassword});
            this.miAdmin.Name = "miAdmin";
            resources.ApplyResources(this.miAdmin, "miAdmin");
            this.miAdmin.Click += new System.EventHandler(this.AdminClick);
            // 
            // miAdminBlockParameters
            // 
            this.miAdminBlockParameters.Name = "miAdminBlockParameters";
            resources.ApplyResources(this.miAdminBlockParameters, "miAdminBlockParameters");
            this.miAdminBlockParameters.Click += new System.EventHandler(this.AdminBlockParametersClick);
            // 
            // miAdminPassword
            // 
            resources.ApplyResources(this.miAdminPassword, "miAdminPassword");
            this.miAdminPassword.Name = "miAdminPassword";
            this.miAdminPassword.Click += new System.EventHandler(this.AdminPasswordClick);
            // 
            // miFakeSeparator1
            // 
            this.miFakeSeparator1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.miFakeSeparator1.Name = "miFakeSeparator1";
            resources.ApplyResources(this.miFakeSeparator1, "miFakeSeparator1");
            // 
            // miHelp
            // 
            this.miHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.miHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miHelpSendErrorReport,
            this.miHelpFakeSeparator1,
            this.miCheckForUpdates,
            this.miHelpAbout});
            resources.ApplyResources(this.miHelp, "miHelp");
            this.miHelp.Margin = new System.Windows.Forms.Padding(0, 2, 0, 3);
            this.miHelp.Name = "miHelp";
            this.miHelp.Padding = new System.Windows.Forms.Padding(30, 10, 10, 10);
            // 
            // miHelpSendErrorReport
            // 
            this.miHelpSendErrorReport.Name = "miHelpSendErrorReport";
            resources.ApplyResources(this.miHelpSendErrorReport, "miHelpSendErrorReport");
            this.miHelpSendErrorReport.Click += new System.EventHandler(this.HelpSendErrorReportClick);
            // 
            // miHelpFakeSeparator1
            // 
            this.miHelpFakeSeparator1.Name = "miHelpFakeSeparator1";
            resources.ApplyResources(this.miHelpFakeSeparator1, "miHelpFakeSeparator1");
            // 
            // miCheckForUpdates
            // 
            this.miCheckForUpdates.Name = "miCheckForUpdates";
            resources.ApplyResources(this.miCheckForUpdates, "miCheckForUpdates");
            this.miCheckForUpdates.Click += new System.EventHandler(this.CheckForUpdatesClick);
            // 
            // miHelpAbout
            // 
            this.miHelpAbout.Name = "miHelpAbout";
            resources.ApplyResources(this.miHelpAbout, "miHelpAbout");
            this.miHelpAbout.Click += new System.EventHandler(this.HelpAboutClick);
            // 
            // mnuLiveView
            // 
            this.mnuLiveView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuRotateRight,
            this.mnuRotateLeft,
            this.mnuRotationReset,
            this.fakeToolStripSeparator2,
            this.gridToolStripMenuItem,
            this.crossHairToolStripMenuItem,
            this.exposureControlToolStripMenuItem});
            this.mnuLiveView.Name = "mnuLiveView";
            resources.ApplyResources(this.mnuLiveView, "mnuLiveView");
            // 
            // mnuRotateRight
            // 
            this.mnuRotateRight.Name = "mnuRotateRight";
            resources.ApplyResources(this.mnuRotateRight, "mnuRotateRight");
            this.mnuRotateRight.Click += new System.EventHandler(this.RotateRightClick);
            // 
            // mnuRotateLeft
            // 
            this.mnuRotateLeft.Name = "mnuRotateLeft";
            resources.ApplyResources(this.mnuRotateLeft, "mnuRotateLeft");
            this.mnuRotateLeft.Click += new System.EventHandler(this.RotateLeftClick);
            // 
            // mnuRotationReset
            // 
            this.mnuRotationReset.Name = "mnuRotationReset";
            resources.ApplyResources(this.mnuRotationReset, "mnuRotationReset");
            this.mnuRotationReset.Click += new System.EventHandler(this.RotationResetClick);
            // 
            // fakeToolStripSeparator2
            // 
            this.fakeToolStripSeparator2.Name = "fakeToolStripSeparator2";
            resources.ApplyResources(this.fakeToolStripSeparator2, "fakeToolStripSeparator2");
            // 
            // gridToolStripMenuItem
            // 
            this.gridToolStripMenuItem.Name = "gridToolStripMenuItem";
            resources.ApplyResources(this.gridToolStripMenuItem, "gridToolStripMenuItem");
            // 
            // crossHairToolStripMenuItem
            // 
            this.crossHairToolStripMenuItem.Name = "crossHairToolStripMenuItem";
            resources.ApplyResources(this.crossHairToolStripMenuItem, "crossHairToolStripMenuItem");
            // 
            // exposureControlToolStripMenuItem
            // 
            this.exposureControlToolStripMenuItem.CheckOnClick = true;
            this.exposureControlToolStripMenuItem.Name = "exposureControlToolStripMenuItem";
            resources.ApplyResources(this.exposureControlToolStripMenuItem, "exposureControlToolStripMenuItem");
            // 
            // btnCaptureTWAIN
            // 
            resources.ApplyResources(this.btnCaptureTWAIN, "btnCaptureTWAIN");
            this.btnCaptureTWAIN.Checked = false;
            this.btnCaptureTWAIN.DescriptionText = "";
            this.btnCaptureTWAIN.HeaderText = "Capture to TWAIN";
            this.btnCaptureTWAIN.ImageVerticalAlign = Mars.Common.Controls.CommandLink.VerticalAlign.Middle;
            this.btnCaptureTWAIN.Name = "btnCaptureTWAIN";
            this.btnCaptureTWAIN.Click += new System.EventHandler(this.CaptureToTwainClick);
            // 
            // btnProcessingSettings
            // 
            resources.ApplyResources(this.btnProcessingSettings, "btnProcessingSettings");
            this.btnProcessingSettings.Checked = false;
            this.btnProcessingSettings.DescriptionText = "";
            this.btnProcessingSettings.HeaderText = "Processing Settings";
            this.btnProcessingSettings.ImageVerticalAlign = Mars.Common.Controls.CommandLink.VerticalAlign.Middle;
            this.btnProcessingSettings.Name = "btnProcessingSettings";
            this.btnProcessingSettings.Click += new System.EventHandler(this.ProcessingSettingsClick);
            // 
            // btnCameraFormat
            // 
            resources.ApplyResources(this.btnCameraFormat, "btnCameraFormat");
            this.btnCameraFormat.Checked = false;
            this.btnCameraFormat.DescriptionText = "";
            this.btnCameraFormat.HeaderText = "Camera Format";
            this.btnCameraFormat.ImageVerticalAlign = Mars.Common.Controls.CommandLink.VerticalAlign.Middle;
            this.btnCameraFormat.Name = "btnCameraFormat";
            this.btnCameraFormat.Click += new System.EventHandler(this.CameraFormatClicked);
            // 
            // btnCameraSettings
            // 
            resources.ApplyResources(this.btnCameraSettings, "btnCameraSettings");
            this.btnCameraSettings.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.btnCameraSettings.Checked = false;
            this.btnCameraSettings.DescriptionText = "";
            this.btnCameraSettings.HeaderText = "Camera Settings";
            this.btnCameraSettings.ImageVerticalAlign = Mars.Common.Controls.CommandLink.VerticalAlign.Middle;
            this.btnCameraSettings.Name = "btnCameraSettings";
            this.btnCameraSettings.Click += new System.EventHandler(this.CameraSettingsClicked);
            // 
            // btnCaptureFile
            // 
            resources.ApplyResources(this.btnCaptureFile, "btnCaptureFile");
            this.btnCaptureFile.Checked = false;
            this.btnCaptureFile.DescriptionText = "";
            this.btnCaptureFile.HeaderText = "Capture to File";
            this.btnCaptureFile.ImageVerticalAlign = Mars.Common.Controls.CommandLink.VerticalAlign.Middle;
            this.btnCaptureFile.Name = "btnCaptureFile";
            this.btnCaptureFile.Click += new System.EventHandler(this.CaptureToFileClick);
            // 
            // liveViewSurface
            // 
            resources.ApplyResources(this.liveViewSurface, "liveViewSurface");
            this.liveViewSurface.BackColor = System.Drawing.Color.Black;
            this.liveViewSurface.Image = null;
            this.liveViewSurface.IsAutoresizable = false;
            this.liveViewSurface.Name = "liveViewSurface";
            // 
            // informantCountdown
            // 
            resources.ApplyResources(this.informantCountdown, "informantCountdown");
            this.informantCountdown.BackColor = System.Drawing.Color.Transparent;
            this.informantCountdown.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.informantCountdown.Name = "informantCountdown";
            // 
            // btnUpdateAeAf
            // 
            resources.ApplyResources(this.btnUpdateAeAf, "btnUpdateAeAf");
            this.btnUpdateAeAf.Checked = false;
            this.btnUpdateAeAf.DescriptionText = "";
            this.btnUpdateAeAf.HeaderText = "Update AE/AF";
            this.btnUpdateAeAf.Name = "btnUpdateAeAf";
            this.btnUpdateAeAf.Click += new System.EventHandler(this.UpdateAeAfClick);
            // 
            // btnRotateLeft
            // 
            resources.ApplyResources(this.btnRotateLeft, "btnRotateLeft");
            this.btnRotateLeft.Checked = false;
            this.btnRotateLeft.DescriptionText = "";
            this.btnRotateLeft.HeaderText = "Rotate Left";
            this.btnRotateLeft.ImageVerticalAlign = Mars.Common.Controls.CommandLink.VerticalAlign.Middle;
            this.btnRotateLeft.Name = "btnRotateLeft";
            this.btnRotateLeft.Click += new System.EventHandler(this.RotateLeftClick);
            // 
            // btnRotateRight
            // 
            resources.ApplyResources(this.btnRotateRight, "btnRotateRight");
            this.btnRotateRight.Checked = false;
            this.btnRotateRight.DescriptionText = "";
            this.btnRotateRight.HeaderText = "Rotate Right";
            this.btnRotateRight.ImageVerticalAlign = Mars.Common.Controls.CommandLink.VerticalAlign.Middle;
            this.btnRotateRight.Name = "btnRotateRight";
            this.btnRotateRight.Click += new System.EventHandler(this.RotateRightClick);
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btnRotateLeft);
            this.Controls.Add(this.btnRotateRight);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.informantCountdown);
            this.Controls.Add(this.gradientPanel);
            this.Controls.Add(this.mainMenu);
            this.Controls.Add(this.liveViewSurface);
            this.Controls.Add(this.btnCaptureFile);
            this.Controls.Add(this.btnProcessingSettings);
            this.Controls.Add(this.btnCameraFormat);
            this.Controls.Add(this.btnCameraSettings);
            this.Controls.Add(this.btnUpdateAeAf);
            this.Controls.Add(this.btnCaptureTWAIN);
            this.ForeColor = System.Drawing.Color.Black;
            this.MainMenuStrip = this.mainMenu;
            this.Name = "MainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.OnLoad);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.ResizeBegin += new System.EventHandler(this.OnResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.OnResizeEnd);
            this.VisibleChanged += new System.EventHandler(this.MainFormVisibleChanged);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.sysTrayMenu.ResumeLayout(false);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Mars.Common.Controls.LiveViewSurface liveViewSurface;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel;
        private Mars.Common.Controls.CommandLink btnCaptureFile;
        private System.Windows.Forms.Panel gradientPanel;
        private Mars.Common.Controls.CommandLink btnCameraSettings;
        private Mars.Common.Controls.CommandLink btnCameraFormat;
        private Mars.Common.Controls.CommandLink btnProcessingSettings;
        private Mars.Common.Controls.CommandLink btnCaptureTWAIN;
        private System.Windows.Forms.NotifyIcon trayIcon;
        private System.Windows.Forms.ContextMenuStrip sysTrayMenu;
        private System.Windows.Forms.ToolStripMenuItem restoreToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuFile;
        private System.Windows.Forms.ToolStripMenuItem miFileOptions;
        private System.Windows.Forms.ToolStripMenuItem miFileProcessingSettings;
        private Mars.Common.Controls.FakeToolStripSeparator miFileFakeSeparator1;
        private System.Windows.Forms.ToolStripMenuItem miFileExit;
        private System.Windows.Forms.ToolStripMenuItem miView;
        private System.Windows.Forms.ToolStripMenuItem miViewCameraSettings;
        private System.Windows.Forms.ToolStripMenuItem miCamera;
        private System.Windows.Forms.ToolStripMenuItem miCameraCaptureTWAIN;
        private System.Windows.Forms.ToolStripMenuItem miCameraCaptureFile;
        private Mars.Common.Controls.FakeToolStripSeparator miCameraFakeSeparator1;
        private System.Windows.Forms.ToolStripMenuItem miCameraSelect;
        private System.Windows.Forms.ToolStripMenuItem miHelp;
        private System.Windows.Forms.ToolStripMenuItem miHelpSendErrorReport;
        private Mars.Common.Controls.FakeToolStripSeparator miHelpFakeSeparator1;
        private System.Windows.Forms.ToolStripMenuItem miCheckForUpdates;
        private System.Windows.Forms.ToolStripMenuItem miHelpAbout;
        private System.Windows.Forms.ToolStripMenuItem miAdmin;
        private Mars.Common.Controls.FakeToolStripSeparator miFakeSeparator1;
        private System.Windows.Forms.ToolStripMenuItem miAdminBlockParameters;
        private System.Windows.Forms.ToolStripMenuItem miAdminPassword;
        private System.Windows.Forms.ToolStripStatusLabel previewRateStatusLabel;
        private System.Windows.Forms.ToolStripMenuItem miViewScale10;
        private System.Windows.Forms.ToolStripStatusLabel shotSizeStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel previewSizeStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel previewScaleStatusLabel;
        private Mars.Common.Controls.FakeToolStripSeparator fakeToolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem miViewScale25;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem miViewActualSize;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11;
        private Mars.inPhoto.Voice.InformantCountdownControl informantCountdown;
        private Mars.Common.Controls.CommandLink btnUpdateAeAf;
        private Mars.Common.Controls.CommandLink btnRotateLeft;
        private Mars.Common.Controls.CommandLink btnRotateRight;
        private System.Windows.Forms.ToolStripMenuItem mnuLiveView;
        private System.Windows.Forms.ToolStripMenuItem mnuRotateRight;
        private System.Windows.Forms.ToolStripMenuItem mnuRotateLeft;
        private System.Windows.Forms.ToolStripMenuItem mnuRotationReset;
        private Mars.Common.Controls.FakeToolStripSeparator fakeToolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem gridToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem crossHairToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exposureControlToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem miTimeLapseCapture;
    }
}
