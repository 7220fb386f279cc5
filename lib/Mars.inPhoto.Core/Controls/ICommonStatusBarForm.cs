using System.Windows.Forms;

namespace Mars.inPhoto.Core.Controls
{
    /// <summary>
    /// The status bar items that show the shot size, the preview size and the preview scale.
    /// </summary>
    public interface ICommonStatusBarForm
    {
        ToolStripItem ShotSizeStatus { get; }
        ToolStripItem PreviewSizeStatus { get; }
        ToolStripItem PreviewScaleStatus { get; }
    }
}
