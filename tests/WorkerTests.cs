/*
 * Tests the Core worker, the rotation processor and the main form controller with fakes in place
 * of a device and a window. FakeCamera pushes frames straight into the worker, and Fill paints
 * solid colours while also acting as a processor. Capture runs a file capture into a temporary
 * folder for each test, and AnsweringNo dismisses any message box the worker shows on the way.
 * Files are named by timestamp, which is why Occupy can set up name collisions ahead of time.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Mars.Common;
using Mars.Common.Controls;
using Mars.Common.Interfaces;
using Mars.inPhoto.Core;
using Mars.inPhoto.Core.Interfaces;
using Mars.inPhoto.Core.Processors;
using Xunit;
using CoreSettings = Mars.inPhoto.Core.Properties.Settings;
using TestWorker = Mars.inPhoto.Core.Worker<Mars.Common.Interfaces.ICameraInfo, Mars.Common.Interfaces.ImageInfoBase>;

namespace Mars.Tests
{
    /// <summary>
    /// Rules of the Core worker, rotation and main form controller (on a fake main form).
    /// </summary>
    public class WorkerTests : IDisposable
    {
        /// <summary>
        /// This is an instance field, and xUnit creates a new instance for each test, so each test
        /// saves into its own folder, which Dispose removes.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "worker-" + Guid.NewGuid().ToString("N"));

        static WorkerTests()
        {
            // Runs once for the class, before any test changes the shared settings.
            TestEnv.ResetSettings();
        }

        public void Dispose()
        {
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        [Fact]
        public void PreviewAndShotProcessorsStayApart()
        {
            var camera = new FakeCamera();
            var worker = new TestWorker();
            worker.AddProcessor(new Fill { Color = Color.Red, Mode = ProcessorMode.PreviewOnly });
            worker.AddProcessor(new Fill { Color = Color.Blue, Mode = ProcessorMode.ShotOnly });
            worker.SetCamera(camera);
            Color preview = Color.Empty;
            // Send raises NewFrame synchronously, so this is set before the asserts below run.
            worker.NewResult += (frame, info) => preview = frame.GetPixel(0, 0);

            camera.Send(Solid(Color.Lime));

            Assert.Equal(Color.Red.ToArgb(), preview.ToArgb());
            // The PreviewOnly red fill reaches the preview but leaves the source frame lime.
            Assert.Equal(Color.Lime.ToArgb(), worker.LastResult.Source.GetPixel(0, 0).ToArgb());
            // The shot is grey, so a blue saved pixel shows that only the ShotOnly fill was
            // applied. Single holds because the folder is new for this test.
            Assert.True(Capture(worker, true, out bool asked));
            using (var saved = new Bitmap(Directory.GetFiles(folder).Single()))
                Assert.True(saved.GetPixel(4, 4).B > 200 && saved.GetPixel(4, 4).R < 50);
        }

        [Fact]
        public void RotationStepsWrapBothWays()
        {
            var rotate = new RotateProcessor<ImageInfoBase>();
            rotate.RotateLeft();
            // A left step from the start gives 270, so the two right steps pass 0 and land on 90.
            Assert.Equal(Rotation.Rotate270, rotate.RotateFlip);
            rotate.RotateRight();
            rotate.RotateRight();
            Assert.Equal(Rotation.Rotate90, rotate.RotateFlip);
        }

        [Fact]
        public void ExistingFileIsOverwrittenOnlyWhenAllowed()
        {
            var worker = new TestWorker();

            // Every name a shot could get in the next ten seconds already exists, so the save is
            // sure to collide.
            string[] files = Occupy();
            Assert.False(Capture(worker, false, out bool asked));
            // With overwriting off, the worker asks first, and the No answer leaves every file as
            // it was.
            Assert.True(asked);
            Assert.All(files, f => Assert.Equal("old", File.ReadAllText(f)));

            files = Occupy();
            Assert.True(Capture(worker, true, out asked));
            Assert.False(asked);
            // With overwriting on, no question is asked and only the name the shot took is
            // replaced.
            Assert.Single(files, f => File.ReadAllText(f) != "old");
        }

        [Fact]
        public void CaptureDoesNothingWhileDisabled()
        {
            CoreSettings.Default.VoiceInformant = false;
            var form = new FakeMainForm { FileEnabled = true };
            var controller = new MainFormController(form);

            // The fake form reports Twain capture as disabled, so the controller refuses without
            // calling the form.
            Assert.False(controller.CaptureImage(ApplicationMode.Twain));
            Assert.True(controller.CaptureImage(ApplicationMode.File));
            form.FileEnabled = false;
            Assert.False(controller.CaptureImage(ApplicationMode.File));
            // Only the File call made while capture was enabled reached the form's CaptureImage.
            Assert.Equal(1, form.Captures);
        }

        // Captures a grey shot into the folder; asked: a question came (answered No).
        private bool Capture(TestWorker worker, bool overwrite, out bool asked)
        {
            CoreSettings.Default.SaveFolder = folder;
            CoreSettings.Default.AskBeforeSave = false;
            CoreSettings.Default.OverwriteExistingImage = overwrite;
            // The shot goes to a temp file, and the assert below expects ProcessCaptured to have
            // removed it.
            string shot = Path.GetTempFileName();
            Solid(Color.Gray).Save(shot);
            bool result = false;
            asked = AnsweringNo(() => result = worker.ProcessCaptured(shot, ApplicationMode.File, new FakeMainForm()));
            Assert.False(File.Exists(shot));
            return result;
        }

        // Runs the action answering No (or OK) to message boxes; true when one came.
        private static bool AnsweringNo(Action action)
        {
            bool shown = false;
            // A Windows Forms timer ticks only while messages are pumped, which happens inside a
            // modal message box's own loop while action runs.
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        shown = true;
                        // Clicks the last button of each open form, taken here to be No or OK.
                        box.Controls.OfType<Button>().Last().PerformClick();
                    }
                };
                timer.Start();
                action();
            }
            return shown;
        }

        // Makes the files that shots of the next seconds would be saved as.
        private string[] Occupy()
        {
            Directory.CreateDirectory(folder);
            DateTime now = DateTime.Now;
            string[] files = Enumerable.Range(0, 10)
                .Select(s => Path.Combine(folder, now.AddSeconds(s).ToString("yyyyMMdd_HHmmss") + ".jpg")).ToArray();
            foreach (string file in files)
                File.WriteAllText(file, "old");
            return files;
        }

        private static Bitmap Solid(Color color)
        {
            // Fill clears the given bitmap in place and returns it, so the result is a new 8x8
            // bitmap in a single colour.
            return new Fill { Color = color }.Process(new Bitmap(8, 8), null);
        }

        private class Fill : ImageProcessor<ImageInfoBase>
        {
            public Color Color;

            public override Bitmap Process(Bitmap image, ImageInfoBase imageInfo)
            {
                using (Graphics g = Graphics.FromImage(image))
                    g.Clear(Color);
                return image;
            }
        }

        private class FakeCamera : ICamera<ICameraInfo, ImageInfoBase>
        {
            public event CameraEventHandler<ICameraInfo, ImageInfoBase> PlayingStarted;
            public event PlayingFinishedEventHandler<ICameraInfo, ImageInfoBase> PlayingFinished;
            public event NewFrameEventHandler<ICameraInfo, ImageInfoBase> NewFrame;
            public bool IsRunning => true;
            public string DisplayName => "Fake";
            /// <summary>
            /// Calls the NewFrame subscribers directly on the calling thread, with no image info.
            /// </summary>
            public void Send(Bitmap frame) => NewFrame(this, frame, null);
        }

        private class FakeMainForm : IMainForm
        {
            public bool FileEnabled;
            public int Captures;
            public event EventHandler FormActivated;
            public FormWindowState WindowState => FormWindowState.Normal;
            public Point Location => Point.Empty;
            public Size Size => Size.Empty;
            public IMainFormSettings Settings => null;
            public bool IsCaptureToTwainEnabled => false;
            public bool IsCaptureToFileEnabled => FileEnabled;
            public bool IsUpdateAeAfEnabled => false;
            public bool IsCameraConnected => false;
            public Size LiveViewSize => Size.Empty;
            public Size LastPreviewFrameSize => Size.Empty;
            public ToolStripItem GridMenuItem { get; } = new ToolStripMenuItem();
            public ToolStripItem CrossHairMenuItem { get; } = new ToolStripMenuItem();
            public bool CheckPassword() => true;
            public void SetStatusText(string text) { }
            /// <summary>
            /// Counts each call and always returns true.
            /// </summary>
            public bool CaptureImage(ApplicationMode mode) => ++Captures > 0;
            public void UpdateAeAf() { }
            public void SetOverlay(DrawOverlay overlay) { }
        }
    }
}
