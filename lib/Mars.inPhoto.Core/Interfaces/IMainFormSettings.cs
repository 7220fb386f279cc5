using System.Drawing;
using System.Windows.Forms;

namespace Mars.inPhoto.Core.Interfaces
{
    /// <summary>
    /// The stored placement of the main window.
    /// </summary>
    public interface IMainFormSettings
    {
        Point MainFormLocation { get; set; }
        Size MainFormSize { get; set; }
        FormWindowState MainFormWindowState { get; set; }
    }
}
