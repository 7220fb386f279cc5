/*
 * Starts the single-instance desktop app. Main handles the reset, service and second-instance
 * cases first, then sets up reporting, logging, languages and activation, opens MainForm and runs
 * its message loop. The TWAIN listener raises its events off the UI thread. Each handler re-posts
 * itself to the form's thread, then switches the application mode or shows the form and flags a
 * capture. The handlers are subscribed before the listener starts and removed in the finally block
 * after the loop ends. Until MainForm is created, the static mainForm stays null and every handler
 * returns without acting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Mars.Common;
using Mars.Common.Exeptions;
using Mars.Common.Logging;
using Mars.Common.Tools;
using Mars.inPhoto.Core.FaceDetectionConfigure;
using Mars.inPhoto.Core.Options;
using Mars.inPhoto.Core.Protection;

using Mars.inPhoto.Core;

namespace Mars.inPhoto.WDM.Gui
{
    static class Program
    {
        /// <summary>
        /// Set once in Main just before Application.Run; the listener handlers read it from other
        /// threads and treat null as not yet ready.
        /// </summary>
        private static MainForm mainForm;

        /// <summary>
        /// BeginInvoke posts the same handler with the same arguments to the UI thread without
        /// waiting, so the listener thread is never blocked; the posted call then finds
        /// InvokeRequired false and changes the mode.
        /// </summary>
        private static void TwainOnCloseDs(object sender, EventArgs e)
        {
            if (mainForm == null)
                return;
            
            if (mainForm.InvokeRequired)
            {
                // marshal the call to the main thread
                mainForm.BeginInvoke(new EventHandler(TwainOnCloseDs), new[] { sender, e });
                return;
            }

            mainForm.ChangeAppMode(ApplicationMode.Normal);
        }

        private static void TwainOnOpenDs(object sender, EventArgs e)
        {
            if (mainForm == null)
                return;

            if (mainForm.InvokeRequired)
            {
                // marshal the call to the main thread
                mainForm.BeginInvoke(new EventHandler(TwainOnOpenDs), new[] { sender, e });
                return;
            }

            mainForm.ChangeAppMode(ApplicationMode.Twain);
        }

        private static void TwainOnGoToForeground(object sender, EventArgs e)
        {
            if (mainForm == null)
                return;

            if (mainForm.InvokeRequired)
            {
                // marshal the call to the main thread
                mainForm.BeginInvoke(new EventHandler(TwainOnGoToForeground), new[] { sender, e });
                return;
            }

            ShowMainForm();
        }

        /// <summary>
        /// Callers check mainForm for null first, because this method dereferences it directly;
        /// Show is skipped for an already visible form, but the form is always brought to the
        /// front.
        /// </summary>
        private static void ShowMainForm()
        {
            if (!mainForm.Visible)
                mainForm.Show();

            UnmanagedUtilities.BringAppToFront(mainForm.Handle);
        }

        /// <summary>
        /// Order matters: the form is shown and brought forward before ShouldCapture is set, so the
        /// capture request reaches a visible form.
        /// </summary>
        private static void OnCapture(object sender, EventArgs e)
        {
            if (mainForm == null)
                return;

            if (mainForm.InvokeRequired)
            {
                // marshal the call to the main thread
                mainForm.BeginInvoke(new EventHandler(OnCapture),
                    new[] { sender, e });
                return;
            }

            ShowMainForm();

            mainForm.ShouldCapture = true;
        }

        private static readonly string cameraPattern = "/camera=(.+)";

        /// <summary>
        /// The pattern is not anchored and ignores case, so "/CAMERA=Front" and "x/camera=Front"
        /// both match; group 1 takes everything after the equals sign, giving "Front".
        /// </summary>
        private static readonly Regex cameraRegex = new Regex(cameraPattern, RegexOptions.IgnoreCase);

        [STAThread]
        static void Main(string[] args)
        {
            // When the reset options are handled the process ends here, before any logging,
            // instance check or form setup.
            if (ResetOptions.Reset(args, MainForm.ResetOptions))
                return;

            CommandLine.ProcCommandLine(args);

            // A "RunService" argument runs only the activation service and ends the process with
            // its result code as the exit code, skipping all GUI setup.
            foreach (string arg in args)
                if (arg == "RunService")
                {
                    var code = ActivationCheck.StartActivationService();
                    Environment.Exit((int) code);
                }

            // A second launch exits at once; with /capture it also checks the second named
            // instance before leaving, and the result of that call is not used.
            if (UnmanagedUtilities.IsAppAlreadyRunning("inPhoto2Running"))
            {
                if (args.Contains("/capture"))
                    UnmanagedUtilities.IsAppAlreadyRunning("inPhoto2Capture");
                return;
            }

            // Relative paths then resolve against the executable's folder, which is where the bare
            // file names in filesForReport are looked up.
            Directory.SetCurrentDirectory(Path.GetDirectoryName(Application.ExecutablePath));

            // Only the file name of the application config is kept; an empty or null value is left
            // as it is.
            string configFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            if (!String.IsNullOrEmpty(configFile))
                configFile = Path.GetFileName(configFile);

            // The per-user config path is the file that user-scoped settings are saved to, so it
            // is added to the report files.
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
            string configPath = config.FilePath;

            string [] filesForReport = new string [] { configFile, configPath, "activationlib.dll.config" };
            AppInfo.Init("inPhoto", AssemblyVersion, DeviceType.Dslr, ProductType.Basic, filesForReport);
            AppInfo.LoadPersonalizeStrings();

            UnhandledExceptionsHandler.Start();
            foreach (string file in filesForReport)
                UnhandledExceptionsHandler.AddReportFile(file);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Log.Init();
            Log.Info("Started");

            // Load Languages
            Languages.LoadList();
            // Reads the language from the Core project's settings, not from the Settings class in
            // this project.
            Languages.SelectedId = Mars.inPhoto.Core.Properties.Settings.Default.Language;

            ProtectionStatus.DemoMode = true;
            ProtectionStatus.AppCode = (byte) ProductCode.inPhoto2;
            ActivationCheck.Handle();

            // Handlers are attached before the listener starts so that no event raised early is
            // missed; until mainForm exists they return at once.
            UnmanagedUtilities.OnGoToForeground += TwainOnGoToForeground;
            UnmanagedUtilities.OnOpenDS += TwainOnOpenDs;
            UnmanagedUtilities.OnCloseDS += TwainOnCloseDs;
            UnmanagedUtilities.OnCapture += OnCapture;


            UnmanagedUtilities.StartTWAINListener();
            try
            {
                bool twain = args.Contains("/twain");

                var appMode = twain ? ApplicationMode.Twain : ApplicationMode.Normal;
                mainForm = new MainForm(appMode);

                if (args.Contains("/capture"))
                    mainForm.ShouldCapture = true;

                // ParseCameraName is only reached when at least one argument matches, so its First
                // call cannot throw.
                if (args.Any(cameraRegex.IsMatch))
                    mainForm.CameraName = ParseCameraName(args);

                Application.Run(mainForm);

            }
            finally
            {
                // Runs even if the form or the message loop throws: the listener stops first, then
                // the handlers are detached so no event reaches a closed form.
                UnmanagedUtilities.StopTWAINListener();

                UnmanagedUtilities.OnGoToForeground -= TwainOnGoToForeground;
                UnmanagedUtilities.OnOpenDS -= TwainOnOpenDs;
                UnmanagedUtilities.OnCloseDS -= TwainOnCloseDs;
                UnmanagedUtilities.OnCapture -= OnCapture;

                UnhandledExceptionsHandler.Stop();
            }
        }

        /// <summary>
        /// With several /camera arguments the first match wins.
        /// </summary>
        private static string ParseCameraName(IEnumerable<string> args)
        {
            string argValue = args.First(cameraRegex.IsMatch);
            return cameraRegex.Match(argValue).Groups[1].Value;
        }

        private static string AssemblyVersion
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }
    }
}
