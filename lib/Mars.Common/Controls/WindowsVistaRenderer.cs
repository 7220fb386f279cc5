/*
 * A tool strip renderer whose look comes entirely from a nested colour table handed to the
 * professional renderer's base constructor; the renderer itself only turns off rounded corners.
 * The table maps the base renderer's gradients to five fixed colours. Strips and drop-downs run
 * from a near-white to a pale blue, while image margins and pressed menu items are a flat pale
 * blue. Selected menu items and buttons are a flat highlight blue with a darker blue border, and
 * menus and separators use a gray border.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Mars.Common.Controls
{
    /// <summary>
    /// A light tool strip renderer. Its images (Images.vertical_gradient.png, Images.status_image.png)
    /// are embedded beside it.
    /// </summary>
    public class WindowsVistaRenderer : ToolStripProfessionalRenderer
    {
        public WindowsVistaRenderer()
            : base(new VistaColorTable())
        {
            // With RoundedEdges off, the base renderer draws tool strip corners square.
            RoundedEdges = false;
        }

        private class VistaColorTable : ProfessionalColorTable
        {
            /// <summary>
            /// Wherever Begin, Middle and End return the same colour, the base renderer's gradient
            /// comes out as a flat fill.
            /// </summary>
            private static readonly Color Light = Color.FromArgb(250, 251, 253);
            private static readonly Color Pale = Color.FromArgb(233, 238, 246);
            private static readonly Color Highlight = Color.FromArgb(221, 236, 253);
            private static readonly Color HighlightBorder = Color.FromArgb(125, 162, 206);
            private static readonly Color Border = Color.FromArgb(160, 160, 160);

            public override Color MenuStripGradientBegin { get { return Light; } }
            public override Color MenuStripGradientEnd { get { return Pale; } }
            public override Color ToolStripGradientBegin { get { return Light; } }
            public override Color ToolStripGradientMiddle { get { return Light; } }
            public override Color ToolStripGradientEnd { get { return Pale; } }
            public override Color StatusStripGradientBegin { get { return Light; } }
            public override Color StatusStripGradientEnd { get { return Pale; } }
            public override Color ToolStripDropDownBackground { get { return Light; } }
            public override Color ImageMarginGradientBegin { get { return Pale; } }
            public override Color ImageMarginGradientMiddle { get { return Pale; } }
            public override Color ImageMarginGradientEnd { get { return Pale; } }
            public override Color MenuBorder { get { return Border; } }
            public override Color MenuItemBorder { get { return HighlightBorder; } }
            public override Color MenuItemSelected { get { return Highlight; } }
            public override Color MenuItemSelectedGradientBegin { get { return Highlight; } }
            public override Color MenuItemSelectedGradientEnd { get { return Highlight; } }
            public override Color MenuItemPressedGradientBegin { get { return Pale; } }
            public override Color MenuItemPressedGradientMiddle { get { return Pale; } }
            public override Color MenuItemPressedGradientEnd { get { return Pale; } }
            public override Color ButtonSelectedGradientBegin { get { return Highlight; } }
            public override Color ButtonSelectedGradientMiddle { get { return Highlight; } }
            public override Color ButtonSelectedGradientEnd { get { return Highlight; } }
            public override Color ButtonSelectedBorder { get { return HighlightBorder; } }
            public override Color SeparatorDark { get { return Border; } }
            /// <summary>
            /// Separators are drawn as a dark gray line paired with a white one, which gives an
            /// etched look.
            /// </summary>
            public override Color SeparatorLight { get { return Color.White; } }
        }
    }
}
