using System;
using System.Drawing;
using System.IO;
using System.Threading;
using Mars.inPhoto.WDM;
using Mars.inPhoto.WDM.Processors;
using Xunit;

namespace Tests
{
    public class WdmTests
    {
        private static readonly string folder = Path.Combine(Path.GetTempPath(), "wdm-tests-" + Guid.NewGuid().ToString("N"));

        public WdmTests()
        {
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("VIDEO_DEVICES", folder);
        }

        private static string Plug(string name)
        {
            string file = Path.Combine(folder, name + ".txt");
            File.WriteAllText(file, "320x240\n160x120\n");
            return file;
        }

        /// <summary>
        /// Starts a camera on the named device and waits for its first frame.
        /// </summary>
        private static Camera StartCamera(string name, Size desiredSize, int desiredBpp)
        {
            var camera = new Camera { CameraCheckInterval = 100, DesiredFrameSize = desiredSize, DesiredBpp = desiredBpp };
            var started = new ManualResetEvent(false);
            camera.PlayingStarted += sender => started.Set();
            camera.Init(new CameraInfo(name));
            camera.Start();
            Assert.True(started.WaitOne(3000), "PlayingStarted was not raised");
            return camera;
        }

        [Fact]
        public void FirstFrameReportsSizeAndStartsPlaying()
        {
            Plug("Test Cam");
            using (Camera camera = StartCamera("Test Cam", Size.Empty, 0))
            {
                Assert.Equal(new Size(320, 240), camera.LastFrameSize);
                Assert.Equal(24, camera.LastBpp);
                Assert.True(camera.IsRunning);
            }
        }

        [Fact]
        public void DesiredFormatIsUsedOnlyWhenTheDeviceOffersIt()
        {
            Plug("Test Cam");
            using (Camera camera = StartCamera("Test Cam", new Size(160, 120), 32))
            {
                Assert.Equal(new Size(160, 120), camera.LastFrameSize);
                Assert.Equal(32, camera.LastBpp);
            }
            using (Camera camera = StartCamera("Test Cam", new Size(1024, 768), 16))
            {
                Assert.Equal(new Size(320, 240), camera.LastFrameSize);
                Assert.Equal(24, camera.LastBpp);
            }
        }

        [Fact]
        public void UnpluggingEndsPlayingWithAnError()
        {
            string file = Plug("Unplug Cam");
            using (Camera camera = StartCamera("Unplug Cam", Size.Empty, 0))
            {
                Exception error = null;
                var finished = new ManualResetEvent(false);
                camera.PlayingFinished += (sender, e) =>
                {
                    error = e;
                    finished.Set();
                };
                File.Delete(file);
                Assert.True(finished.WaitOne(3000), "PlayingFinished was not raised");
                Assert.NotNull(error);
                Assert.Contains("Unplug Cam", error.Message);
                Assert.False(camera.IsRunning);
            }
        }

        [Fact]
        public void FindCameraByNameReturnsNullForAnUnknownName()
        {
            Plug("Test Cam");
            var controller = new CameraController();
            Assert.Null(controller.FindCameraByName("No Such Cam"));
            Assert.Equal("Test Cam", controller.FindCameraByName("Test Cam").DisplayName);
        }

        [Fact]
        public void TrackedFrameMovesByTheGivenShare()
        {
            var tracked = new Rectangle(0, 0, 100, 100);
            var target = new Rectangle(100, 50, 200, 100);
            Assert.Equal(new Rectangle(20, 10, 120, 100), WdmProcessor.MoveToward(tracked, target, 20));
            Assert.Equal(target, WdmProcessor.MoveToward(tracked, target, 100));
        }
    }
}
