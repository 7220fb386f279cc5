using System.Windows.Forms;

namespace Mars.Common.Controls
{
    /// <summary>
    /// A separator item for menus: drawn as a line by the renderer and never selectable.
    /// </summary>
    public class FakeToolStripSeparator : ToolStripSeparator
    {
    }
}
