/*
 * Tests camera format choice and frame tracking against a fake video device. The constructor
 * points VIDEO_DEVICES at a temporary folder, and Plug writes a device file there that lists frame
 * sizes. StartCamera opens that device and blocks until playback starts, so the first test can
 * read the negotiated frame size and bit depth. The second test checks WdmProcessor.MoveToward
 * directly.
 */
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
        /// <summary>
        /// Static, so all test instances in a run share one folder; creating it again in each
        /// constructor is harmless.
        /// </summary>
        private static readonly string folder = Path.Combine(Path.GetTempPath(), "wdm-tests-" + Guid.NewGuid().ToString("N"));

        public WdmTests()
        {
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("VIDEO_DEVICES", folder);
        }

        private static void Plug(string name)
        {
            File.WriteAllText(Path.Combine(folder, name + ".txt"), "320x240\n160x120\n");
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
            // Fails the test after 3000 ms instead of hanging when the device never starts.
            Assert.True(started.WaitOne(3000), "PlayingStarted was not raised");
            return camera;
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
                // 1024x768 is not in the device file, so the test expects the first listed size,
                // 320x240, and 24 bits instead of the requested 16.
                Assert.Equal(new Size(320, 240), camera.LastFrameSize);
                Assert.Equal(24, camera.LastBpp);
            }
        }

        [Fact]
        public void TrackedFrameMovesByTheGivenShare()
        {
            var tracked = new Rectangle(0, 0, 100, 100);
            var target = new Rectangle(100, 50, 200, 100);
            // Every value moves 20 percent of the way to the target: x goes from 0 to 20 of 100, y
            // from 0 to 10 of 50, width from 100 to 120, and height stays 100.
            Assert.Equal(new Rectangle(20, 10, 120, 100), WdmProcessor.MoveToward(tracked, target, 20));
            Assert.Equal(target, WdmProcessor.MoveToward(tracked, target, 100));
        }
    }
}
