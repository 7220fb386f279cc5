using System.Drawing;
using Mars.Common.Interfaces;

namespace Mars.inPhoto.Core.Processors
{
    /// <summary>
    /// Turns the image by a multiple of 90 degrees clockwise.
    /// </summary>
    public class RotateProcessor<TImageInfo> : ImageProcessor<TImageInfo> where TImageInfo : ImageInfoBase
    {
        public Rotation RotateFlip { get; set; }

        /// <summary>
        /// One step clockwise; Rotate270 wraps to None.
        /// </summary>
        public void RotateRight()
        {
            RotateFlip = (Rotation)(((int)RotateFlip + 1) % 4);
        }

        /// <summary>
        /// One step counter-clockwise; None wraps to Rotate270.
        /// </summary>
        public void RotateLeft()
        {
            RotateFlip = (Rotation)(((int)RotateFlip + 3) % 4);
        }

        public void ResetRotation()
        {
            RotateFlip = Rotation.None;
        }

        /// <summary>
        /// Rotates the bitmap in place.
        /// </summary>
        public override Bitmap Process(Bitmap image, TImageInfo imageInfo)
        {
            switch (RotateFlip)
            {
                case Rotation.Rotate90:
                    image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    break;
                case Rotation.Rotate180:
                    image.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    break;
                case Rotation.Rotate270:
                    image.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    break;
            }
            return image;
        }
    }
}
