using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Mars.Common.Interfaces;
using Stubs;

namespace Mars.inPhoto.WDM
{
    /// <summary>
    /// Plays a video device on a background capture thread. Events are raised on that thread.
    /// </summary>
    public class Camera : ICamera<CameraInfo, ImageInfo>, IDisposable
    {
        /// <summary>
        /// About 15 frames per second.
        /// </summary>
        private const int FrameInterval = 66;

        private readonly object syncRoot = new object();
        private readonly ManualResetEvent stopEvent = new ManualResetEvent(false);
        private CameraInfo cameraInfo;
        private VideoDevice device;
        private Thread captureThread;
        private volatile bool isRunning;
        private volatile bool paused;

        public Camera()
        {
            CameraCheckInterval = 2000;
        }

        public event CameraEventHandler<CameraInfo, ImageInfo> PlayingStarted;

        public event PlayingFinishedEventHandler<CameraInfo, ImageInfo> PlayingFinished;

        public event NewFrameEventHandler<CameraInfo, ImageInfo> NewFrame;

        /// <summary>
        /// How often (ms) the capture thread checks that the device is still plugged in.
        /// </summary>
        public int CameraCheckInterval { get; set; }

        /// <summary>
        /// Asked for by Init when the device offers it; else the device keeps its own.
        /// </summary>
        public Size DesiredFrameSize { get; set; }

        public int DesiredBpp { get; set; }

        /// <summary>
        /// The size of the first frame since the last Start.
        /// </summary>
        public Size LastFrameSize { get; private set; }

        public int LastBpp { get; private set; }

        /// <summary>
        /// While paused, frames are captured and dropped.
        /// </summary>
        public bool Paused
        {
            get { return paused; }
            set { paused = value; }
        }

        public bool IsRunning
        {
            get { return isRunning; }
        }

        public string DisplayName
        {
            get { return cameraInfo == null ? null : cameraInfo.DisplayName; }
        }

        /// <summary>
        /// Opens the device and applies the desired format where the device offers it.
        /// </summary>
        public void Init(CameraInfo info)
        {
            VideoDevice opened = VideoDevice.Open(info.DisplayName);
            if (opened == null)
                throw new InvalidOperationException(string.Format("The camera \"{0}\" is not connected.", info.DisplayName));

            if (opened.Formats.Contains(DesiredFrameSize))
                opened.FrameSize = DesiredFrameSize;
            if (opened.BitDepths.Contains(DesiredBpp))
                opened.Bpp = DesiredBpp;

            cameraInfo = info;
            device = opened;
        }

        /// <summary>
        /// Starts the capture thread; does nothing while it runs.
        /// </summary>
        public void Start()
        {
            lock (syncRoot)
            {
                if (captureThread != null && captureThread.IsAlive)
                    return;

                stopEvent.Reset();
                captureThread = new Thread(CaptureLoop) { IsBackground = true, Name = "Camera capture" };
                captureThread.Start();
            }
        }

        /// <summary>
        /// Ends the capture thread. A stop that the program asks for does not raise PlayingFinished,
        /// so a restart (a new format, the window shown again) keeps the camera's status.
        /// </summary>
        public void Stop()
        {
            Thread thread;
            lock (syncRoot)
            {
                thread = captureThread;
                captureThread = null;
            }
            if (thread == null)
                return;

            stopEvent.Set();
            if (thread != Thread.CurrentThread)
                thread.Join();
            isRunning = false;
        }

        public void DisplayPropertyPage(IntPtr owner)
        {
            device.ShowSettingsPage(Control.FromHandle(owner));
        }

        /// <summary>
        /// A newly picked format restarts playing, so PlayingStarted reports the new size.
        /// </summary>
        public void DisplayPinPropertyPage(IntPtr owner)
        {
            if (device.ShowFormatPage(Control.FromHandle(owner)))
            {
                Stop();
                Start();
            }
        }

        public void Dispose()
        {
            Stop();
            if (device != null)
            {
                device.Dispose();
                device = null;
            }
            stopEvent.Dispose();
        }

        private void CaptureLoop()
        {
            Stopwatch sinceCheck = Stopwatch.StartNew();
            do
            {
                if (sinceCheck.ElapsedMilliseconds >= CameraCheckInterval)
                {
                    sinceCheck.Restart();
                    if (!device.IsPresent)
                    {
                        isRunning = false;
                        PlayingFinishedEventHandler<CameraInfo, ImageInfo> finished = PlayingFinished;
                        if (finished != null)
                            finished(this, new InvalidOperationException(string.Format("The camera \"{0}\" was disconnected.", DisplayName)));
                        return;
                    }
                }

                Bitmap frame = device.NextFrame();
                if (!isRunning)
                {
                    LastFrameSize = frame.Size;
                    LastBpp = Image.GetPixelFormatSize(frame.PixelFormat);
                    isRunning = true;
                    CameraEventHandler<CameraInfo, ImageInfo> started = PlayingStarted;
                    if (started != null)
                        started(this);
                }

                NewFrameEventHandler<CameraInfo, ImageInfo> newFrame = NewFrame;
                if (paused || newFrame == null)
                    frame.Dispose();
                else
                    newFrame(this, frame, new ImageInfo());
            }
            while (!stopEvent.WaitOne(FrameInterval));
        }
    }
}
