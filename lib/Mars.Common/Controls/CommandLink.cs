/*
 * A flat clickable control that paints its own arrow glyph, a larger header line and a wrapped
 * description under it, and highlights itself while hovered or checked. Every property setter and
 * the mouse-enter, mouse-leave and enabled-changed overrides call Invalidate, so OnPaint draws
 * everything from the current fields. The header font is created lazily from Font through
 * HeaderFont. It is disposed and rebuilt when Font changes or the control is disposed, so painting
 * never uses a stale size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Mars.Common.Controls
{
    /// <summary>
    /// A flat command button: an arrow glyph, a header and a description under it.
    /// </summary>
    public class CommandLink : UserControl
    {
        public enum VerticalAlign
        {
            Top,
            Middle
        }

        /// <summary>
        /// The glyph is a square of this many pixels. With Spacing it fixes the text column:
        /// textLeft = 6 * 2 + 16 = 28.
        /// </summary>
        private const int GlyphSize = 16;
        private const int Spacing = 6;

        private string headerText = "";
        private string descriptionText = "";
        /// <summary>
        /// Checked stays until it is set again, while isHovered follows the mouse; either one turns
        /// on the highlight in OnPaint.
        /// </summary>
        private bool isChecked;
        private bool isHovered;
        private VerticalAlign imageVerticalAlign = VerticalAlign.Top;
        /// <summary>
        /// This is null until the first paint, and again after ResetHeaderFont.
        /// </summary>
        private Font headerFont;

        public CommandLink()
        {
            InitializeComponent();
        }

        [DefaultValue("")]
        public string HeaderText
        {
            get { return headerText; }
            set
            {
                // Null becomes an empty string, so OnPaint can measure the text and read its
                // Length without null checks.
                headerText = value ?? "";
                Invalidate();
            }
        }

        [DefaultValue("")]
        public string DescriptionText
        {
            get { return descriptionText; }
            set
            {
                descriptionText = value ?? "";
                Invalidate();
            }
        }

        [DefaultValue(false)]
        public bool Checked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                Invalidate();
            }
        }

        [DefaultValue(VerticalAlign.Top)]
        public VerticalAlign ImageVerticalAlign
        {
            get { return imageVerticalAlign; }
            set
            {
                imageVerticalAlign = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Raises Click when the control is enabled.
        /// </summary>
        public void PerformClick()
        {
            if (Enabled)
                OnClick(EventArgs.Empty);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CommandLink
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DoubleBuffered = true;
            this.Name = "CommandLink";
            this.Size = new System.Drawing.Size(200, 40);
            this.ResumeLayout(false);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            // The cached font is dropped before the base raises FontChanged, so the next paint
            // builds the header from the new Font.
            ResetHeaderFont();
            base.OnFontChanged(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            isHovered = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            isHovered = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            Invalidate();
            base.OnEnabledChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // Width - 1 and Height - 1 keep the right and bottom edges of the drawn border inside
            // the client area.
            var bounds = new Rectangle(0, 0, Width - 1, Height - 1);

            if (Enabled && (isHovered || isChecked))
            {
                // A checked control fills with alpha 70 and a hovered one with alpha 40; a control
                // that is both hovered and checked uses 70.
                using (var fill = new SolidBrush(Color.FromArgb(isChecked ? 70 : 40, 51, 153, 255)))
                    g.FillRectangle(fill, bounds);
                using (var border = new Pen(Color.FromArgb(120, 51, 153, 255)))
                    g.DrawRectangle(border, bounds);
            }

            // Middle centres the glyph, e.g. Height 40 gives (40 - 16) / 2 = 12; Top places it
            // Spacing (6) pixels down.
            int glyphTop = imageVerticalAlign == VerticalAlign.Middle ? (Height - GlyphSize) / 2 : Spacing;
            DrawArrow(g, new Rectangle(Spacing, glyphTop, GlyphSize, GlyphSize));

            Color headerColor = Enabled ? Color.FromArgb(21, 28, 85) : SystemColors.GrayText;
            Color descriptionColor = Enabled ? ForeColor : SystemColors.GrayText;
            int textLeft = Spacing * 2 + GlyphSize;
            // For example, Width 200 gives 200 - 28 - 6 = 166; on very narrow controls the width
            // is clamped to 0 rather than going negative.
            int textWidth = Math.Max(0, Width - textLeft - Spacing);
            const TextFormatFlags flags = TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;

            Font font = HeaderFont;
            Size headerSize = TextRenderer.MeasureText(g, headerText, font, new Size(textWidth, Height), flags);
            // The description is measured with WordBreak at the text width, so its height counts
            // the wrapped lines. An empty description gives 0, and then nothing is drawn under the
            // header.
            int descriptionHeight = descriptionText.Length == 0 ? 0
                : TextRenderer.MeasureText(g, descriptionText, Font, new Size(textWidth, Height), TextFormatFlags.WordBreak).Height;
            // Middle centres the header and description together as one block, clamped to 0 when
            // they are taller than the control; Top starts the text 4 pixels down.
            int textTop = imageVerticalAlign == VerticalAlign.Middle
                ? Math.Max(0, (Height - headerSize.Height - descriptionHeight) / 2)
                : Spacing - 2;

            TextRenderer.DrawText(g, headerText, font, new Rectangle(textLeft, textTop, textWidth, headerSize.Height), headerColor, flags);
            if (descriptionHeight > 0)
            {
                // The description gets all the height left below the header and wraps inside it.
                var descriptionBounds = new Rectangle(textLeft, textTop + headerSize.Height, textWidth, Height - textTop - headerSize.Height);
                TextRenderer.DrawText(g, descriptionText, Font, descriptionBounds, descriptionColor, TextFormatFlags.Left | TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The font is managed and is released only on the disposing path.
            if (disposing)
                ResetHeaderFont();
            base.Dispose(disposing);
        }

        private Font HeaderFont
        {
            get
            {
                if (headerFont == null)
                    headerFont = new Font(Font.FontFamily, Font.Size * 1.25f, FontStyle.Regular);
                return headerFont;
            }
        }

        private void ResetHeaderFont()
        {
            if (headerFont != null)
            {
                headerFont.Dispose();
                headerFont = null;
            }
        }

        private void DrawArrow(Graphics g, Rectangle r)
        {
            Color color = Enabled ? Color.FromArgb(0, 153, 51) : SystemColors.GrayText;
            float midY = r.Top + r.Height / 2f;
            using (var path = new GraphicsPath())
            {
                // The shaft runs from the left edge to mid-width and is 30% of the height thick.
                // The head runs from mid-width to the right edge and spans 10% to 90% of the
                // height, e.g. 4.8 by 12.8 pixels in a 16-pixel square.
                path.AddPolygon(new[]
                {
                    new PointF(r.Left, midY - r.Height * 0.15f),
                    new PointF(r.Left + r.Width * 0.5f, midY - r.Height * 0.15f),
                    new PointF(r.Left + r.Width * 0.5f, r.Top + r.Height * 0.1f),
                    new PointF(r.Right, midY),
                    new PointF(r.Left + r.Width * 0.5f, r.Bottom - r.Height * 0.1f),
                    new PointF(r.Left + r.Width * 0.5f, midY + r.Height * 0.15f),
                    new PointF(r.Left, midY + r.Height * 0.15f)
                });
                using (var brush = new SolidBrush(color))
                    g.FillPath(brush, path);
            }
        }
    }
}
