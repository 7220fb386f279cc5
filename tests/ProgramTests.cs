/*
 * Runs the whole program inside the test process and drives it as a user would. TestEnv points
 * settings at a temp XDG_DATA_HOME and video devices at a temp folder through VIDEO_DEVICES. Each
 * ProgramTests instance resets settings, plugs in one device and saves an empty save folder. Start
 * invokes the program's entry point on an STA thread and finds the main form through a private
 * static field, and later access goes through Invoke or BeginInvoke on that form. Dispose cancels
 * open dialogs and exits through the File menu, and parallel runs are off because tests share
 * environment variables, settings and the process's open forms.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Mars.Common.Controls;
using Mars.Common.Exeptions;
using Mars.Common.Tools;
using Mars.inPhoto.Core.Controls;
using Mars.inPhoto.Core.FaceDetectionConfigure;
using Mars.inPhoto.Core.Options;
using Mars.inPhoto.Core.Processors;
using Mars.inPhoto.Core.Protection;
using Mars.inPhoto.WDM;
using Mars.inPhoto.WDM.Gui;
using Microsoft.Win32;
using Xunit;
using CoreSettings = Mars.inPhoto.Core.Properties.Settings;
using GuiSettings = Mars.inPhoto.WDM.Gui.Properties.Settings;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Mars.Tests
{
    /// <summary>
    /// What every test shares: settings under a temp XDG_DATA_HOME, set before the first settings
    /// access, and video devices in a temp folder named by VIDEO_DEVICES.
    /// </summary>
    static class TestEnv
    {
        /// <summary>
        /// The process id keeps runs in different processes apart; every folder made here lies
        /// below this root.
        /// </summary>
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "capture-tests-" + Process.GetCurrentProcess().Id);

        static TestEnv()
        {
            // Set in the static constructor, so any first use of TestEnv, such as ResetSettings
            // from the CoreTests static constructor, puts it in place before the settings are
            // read.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
        }

        public static string NewFolder(string name)
        {
            // The GUID suffix gives each call a new empty folder, for example "shots" followed by
            // 32 hex digits.
            return Directory.CreateDirectory(Path.Combine(Root, name + Guid.NewGuid().ToString("N"))).FullName;
        }

        public static string Devices(params string[] names)
        {
            string folder = NewFolder("devices");
            foreach (string name in names)
                File.WriteAllText(Path.Combine(folder, name + ".txt"), "640x480\n320x240\n");
            // Process-wide, so the last call wins: a test calling Devices again replaces the
            // folder the constructor set.
            Environment.SetEnvironmentVariable("VIDEO_DEVICES", folder);
            return folder;
        }

        public static void ResetSettings()
        {
            CoreSettings.Default.Reset();
            GuiSettings.Default.Reset();
        }

        public static void Until(Func<bool> condition, int seconds = 20)
        {
            // Polls every 100 ms and throws TimeoutException once the limit, 20 seconds by
            // default, has passed, failing the calling test.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException();
                Thread.Sleep(100);
            }
        }
    }

    /// <summary>
    /// One test a job: each starts the program in this process through its entry point, on a UI
    /// thread of its own, and drives the window as a user would.
    /// </summary>
    public class ProgramTests : IDisposable
    {
        private static readonly Assembly program = typeof(MainForm).Assembly;
        /// <summary>
        /// The program keeps its main form in this private static field; reading it is how Start
        /// finds the running window.
        /// </summary>
        private static readonly FieldInfo mainFormField =
            program.GetType("Mars.inPhoto.WDM.Gui.Program").GetField("mainForm", BindingFlags.NonPublic | BindingFlags.Static);

        private readonly string devices;
        private readonly string saveFolder;
        private Thread ui;
        private MainForm form;

        public ProgramTests()
        {
            TestEnv.ResetSettings();
            devices = TestEnv.Devices("Virtual Camera");
            saveFolder = TestEnv.NewFolder("shots");
            CoreSettings.Default.SaveFolder = saveFolder;
            // Saved so the save folder is on disk as well as in the shared settings object the
            // program reads.
            CoreSettings.Default.Save();
        }

        public void Dispose()
        {
            Exit();
        }

        #region Driving the program

        private void Start(params string[] args)
        {
            // Cleared first so the wait below cannot pick up the form left by an earlier start in
            // this process.
            mainFormField.SetValue(null, null);
            ui = new Thread(() => program.EntryPoint.Invoke(null, new object[] { args }));
            // Windows Forms expects its UI to run on a single-threaded apartment thread.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // Done once the form exists and has a handle, so Invoke works, or once the thread has
            // ended, as when the program closes at start.
            TestEnv.Until(() => (form = (MainForm) mainFormField.GetValue(null)) != null && (form.IsHandleCreated || !ui.IsAlive));
        }

        private void StartLive(params string[] args)
        {
            Start(args);
            // Live means the first frame has reached the surface.
            TestEnv.Until(() => On(() => LiveView.Image != null));
        }

        /// <summary>
        /// Closes what dialogs are open, then File &gt; Exit, and waits for the program to end.
        /// </summary>
        private void Exit()
        {
            // Nothing to do when no program ran or it already ended, so Dispose may follow an
            // explicit Exit.
            if (ui == null || !ui.IsAlive)
                return;
            TestEnv.Until(() => On(() =>
                                   {
                                       // Each pass cancels the last visible modal form; the wait
                                       // ends only when none is left, which also covers a dialog
                                       // that opens as another closes.
                                       Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                                       if (dialog != null)
                                           dialog.DialogResult = DialogResult.Cancel;
                                       return dialog == null;
                                   }));
            Click("miFileExit");
            // The program must end within 20 seconds.
            Assert.True(ui.Join(20000));
        }

        private T On<T>(Func<T> func)
        {
            // Invoke runs the function on the UI thread and blocks until it returns; every read or
            // write of a control goes through it.
            return (T) form.Invoke(func);
        }

        private void Post(Action action)
        {
            // BeginInvoke returns at once, which is needed when the action opens a modal dialog
            // that would keep Invoke waiting until it closed.
            form.BeginInvoke(action);
        }

        private T Field<T>(string name)
        {
            // A name that matches no private instance field makes GetField return null, and
            // GetValue then throws.
            return (T) typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private LiveViewSurface LiveView
        {
            get { return Field<LiveViewSurface>("liveViewSurface"); }
        }

        private string Status(string label)
        {
            return On(() => Field<ToolStripItem>(label).Text);
        }

        /// <summary>
        /// Clicks a button or menu item of the main window without waiting, as a dialog may open.
        /// </summary>
        private void Click(string name)
        {
            Post(() =>
                 {
                     // Buttons of the main window are CommandLinks, menu entries ToolStripItems;
                     // any other type fails the cast.
                     object item = typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                     if (item is ToolStripItem)
                         ((ToolStripItem) item).PerformClick();
                     else
                         ((CommandLink) item).PerformClick();
                 });
        }

        private Form Dialog(Func<Form, bool> match)
        {
            Form dialog = null;
            // Polls the open forms on the UI thread until a visible one matches, and returns the
            // first match.
            TestEnv.Until(() => (dialog = On(() => Application.OpenForms.Cast<Form>()
                                                          .FirstOrDefault(f => f.Visible && match(f)))) != null);
            return dialog;
        }

        private T Dialog<T>() where T : Form
        {
            return (T) Dialog(f => f is T);
        }

        /// <summary>
        /// Waits for a message box, answers it and returns its text.
        /// </summary>
        private string Answer(DialogResult answer = DialogResult.OK)
        {
            Form box = Dialog(f => f.GetType().Name == "MessageBoxForm");
            string text = On(() => (string) box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
            // Posted because setting DialogResult ends the box's modal loop; the wait below proves
            // it has hidden.
            Post(() => box.DialogResult = answer);
            TestEnv.Until(() => !On(() => box.Visible));
            return text;
        }

        private void Press(Form dialog, string button)
        {
            // Find searches nested containers and the first control of that name is clicked,
            // posted since OK may open another dialog.
            Post(() => ((Button) dialog.Controls.Find(button, true)[0]).PerformClick());
        }

        private void Type(Form dialog, string box, string text)
        {
            // Through Invoke so the text is in place before Press posts the click.
            On(() => dialog.Controls.Find(box, true)[0].Text = text);
        }

        private void EnterPassword(string password, bool twice = false)
        {
            var dialog = Dialog<FormPassword>();
            Type(dialog, "txtPassword", password);
            // Setting a new password needs the confirm box as well; checking an existing one needs
            // only the first.
            if (twice)
                Type(dialog, "txtConfirm", password);
            Press(dialog, "btnOK");
            // Waiting for the dialog to hide lets the next step see the state after the password
            // was handled.
            TestEnv.Until(() => !On(() => dialog.Visible));
        }

        private string[] Shots()
        {
            // Only .jpg files count, so the bitmap the TWAIN test writes into the same folder is
            // not a shot.
            return Directory.GetFiles(saveFolder, "*.jpg");
        }

        private static int CountPixels(Bitmap image, Func<Color, bool> match)
        {
            int count = 0;
            // Samples every second pixel in both directions, a quarter of them: a 640 x 480 image
            // gives 320 * 240 = 76,800 samples, the scale for the thresholds below.
            for (int y = 0; y < image.Height; y += 2)
                for (int x = 0; x < image.Width; x += 2)
                    if (match(image.GetPixel(x, y)))
                        count++;
            return count;
        }

        /// <summary>
        /// A copy of the live view image, taken while the camera is paused so that no new frame
        /// disposes it meanwhile.
        /// </summary>
        private Bitmap Preview()
        {
            On(() => Field<Camera>("camera").Paused = true);
            // The pause stops new frames; the sleep lets one already on its way arrive before the
            // copy is taken.
            Thread.Sleep(300);
            try
            {
                return On(() => (Bitmap) LiveView.Image.Clone());
            }
            finally
            {
                // Resumed in finally so a failed copy does not leave the live view frozen for
                // later polls.
                On(() => Field<Camera>("camera").Paused = false);
            }
        }

        private int PreviewPixels(Func<Color, bool> match)
        {
            using (Bitmap image = Preview())
                return CountPixels(image, match);
        }

        private static int RunProgram(string args)
        {
            // A separate process of the built program under mono, for switches that must reach a
            // second instance or return an exit code.
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Capture.exe") + "\" " + args) { UseShellExecute = false };
            using (Process process = Process.Start(start))
            {
                Assert.True(process.WaitForExit(30000));
                return process.ExitCode;
            }
        }

        private static int TwainDs(string args)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up parent folders from the test output until one holds stubs/twain-ds.
            while (!File.Exists(Path.Combine(dir, "stubs", "twain-ds")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            var start = new ProcessStartInfo("bash", "\"" + Path.Combine(dir, "stubs", "twain-ds") + "\" " + args) { UseShellExecute = false };
            using (Process process = Process.Start(start))
            {
                process.WaitForExit();
                // The script's exit code is its result; the tests expect 0.
                return process.ExitCode;
            }
        }

        #endregion

        [Fact]
        public void StartShowsLiveViewAndStatusBar()
        {
            StartLive();
            // 640 x 480 is the first format in the device file, so it is the starting frame size.
            TestEnv.Until(() => Status("shotSizeStatusLabel") == "640 x 480");
            Assert.Equal("Connected to Virtual Camera", Status("statusLabel"));
            Assert.EndsWith("Demo mode", On(() => form.Text));
        }

        [Fact]
        public void CaptureToFileSavesJpegWithDemoText()
        {
            StartLive();
            Click("btnCaptureFile");
            TestEnv.Until(() => Shots().Length == 1);
            // Gives the program time to finish writing the file it has just created before it is
            // opened.
            Thread.Sleep(500);
            using (var shot = new Bitmap(Shots()[0]))
            {
                Assert.Equal(new Size(640, 480), shot.Size);
                // At default brightness the background is 127 grey (50 * 255 / 100) and the face
                // is skin-coloured, so over 1000 light grey samples must come from text drawn into
                // the shot beyond the small frame number.
                Assert.True(CountPixels(shot, c => c.R > 170 && Math.Abs(c.R - c.G) < 8 && Math.Abs(c.G - c.B) < 8) > 1000);
            }
        }

        [Fact]
        public void TwainModeHandsTheShotOverAndFollowsTheDataSource()
        {
            string image = Path.Combine(saveFolder, "twain.bmp");
            // Removes a handover file an earlier run may have left in the temp folder.
            File.Delete(Path.Combine(Path.GetTempPath(), "inPhoto2Image.bmp"));
            StartLive("/twain");
            TestEnv.Until(() => On(() => Field<Control>("btnCaptureTWAIN").Enabled));
            Assert.Equal(0, TwainDs("capture"));
            Assert.Equal(0, TwainDs("take \"" + image + "\" 20"));
            using (var shot = new Bitmap(image))
                Assert.Equal(new Size(640, 480), shot.Size);

            Assert.Equal(0, TwainDs("close"));
            // Closing the data source must disable TWAIN capture, and opening it again must enable
            // it.
            TestEnv.Until(() => !On(() => Field<Control>("btnCaptureTWAIN").Enabled));
            Assert.Equal(0, TwainDs("open"));
            TestEnv.Until(() => On(() => Field<Control>("btnCaptureTWAIN").Enabled));

            // Hidden first, so that only the script's front command can bring the window back.
            Post(() => form.Hide());
            Assert.Equal(0, TwainDs("closed 20"));
            Assert.Equal(0, TwainDs("front"));
            TestEnv.Until(() => On(() => form.Visible));
        }

        [Fact]
        public void CaptureSwitchWithCameraNameCapturesAtStart()
        {
            Start("/capture", "/camera=Virtual Camera");
            TestEnv.Until(() => Shots().Length == 1);
        }

        [Fact]
        public void UnknownCameraNameClosesTheWindow()
        {
            Start("/camera=No Such Camera");
            // The program ends on its own; Dispose then finds the thread gone and does nothing.
            Assert.True(ui.Join(20000));
        }

        [Fact]
        public void CaptureSwitchToASecondInstanceMakesTheRunningOneCapture()
        {
            StartLive();
            // The second process exits with 0 and the running instance takes the shot.
            Assert.Equal(0, RunProgram("/capture"));
            TestEnv.Until(() => Shots().Length == 1);
        }

        [Fact]
        public void SelectCameraConnectsThePickedCamera()
        {
            // Replaces the constructor's device folder; names are sorted, so Cam A is index 0 and
            // Cam B index 1.
            TestEnv.Devices("Cam A", "Cam B");
            StartLive();
            Assert.Equal("Connected to Cam A", Status("statusLabel"));
            Click("miCameraSelect");
            var dialog = Dialog<CameraSelectForm>();
            On(() => ((ListBox) dialog.Controls.Find("lstCameras", true)[0]).SelectedIndex = 1);
            Press(dialog, "btnOK");
            TestEnv.Until(() => Status("statusLabel") == "Connected to Cam B");
            Assert.Equal("Cam B", GuiSettings.Default.LastCameraName);
        }

        [Fact]
        public void CameraSettingsAndFormatPagesReachTheCamera()
        {
            StartLive();
            Click("btnCameraSettings");
            var page = Dialog(f => f.Name == "SettingsForm");
            On(() => ((TrackBar) page.Controls.Find("trackBrightness", true)[0]).Value = 0);
            Press(page, "btnOK");
            try
            {
                // Brightness 0 makes the background black, so over 10000 dark samples of 76,800
                // show the setting reached the frames.
                TestEnv.Until(() => PreviewPixels(c => c.GetBrightness() < 0.1f) > 10000);
            }
            finally
            {
                // Brightness is kept per device name for the life of the process, so it is put
                // back to 50 or later tests would see a dark camera.
                Stubs.VideoDevice.Open("Virtual Camera").Brightness = 50;
            }

            Click("btnCameraFormat");
            page = Dialog(f => f.Name == "FormatForm");
            // Index 1 is 320x240, the second line of the device file.
            On(() => ((ComboBox) page.Controls.Find("cmbFormat", true)[0]).SelectedIndex = 1);
            Press(page, "btnOK");
            TestEnv.Until(() => Status("shotSizeStatusLabel") == "320 x 240");
            Assert.Equal("Connected to Virtual Camera", Status("statusLabel"));
            Assert.Equal(new Size(320, 240), GuiSettings.Default.LastFrameSize);
        }

        [Fact]
        public void UpdateAeAfReconnectsTheCamera()
        {
            StartLive();
            object before = On(() => Field<Camera>("camera"));
            Click("btnUpdateAeAf");
            // A new Camera object together with a connected state shows the camera was
            // reconnected, not merely left as it was.
            TestEnv.Until(() => On(() => Field<Camera>("camera") != before && form.IsCameraConnected));
        }

        [Fact]
        public void ViewScaleSizesTheLiveViewToTheFrame()
        {
            StartLive();
            Click("toolStripMenuItem5");
            // 75% of 640 x 480 is 480 x 360.
            TestEnv.Until(() => On(() => LiveView.Size) == new Size(480, 360));
            TestEnv.Until(() => Status("previewScaleStatusLabel") == "75%");
        }

        [Fact]
        public void RotationTurnsThePreviewAndIsKept()
        {
            StartLive();
            Click("btnRotateRight");
            // Turned by 90 degrees, the 640 x 480 frame becomes taller than wide.
            TestEnv.Until(() =>
                          {
                              using (Bitmap preview = Preview())
                                  return preview.Height > preview.Width;
                          });
            Exit();
            // Exit lets the program save its settings; Reload reads them back from disk into this
            // process.
            GuiSettings.Default.Reload();
            Assert.Equal(Rotation.Rotate90, GuiSettings.Default.LastRotation);
        }

        [Fact]
        public void GridCrossHairAndExposureControlDrawOnTheLiveView()
        {
            StartLive();
            Click("gridToolStripMenuItem");
            Click("crossHairToolStripMenuItem");
            TestEnv.Until(() => On(() => ((ToolStripMenuItem) Field<ToolStripItem>("gridToolStripMenuItem")).Checked
                                         && ((ToolStripMenuItem) Field<ToolStripItem>("crossHairToolStripMenuItem")).Checked));
            // Same size as the frame so that pixels of the drawn surface and the copied frame line
            // up.
            using (var drawn = new Bitmap(640, 480))
            using (Bitmap frame = Preview())
            {
                // Paused again so the surface draws over the same frame that was copied.
                On(() => Field<Camera>("camera").Paused = true);
                On(() =>
                   {
                       LiveView.DrawToBitmap(drawn, new Rectangle(Point.Empty, LiveView.Size));
                       return 0;
                   });
                On(() => Field<Camera>("camera").Paused = false);
                // Along row 5 from x 60 to 639, at least two pixels that differ from the frame
                // show a line drawn by the grid or cross hair.
                Assert.True(Enumerable.Range(60, 580).Count(x => drawn.GetPixel(x, 5) != frame.GetPixel(x, 5)) >= 2);
            }

            // Full brightness makes the background 255 white, so many strongly red samples show
            // the exposure control marking it.
            Stubs.VideoDevice.Open("Virtual Camera").Brightness = 100;
            try
            {
                Click("exposureControlToolStripMenuItem");
                TestEnv.Until(() => PreviewPixels(c => c.R > 200 && c.G < 60 && c.B < 60) > 10000);
            }
            finally
            {
                Stubs.VideoDevice.Open("Virtual Camera").Brightness = 50;
            }
        }

        [Fact]
        public void OptionsAndProcessingSettingsAskThePasswordWhenLocked()
        {
            StartLive();
            Click("miFileOptions");
            var options = Dialog<OptionsForm>();
            // Set directly rather than through the dialog's controls; pressing OK then has to
            // apply it to the processor.
            CoreSettings.Default.EnableFaceTracking = true;
            Press(options, "btnOK");
            TestEnv.Until(() => On(() => Field<Mars.inPhoto.WDM.Processors.WdmProcessor>("wdmProcessor").IsEnabled));

            // Stores a password beforehand, so locking here asks for no new one.
            LockData.Password = "secret".Encrypt();
            Click("miAdminBlockParameters");
            TestEnv.Until(() => !On(() => Field<Control>("btnCaptureFile").Enabled));
            // With the lock on, opening Processing settings first asks for the password.
            Click("btnProcessingSettings");
            EnterPassword("secret");
            options = Dialog<OptionsForm>();
            CoreSettings.Default.EnableFaceTracking = false;
            Press(options, "btnOK");
            TestEnv.Until(() => !On(() => Field<Mars.inPhoto.WDM.Processors.WdmProcessor>("wdmProcessor").IsEnabled));
        }

        [Fact]
        public void AdminLockRefusesAWrongPasswordAndOpensForTheRightOne()
        {
            StartLive();
            Click("miAdminBlockParameters");
            // A new password is typed twice, into both boxes.
            EnterPassword("secret", true);
            TestEnv.Until(() => !On(() => Field<Control>("btnCaptureFile").Enabled));
            Assert.True(CoreSettings.Default.LockedMode);

            Click("miAdmin");
            EnterPassword("wrong");
            Assert.Equal("Wrong password.", Answer());
            Assert.False(On(() => Field<Control>("btnCaptureFile").Enabled));

            Click("miAdmin");
            EnterPassword("secret");
            TestEnv.Until(() => On(() => Field<Control>("btnCaptureFile").Enabled));
            Assert.False(CoreSettings.Default.LockedMode);
        }

        [Fact]
        public void SendErrorReportUploadsToTheReportServer()
        {
            // Counting before and after lets reports from earlier runs stay in the folder.
            string reports = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "server", "reports");
            int before = Directory.GetFiles(reports, "*.zip").Length;
            StartLive();
            Click("miHelpSendErrorReport");
            var dialog = Dialog<ErrorReportDialog>();
            Press(dialog, "btnSend");
            Answer();
            Assert.Equal(before + 1, Directory.GetFiles(reports, "*.zip").Length);
        }

        [Fact]
        public void CheckForUpdatesReportsANewerVersionOnly()
        {
            string versionFile = Path.Combine(saveFolder, "version.txt");
            // Higher than the program's version, so the check at start must report it.
            File.WriteAllText(versionFile, "9.0.0.0");
            CoreSettings.Default.UpdateUrl = versionFile;
            CoreSettings.Default.Save();
            Start();
            Assert.Contains("9.0.0.0", Answer());

            // Now equal to the program's own version, so the manual check must not mention
            // 9.0.0.0.
            File.WriteAllText(versionFile, program.GetName().Version.ToString());
            Click("miCheckForUpdates");
            Assert.DoesNotContain("9.0.0.0", Answer());
        }

        [Fact]
        public void AboutShowsTheDemoState()
        {
            StartLive();
            Click("miHelpAbout");
            var about = Dialog<AboutForm>();
            Assert.Contains(On(() => about.Controls.Cast<Control>().Select(c => c.Text).ToList()), t => t.Contains("Demo mode"));
        }

        [Fact]
        public void CloseHidesToTrayAndRestoreShowsTheLiveViewAgain()
        {
            // Not saved: the program runs in this process and shares the same settings object.
            CoreSettings.Default.HideToTray = true;
            StartLive();
            Post(() => form.Close());
            TestEnv.Until(() => !On(() => form.Visible));
            Assert.True(On(() => Field<NotifyIcon>("trayIcon").Visible));
            // While hidden to the tray the camera is disconnected, and restoring must connect it
            // again.
            Assert.False(On(() => form.IsCameraConnected));
            Click("restoreToolStripMenuItem");
            TestEnv.Until(() => On(() => form.Visible && form.IsCameraConnected));
            Assert.Equal("Connected to Virtual Camera", Status("statusLabel"));
        }

        [Fact]
        public void TimeLapseCaptureTakesShots()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\inPhoto"))
                key.SetValue("TLCEnabled", "True");
            try
            {
                StartLive();
                Click("miTimeLapseCapture");
                var dialog = Dialog<TimeLapseCaptureForm>();
                Press(dialog, "btnStart");
                TestEnv.Until(() => On(() => dialog.Controls.Find("lblShotsDone", true)[0].Text) == "2");
                Assert.NotEmpty(Shots());
                Press(dialog, "btnCancel");
                Press(dialog, "btnCancel");
                TestEnv.Until(() => On(() => dialog.IsDisposed));
                Assert.False(CoreSettings.Default.OverwriteExistingImage);
            }
            finally
            {
                // Removed in finally so later tests run without it.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\inPhoto"))
                    key.DeleteValue("TLCEnabled");
            }
        }

        [Fact]
        public void VoiceCountdownSpeaksThenCaptures()
        {
            CoreSettings.Default.VoiceInformant = true;
            CoreSettings.Default.CountdownSeconds = 2;
            TextWriter console = Console.Out;
            var spoken = new StringWriter();
            // SpeechSynthesizer writes each phrase as one line to Console.Out, so swapping the
            // writer records what was spoken.
            Console.SetOut(spoken);
            try
            {
                StartLive();
                Click("btnCaptureFile");
                TestEnv.Until(() => On(() => Field<Control>("informantCountdown").Visible));
                // While the countdown shows, no shot has been taken yet.
                Assert.Empty(Shots());
                TestEnv.Until(() => Shots().Length == 1);
                // A two-second countdown speaks "2" and then "1".
                Assert.Equal(new[] { "2", "1" }, spoken.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        [Fact]
        public void FaceTrackingFramesTheFace()
        {
            CoreSettings.Default.EnableFaceTracking = true;
            CoreSettings.Default.FaceDetectionHelper = true;
            StartLive();
            // Bright yellow samples show a frame drawn around the face the processor found.
            TestEnv.Until(() => PreviewPixels(c => c.R > 200 && c.G > 200 && c.B < 60) > 50);

            // The helper window keeps to the Processing settings after a dialog has disabled it,
            // and its edit is saved when the program's window closes.
            PropertyGrid grid = On(() => Dialog<FaceDetectorConfigure>().Controls.OfType<PropertyGrid>().Single());
            Click("btnProcessingSettings");
            var options = Dialog<OptionsForm>();
            Press(options, "btnCancel");
            TestEnv.Until(() => !On(() => options.Visible));
            // Two levels up from the selected property is the grid's root, whose children are the
            // categories shown.
            GridItem root = On(() => grid.SelectedGridItem.Parent.Parent);
            Assert.Equal(new[] { "Processing" }, On(() => root.GridItems.Cast<GridItem>().Select(i => i.Label).ToArray()));
            On(() =>
               {
                   // Set through TypeDescriptor, the path a grid edit takes, so the change behaves
                   // like a user's.
                   TypeDescriptor.GetProperties(grid.SelectedObject)["FaceTrackingSpeed"].SetValue(grid.SelectedObject, 55);
                   return 0;
               });
            Exit();
            CoreSettings.Default.Reload();
            Assert.Equal(55, CoreSettings.Default.FaceTrackingSpeed);
        }

        [Fact]
        public void WindowPlacementIsKept()
        {
            StartLive();
            // Set now, then expected back unchanged after a restart.
            On(() => form.Bounds = new Rectangle(30, 40, 1000, 700));
            Exit();
            StartLive();
            Assert.Equal(new Rectangle(30, 40, 1000, 700), On(() => form.Bounds));
        }

        [Fact]
        public void LostCameraEmptiesTheLiveView()
        {
            // A 200 ms check interval makes the lost camera noticed quickly.
            GuiSettings.Default.CameraCheckInterval = 200;
            GuiSettings.Default.Save();
            StartLive();
            // Deleting the device file unplugs the camera.
            File.Delete(Path.Combine(devices, "Virtual Camera.txt"));
            TestEnv.Until(() => On(() => LiveView.Image == null && !form.IsCameraConnected));
            Assert.Equal("No camera connected", Status("statusLabel"));
        }

        /// <summary>
        /// The program keeps its settings in a file of its own: a first run makes it, the values
        /// saved here are copied into it, and a second run, a fresh process, resets them.
        /// </summary>
        [Fact]
        public void ResetSwitchRestoresTheDefaults()
        {
            // A first run in its own process creates the program's own user.config beside this
            // process's.
            Assert.Equal(0, RunProgram("/reset"));
            CoreSettings.Default.HideToTray = true;
            CoreSettings.Default.Save();
            GuiSettings.Default.LastRotation = Rotation.Rotate90;
            GuiSettings.Default.Save();
            string[] files = Directory.GetFiles(Path.Combine(TestEnv.Root, "data"), "user.config", SearchOption.AllDirectories);
            // The program's file is the one whose path holds its executable's name; the other
            // belongs to this test process.
            string programs = files.Single(f => f.Contains("Capture.exe"));
            // Overwrites the program's file with the one holding HideToTray True and LastRotation
            // Rotate90.
            File.Copy(files.Single(f => f != programs), programs, true);

            // A second run with /reset must write the defaults back: False and None.
            Assert.Equal(0, RunProgram("/reset"));
            var values = XDocument.Load(programs).Descendants("setting").ToDictionary(s => (string) s.Attribute("name"), s => s.Value.Trim());
            Assert.Equal("False", values["HideToTray"]);
            Assert.Equal("None", values["LastRotation"]);
        }

        [Fact]
        public void RunServiceExitsWithTheLicenceRefusal()
        {
            // 1 is the refusal that LicenceServer.RunService returns.
            Assert.Equal(1, RunProgram("RunService"));
        }
    }
}
