/*
 * Marks over- and under-exposed pixels of a 24 or 32 bpp bitmap in place. It copies the locked
 * pixel rows into a managed array and turns pixels whose three channels are all at or above 250
 * pure red. Pixels whose channels are all at or below 5 become pure blue. It then copies the array
 * back before unlocking, and returns other formats untouched.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Mars.Common.Interfaces;

namespace Mars.inPhoto.Core.Processors
{
    /// <summary>
    /// Paints clipped highlights red and crushed shadows blue, in place, on 24 and 32 bpp images.
    /// </summary>
    public class ExposureControlProcessor<TImageInfo> : ImageProcessor<TImageInfo> where TImageInfo : ImageInfoBase
    {
        private const byte HighLimit = 250;
        private const byte LowLimit = 5;

        public override Bitmap Process(Bitmap image, TImageInfo imageInfo)
        {
            // For example, Format32bppArgb gives 32 / 8 = 4 and Format24bppRgb gives 3, while 8
            // bpp indexed gives 1 and is skipped.
            int bytesPerPixel = Image.GetPixelFormatSize(image.PixelFormat) / 8;
            if (bytesPerPixel != 3 && bytesPerPixel != 4)
                return image;

            Rectangle rect = new Rectangle(0, 0, image.Width, image.Height);
            BitmapData data = image.LockBits(rect, ImageLockMode.ReadWrite, image.PixelFormat);
            try
            {
                int stride = data.Stride;
                // Rows are padded, so stride can exceed width * bytesPerPixel and each row starts
                // at y * stride. A 24 bpp image 101 pixels wide has a stride of 304, not 303.
                byte[] pixels = new byte[stride * image.Height];
                Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);

                for (int y = 0; y < image.Height; y++)
                {
                    int i = y * stride;
                    for (int x = 0; x < image.Width; x++, i += bytesPerPixel)
                    {
                        // Pixels are stored blue, green, red.
                        byte b = pixels[i], g = pixels[i + 1], r = pixels[i + 2];
                        if (b >= HighLimit && g >= HighLimit && r >= HighLimit)
                        {
                            pixels[i] = 0;
                            pixels[i + 1] = 0;
                            pixels[i + 2] = 255;
                        }
                        else if (b <= LowLimit && g <= LowLimit && r <= LowLimit)
                        {
                            // In 32 bpp images the byte at i + 3 is left as it was.
                            pixels[i] = 255;
                            pixels[i + 1] = 0;
                            pixels[i + 2] = 0;
                        }
                    }
                }

                Marshal.Copy(pixels, 0, data.Scan0, pixels.Length);
            }
            finally
            {
                image.UnlockBits(data);
            }
            return image;
        }
    }
}
