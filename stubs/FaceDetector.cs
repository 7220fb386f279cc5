// Stand-in for the face-detection library: finds the box of skin-toned pixels, which is enough to
// find the face that the video device stand-in draws.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Stubs
{
    public static class FaceDetector
    {
        /// <summary>
        /// Returns the bounding box of the skin-toned pixels, or Rectangle.Empty when fewer than 0.5% of
        /// the pixels are skin.
        /// </summary>
        public static Rectangle Detect(Bitmap image)
        {
            if (image == null)
            {
                throw new ArgumentNullException(nameof(image));
            }

            // 24 and 32 bpp frames are read as they are; anything else is converted to 32 bpp by LockBits.
            PixelFormat format = image.PixelFormat;
            if (format != PixelFormat.Format24bppRgb && format != PixelFormat.Format32bppRgb
                && format != PixelFormat.Format32bppArgb)
            {
                format = PixelFormat.Format32bppArgb;
            }

            int pixelBytes = format == PixelFormat.Format24bppRgb ? 3 : 4;
            int width = image.Width;
            int height = image.Height;
            int minX = width, minY = height, maxX = -1, maxY = -1;
            int skinCount = 0;

            BitmapData data = image.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, format);
            try
            {
                var row = new byte[width * pixelBytes];
                for (int y = 0; y < height; y++)
                {
                    Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, row.Length);
                    for (int x = 0; x < width; x++)
                    {
                        // Pixels are stored blue, green, red (, alpha).
                        int i = x * pixelBytes;
                        if (!IsSkin(row[i + 2], row[i + 1], row[i]))
                        {
                            continue;
                        }

                        skinCount++;
                        if (x < minX) minX = x;
                        if (x > maxX) maxX = x;
                        if (y < minY) minY = y;
                        if (y > maxY) maxY = y;
                    }
                }
            }
            finally
            {
                image.UnlockBits(data);
            }

            if (skinCount == 0 || skinCount * 200L < (long) width * height)
            {
                return Rectangle.Empty;
            }

            return Rectangle.FromLTRB(minX, minY, maxX + 1, maxY + 1);
        }

        /// <summary>
        /// A simple RGB rule for skin in daylight.
        /// </summary>
        private static bool IsSkin(int r, int g, int b)
        {
            return r > 95 && g > 40 && b > 20 && r > g && r > b && r - g > 15;
        }
    }
}
