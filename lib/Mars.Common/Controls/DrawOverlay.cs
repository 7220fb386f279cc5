using System.Drawing;

namespace Mars.Common.Controls
{
    /// <summary>
    /// Draws over the live view; imageBounds is where the image was drawn.
    /// </summary>
    public delegate void DrawOverlay(Graphics g, Rectangle imageBounds);
}
