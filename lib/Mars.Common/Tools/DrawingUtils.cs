using System;
using System.Drawing;

namespace Mars.Common.Tools
{
    public static class DrawingUtils
    {
        /// <summary>
        /// Multiplies each side by the factor, rounded.
        /// </summary>
        public static Size Scale(Size size, double factor)
        {
            return new Size((int)Math.Round(size.Width * factor), (int)Math.Round(size.Height * factor));
        }

        /// <summary>
        /// The factor that fits the size into the area with its aspect kept.
        /// </summary>
        public static double FitScale(Size size, Size area)
        {
            return Math.Min((double)area.Width / size.Width, (double)area.Height / size.Height);
        }
    }
}
