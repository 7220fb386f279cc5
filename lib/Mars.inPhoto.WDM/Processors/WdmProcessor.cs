using System;
using System.Drawing;
using Mars.Common.Tools;
using Mars.inPhoto.Core.Processors;
using Stubs;

namespace Mars.inPhoto.WDM.Processors
{
    /// <summary>
    /// Scales the preview to fit PreviewSize and draws the tracked face frame over it.
    /// </summary>
    public class WdmProcessor : ImageProcessor<ImageInfo>
    {
        private Rectangle trackedFace;

        public WdmProcessor()
        {
            Mode = ProcessorMode.PreviewOnly;
        }

        /// <summary>
        /// The frame is scaled down to fit this size (aspect kept), never up.
        /// </summary>
        public Size PreviewSize { get; set; }

        /// <summary>
        /// The share (%) of the way the tracked frame moves toward the detected face on each frame.
        /// </summary>
        public int FaceTrackingSpeed { get; set; }

        /// <summary>
        /// Forgets the tracked face.
        /// </summary>
        public void ResetResult()
        {
            trackedFace = Rectangle.Empty;
        }

        /// <summary>
        /// Returns a new, scaled bitmap; the given one is left as it is.
        /// </summary>
        public override Bitmap Process(Bitmap image, ImageInfo imageInfo)
        {
            double scale = Math.Min(1.0, DrawingUtils.FitScale(image.Size, PreviewSize));
            Size size = DrawingUtils.Scale(image.Size, scale);
            var preview = new Bitmap(image, Math.Max(1, size.Width), Math.Max(1, size.Height));

            Rectangle face = FaceDetector.Detect(preview);
            if (face.IsEmpty)
                trackedFace = Rectangle.Empty;
            else if (trackedFace.IsEmpty)
                trackedFace = face;
            else
                trackedFace = MoveToward(trackedFace, face, FaceTrackingSpeed);

            if (!trackedFace.IsEmpty)
            {
                using (Graphics g = Graphics.FromImage(preview))
                using (var pen = new Pen(Color.Yellow, 2))
                {
                    g.DrawRectangle(pen, trackedFace);
                }
            }
            return preview;
        }

        /// <summary>
        /// Moves each edge of the tracked frame percent % of the way toward the target's.
        /// </summary>
        internal static Rectangle MoveToward(Rectangle tracked, Rectangle target, int percent)
        {
            return Rectangle.FromLTRB(tracked.Left + (int) Math.Round((target.Left - tracked.Left) * percent / 100.0),
                                      tracked.Top + (int) Math.Round((target.Top - tracked.Top) * percent / 100.0),
                                      tracked.Right + (int) Math.Round((target.Right - tracked.Right) * percent / 100.0),
                                      tracked.Bottom + (int) Math.Round((target.Bottom - tracked.Bottom) * percent / 100.0));
        }
    }
}
