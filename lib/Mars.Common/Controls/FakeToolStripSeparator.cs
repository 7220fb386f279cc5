using System.Drawing;
using System.Windows.Forms;

namespace Mars.Common.Controls
{
    /// <summary>
    /// A menu item that draws as a separator line and cannot be selected.
    /// </summary>
    public class FakeToolStripSeparator : ToolStripMenuItem
    {
        public FakeToolStripSeparator()
        {
            Enabled = false;
            AutoSize = false;
            Height = 7;
        }

        public override bool CanSelect
        {
            get { return false; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            int y = Height / 2;
            int left = Owner is ToolStripDropDownMenu ? 30 : 2;
            e.Graphics.DrawLine(SystemPens.ControlDark, left, y, Width - 2, y);
            e.Graphics.DrawLine(SystemPens.ControlLightLight, left, y + 1, Width - 2, y + 1);
        }
    }
}
