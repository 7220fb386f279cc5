using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Mars.Common;
using Mars.Common.Interfaces;
using Mars.Common.Logging;
using Mars.Common.Tools;
using Mars.inPhoto.Core.Interfaces;
using Mars.inPhoto.Core.Processors;
using Mars.inPhoto.Core.Properties;

namespace Mars.inPhoto.Core
{
    public delegate void NewResultEventHandler(Bitmap previewFrame, ImageInfoBase imageInfo);

    /// <summary>
    /// What the worker kept of the last frame.
    /// </summary>
    public class WorkerResult
    {
        /// <summary>
        /// The last raw frame of the camera.
        /// </summary>
        public Bitmap Source { get; set; }
    }

    /// <summary>
    /// Runs the camera frames through the preview processors and the captured shot through the
    /// shot processors, then saves the shot or hands it to TWAIN.
    /// </summary>
    public class Worker<TCameraInfo, TImageInfo>
        where TCameraInfo : ICameraInfo
        where TImageInfo : ImageInfoBase
    {
        private readonly object syncRoot = new object();
        private readonly List<ImageProcessor<TImageInfo>> processors = new List<ImageProcessor<TImageInfo>>();
        private readonly WorkerResult lastResult = new WorkerResult();
        private ICamera<TCameraInfo, TImageInfo> camera;

        /// <summary>
        /// Raised on the camera thread with the processed preview, which is disposed after the
        /// handlers return.
        /// </summary>
        public event NewResultEventHandler NewResult;

        /// <summary>
        /// Held while a frame is processed and while LastResult is read.
        /// </summary>
        public object SyncRoot
        {
            get { return syncRoot; }
        }

        public WorkerResult LastResult
        {
            get { return lastResult; }
        }

        /// <summary>
        /// Takes frames from this camera instead of the previous one; null detaches.
        /// </summary>
        public void SetCamera(ICamera<TCameraInfo, TImageInfo> newCamera)
        {
            if (camera != null)
                camera.NewFrame -= CameraNewFrame;

            camera = newCamera;

            if (camera != null)
                camera.NewFrame += CameraNewFrame;
        }

        /// <summary>
        /// Processors run in the order they were added.
        /// </summary>
        public void AddProcessor(ImageProcessor<TImageInfo> processor)
        {
            lock (syncRoot)
            {
                processors.Add(processor);
            }
        }

        /// <summary>
        /// The frame is ours: it is kept as the last raw frame until the next one arrives.
        /// </summary>
        private void CameraNewFrame(ICamera<TCameraInfo, TImageInfo> sender, Bitmap frame, TImageInfo info)
        {
            Bitmap preview;
            lock (syncRoot)
            {
                if (lastResult.Source != null)
                    lastResult.Source.Dispose();
                lastResult.Source = frame;

                preview = RunProcessors((Bitmap)frame.Clone(), info, ProcessorMode.PreviewOnly);
            }

            try
            {
                NewResultEventHandler handler = NewResult;
                if (handler != null)
                    handler(preview, info);
            }
            finally
            {
                preview.Dispose();
            }
        }

        /// <summary>
        /// Runs the enabled processors of that mode; a bitmap a processor replaced is disposed.
        /// </summary>
        private Bitmap RunProcessors(Bitmap image, TImageInfo info, ProcessorMode mode)
        {
            foreach (ImageProcessor<TImageInfo> processor in processors)
            {
                if (!processor.IsEnabled || processor.Mode != mode)
                    continue;

                Bitmap result = processor.Process(image, info);
                if (result != image)
                {
                    image.Dispose();
                    image = result;
                }
            }
            return image;
        }

        /// <summary>
        /// Processes the shot in file, then hands it to TWAIN (Twain mode) or saves it as a JPEG.
        /// The file is deleted in any case.
        /// </summary>
        /// <returns>false only when the user cancelled the saving.</returns>
        public bool ProcessCaptured(string file, ApplicationMode mode, IMainForm mainForm)
        {
            try
            {
                // Loaded into memory, so the file is not locked.
                Bitmap shot;
                using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(file)))
                using (Bitmap loaded = new Bitmap(stream))
                {
                    shot = new Bitmap(loaded);
                }

                lock (syncRoot)
                {
                    shot = RunProcessors(shot, default(TImageInfo), ProcessorMode.ShotOnly);
                }

                using (shot)
                {
                    if (mode == ApplicationMode.Twain)
                    {
                        shot.Save(file, ImageFormat.Bmp);
                        UnmanagedUtilities.TransferImage(file);
                        Log.Info("Image sent to TWAIN");
                        mainForm.SetStatusText("Image sent to TWAIN");
                        return true;
                    }
                    return SaveToFile(shot, mainForm);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        private static bool SaveToFile(Bitmap shot, IMainForm mainForm)
        {
            string folder = Settings.Default.SaveFolder;
            if (String.IsNullOrEmpty(folder))
                folder = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);

            string fileName = DateTime.Now.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture) + ".jpg";
            string path = Path.Combine(folder, fileName);

            if (Settings.Default.AskBeforeSave)
            {
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    dialog.InitialDirectory = folder;
                    dialog.FileName = fileName;
                    dialog.Filter = "JPEG (*.jpg)|*.jpg";
                    dialog.DefaultExt = "jpg";
                    // The overwrite question below follows OverwriteExistingImage.
                    dialog.OverwritePrompt = false;
                    if (dialog.ShowDialog() != DialogResult.OK)
                    {
                        Log.Info("Saving cancelled");
                        return false;
                    }
                    path = dialog.FileName;
                }
            }

            if (File.Exists(path) && !Settings.Default.OverwriteExistingImage)
            {
                string question = String.Format("The file {0} already exists. Overwrite it?", path);
                if (MessageBox.Show(question, AppInfo.ProductName, MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    Log.InfoFormat("Not overwriting {0}", path);
                    return false;
                }
            }

            shot.Save(path, ImageFormat.Jpeg);
            Log.InfoFormat("Saved to {0}", path);
            mainForm.SetStatusText("Saved to " + path);
            return true;
        }
    }
}
