/*
 * Coordinates this process with other processes through named files in the temp folder.
 * IsAppAlreadyRunning holds a one-byte lock on a file for the life of the process.
 * StartTWAINListener starts a background thread that looks for four signal files every 200 ms,
 * deletes each one it finds and raises the matching static event on that thread, with a null
 * sender. NotifyDSClose and TransferImage write files the other way. Handlers run off the UI
 * thread, so any that touch forms have to marshal to it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Mars.Common.Logging;

namespace Mars.Common.Tools
{
    /// <summary>
    /// Talks to other processes through files in the temp folder: the single-instance lock and
    /// the signals of the TWAIN data source.
    /// </summary>
    public static class UnmanagedUtilities
    {
        private const string OpenDSFile = "inPhoto2OpenDS";
        private const string CloseDSFile = "inPhoto2CloseDS";
        private const string GoToForegroundFile = "inPhoto2GoToForeground";
        private const string CaptureFile = "inPhoto2Capture";
        private const string DSCloseFile = "inPhoto2DSClose";
        private const string ImageFile = "inPhoto2Image.bmp";
        /// <summary>
        /// Milliseconds the listener sleeps between sweeps. This also bounds how long
        /// StopTWAINListener waits for the thread to notice the stop.
        /// </summary>
        private const int PollInterval = 200;

        /// <summary>
        /// Locks held until the process exits.
        /// </summary>
        private static readonly List<FileStream> heldLocks = new List<FileStream>();
        /// <summary>
        /// Guards heldLocks, listenerThread and the start/stop transitions.
        /// </summary>
        private static readonly object syncRoot = new object();
        private static Thread listenerThread;
        /// <summary>
        /// Volatile so the listener thread sees a stop made on another thread without a lock.
        /// </summary>
        private static volatile bool listening;

        public static event EventHandler OnOpenDS;
        public static event EventHandler OnCloseDS;
        public static event EventHandler OnGoToForeground;
        public static event EventHandler OnCapture;

        /// <summary>
        /// Creates and locks &lt;temp&gt;/&lt;name&gt;; true when another process already holds the lock.
        /// </summary>
        public static bool IsAppAlreadyRunning(string name)
        {
            string path = Path.Combine(Path.GetTempPath(), name);
            FileStream stream = null;
            try
            {
                // FileShare.ReadWrite lets a second process open the file, so that the lock, not
                // the open, decides the outcome.
                stream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete);
                // Another process holding byte 0 makes this throw IOException, which is the
                // "already running" answer.
                stream.Lock(0, 1);
            }
            catch (IOException)
            {
                if (stream != null)
                    stream.Dispose();
                return true;
            }

            // The open stream is kept so the lock lasts; closing or collecting it would release
            // the byte.
            lock (syncRoot)
                heldLocks.Add(stream);
            return false;
        }

        /// <summary>
        /// Clears stale signal files, then polls for them on a background thread.
        /// </summary>
        public static void StartTWAINListener()
        {
            lock (syncRoot)
            {
                // A second start while a thread is running does nothing.
                if (listenerThread != null)
                    return;

                // Deletes leftover signals so an earlier run's requests don't fire at start. The
                // outgoing DSClose file is left alone.
                foreach (string name in new[] { OpenDSFile, CloseDSFile, GoToForegroundFile, CaptureFile })
                    TryDelete(TempFile(name));

                listening = true;
                listenerThread = new Thread(Listen) { IsBackground = true, Name = "TWAIN listener" };
                listenerThread.Start();
            }
        }

        public static void StopTWAINListener()
        {
            Thread thread;
            lock (syncRoot)
            {
                thread = listenerThread;
                listenerThread = null;
                listening = false;
            }
            // Not joined when called from a handler on the listener thread itself, because that
            // thread would then wait on itself forever.
            if (thread != null && thread != Thread.CurrentThread)
                thread.Join();
        }

        /// <summary>
        /// Tells the TWAIN data source that the program left TWAIN mode.
        /// </summary>
        public static void NotifyDSClose()
        {
            File.WriteAllText(TempFile(DSCloseFile), "");
        }

        /// <summary>
        /// Hands the captured image to the TWAIN data source as &lt;temp&gt;/inPhoto2Image.bmp,
        /// moved into place whole.
        /// </summary>
        public static void TransferImage(string imageFile)
        {
            string target = TempFile(ImageFile);
            // The image is written under a different name first, so a reader of the target never
            // sees a half-written bitmap.
            string partial = target + ".tmp";
            // Whatever format the source has, it is converted to BMP. Disposing the bitmap
            // releases its hold on the source file.
            using (var image = new Bitmap(imageFile))
                image.Save(partial, ImageFormat.Bmp);
            // File.Move fails when the destination exists, so any earlier image is removed first.
            TryDelete(target);
            File.Move(partial, target);
        }

        /// <summary>
        /// Restores and activates the form of the handle.
        /// </summary>
        public static void BringAppToFront(IntPtr handle)
        {
            // Null for a handle that is not a form of this process, and then nothing happens.
            var form = Control.FromHandle(handle) as Form;
            if (form == null)
                return;

            // Restored before Show and Activate, because activating a minimized window leaves it
            // minimized.
            if (form.WindowState == FormWindowState.Minimized)
                form.WindowState = FormWindowState.Normal;
            form.Show();
            form.Activate();
            form.BringToFront();
        }

        private static void Listen()
        {
            while (listening)
            {
                // One sweep checks the four signals in a fixed order, so several found together
                // are raised open, close, foreground, capture.
                Check(OpenDSFile, () => OnOpenDS);
                Check(CloseDSFile, () => OnCloseDS);
                Check(GoToForegroundFile, () => OnGoToForeground);
                Check(CaptureFile, () => OnCapture);
                Thread.Sleep(PollInterval);
            }
        }

        private static void Check(string name, Func<EventHandler> handler)
        {
            // Checked before each file, so a stop made during a sweep skips the remaining signals.
            if (!listening)
                return;

            string path = TempFile(name);
            // A signal counts only once its file is deleted. If the delete fails, no event is
            // raised and the file is tried again on the next sweep.
            if (!File.Exists(path) || !TryDelete(path))
                return;

            try
            {
                // The event field is read at this moment, so subscribers added after the listener
                // started are included.
                handler().RaiseSafe(null, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                // a failing handler must not end the listener
                Log.Error("TWAIN signal " + name + " failed", ex);
            }
        }

        private static string TempFile(string name)
        {
            return Path.Combine(Path.GetTempPath(), name);
        }

        /// <summary>
        /// Deleting a missing file does not throw, so this returns true for it. Locked or protected
        /// files return false instead of throwing.
        /// </summary>
        private static bool TryDelete(string path)
        {
            try
            {
                File.Delete(path);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}
