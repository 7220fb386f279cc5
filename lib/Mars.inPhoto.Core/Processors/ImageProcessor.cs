using System.Drawing;
using Mars.Common.Interfaces;

namespace Mars.inPhoto.Core.Processors
{
    /// <summary>
    /// One step of the image pipeline. Process may change the bitmap in place and return it, or
    /// return a new bitmap.
    /// </summary>
    public abstract class ImageProcessor<TImageInfo> where TImageInfo : ImageInfoBase
    {
        protected ImageProcessor()
        {
            IsEnabled = true;
        }

        public ProcessorMode Mode { get; set; }

        public bool IsEnabled { get; set; }

        public abstract Bitmap Process(Bitmap image, TImageInfo imageInfo);
    }
}
