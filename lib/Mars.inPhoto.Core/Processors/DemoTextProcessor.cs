using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using Mars.Common.Interfaces;

namespace Mars.inPhoto.Core.Processors
{
    /// <summary>
    /// Draws a text across the middle of the image, as wide as most of the image.
    /// </summary>
    public class DemoTextProcessor<TImageInfo> : ImageProcessor<TImageInfo> where TImageInfo : ImageInfoBase
    {
        public string Text { get; set; }

        /// <summary>
        /// Draws in place; an indexed bitmap cannot be drawn on, so a 24 bpp copy is drawn on and
        /// returned instead.
        /// </summary>
        public override Bitmap Process(Bitmap image, TImageInfo imageInfo)
        {
            if (String.IsNullOrEmpty(Text))
                return image;

            if ((image.PixelFormat & PixelFormat.Indexed) != 0)
            {
                Bitmap copy = new Bitmap(image.Width, image.Height, PixelFormat.Format24bppRgb);
                using (Graphics g = Graphics.FromImage(copy))
                {
                    g.DrawImage(image, 0, 0, image.Width, image.Height);
                }
                image = copy;
            }

            using (Graphics g = Graphics.FromImage(image))
            using (GraphicsPath path = new GraphicsPath())
            using (FontFamily family = new FontFamily(GenericFontFamilies.SansSerif))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                path.AddString(Text, family, (int)FontStyle.Bold, 100f, Point.Empty, StringFormat.GenericTypographic);

                // Scale the path to 90% of the image width, centred.
                RectangleF bounds = path.GetBounds();
                float scale = image.Width * 0.9f / bounds.Width;
                using (Matrix matrix = new Matrix())
                {
                    matrix.Translate(image.Width / 2f, image.Height / 2f);
                    matrix.Scale(scale, scale);
                    matrix.Translate(-bounds.X - bounds.Width / 2f, -bounds.Y - bounds.Height / 2f);
                    path.Transform(matrix);
                }

                using (Pen outline = new Pen(Color.FromArgb(128, Color.Black), Math.Max(2f, image.Width / 200f)))
                using (Brush fill = new SolidBrush(Color.FromArgb(128, Color.White)))
                {
                    outline.LineJoin = LineJoin.Round;
                    g.DrawPath(outline, path);
                    g.FillPath(fill, path);
                }
            }
            return image;
        }
    }
}
