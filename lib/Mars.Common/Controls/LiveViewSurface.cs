using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Mars.Common.Tools;

namespace Mars.Common.Controls
{
    /// <summary>
    /// Shows the live view image fitted and centred, with an optional overlay over it.
    /// The image may be set from any thread.
    /// </summary>
    public class LiveViewSurface : Control
    {
        private readonly object syncRoot = new object();
        private Bitmap image;
        private DrawOverlay overlay;

        public LiveViewSurface()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The shown image; the control owns it and disposes the previous one.
        /// </summary>
        [DefaultValue(null)]
        public Bitmap Image
        {
            get
            {
                lock (syncRoot)
                    return image;
            }
            set
            {
                Bitmap old;
                lock (syncRoot)
                {
                    old = image;
                    image = value;
                }
                if (old != null && old != value)
                    old.Dispose();
                RefreshSurface();
            }
        }

        /// <summary>
        /// Set by the designer; the surface keeps its own size.
        /// </summary>
        [DefaultValue(false)]
        public bool IsAutoresizable { get; set; }

        /// <summary>
        /// Sets the overlay drawn over the image; null clears it.
        /// </summary>
        public void SetOverlay(DrawOverlay overlay)
        {
            this.overlay = overlay;
            RefreshSurface();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // LiveViewSurface
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.UserPaint | System.Windows.Forms.ControlStyles.ResizeRedraw, true);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Repaints on the UI thread; safe without a handle.
        /// </summary>
        private void RefreshSurface()
        {
            if (IsDisposed || Disposing || !IsHandleCreated)
                return;

            try
            {
                if (InvokeRequired)
                    BeginInvoke(new MethodInvoker(RefreshSurface));
                else
                    Invalidate();
            }
            catch (ObjectDisposedException)
            {
                // the control went away meanwhile
            }
            catch (InvalidOperationException)
            {
                // the handle went away meanwhile
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle imageBounds;

            // Not double-buffered: under Mono an image that fills a double buffer exactly is not
            // drawn. Only the area around the image is cleared, so the frames do not flicker.
            lock (syncRoot)
            {
                imageBounds = image == null ? Rectangle.Empty : Fit(image.Size, ClientRectangle);
                using (var background = new Region(ClientRectangle))
                using (var brush = new SolidBrush(BackColor))
                {
                    background.Exclude(imageBounds);
                    g.FillRegion(brush, background);
                }
                if (image != null)
                    g.DrawImage(image, imageBounds);
            }

            DrawOverlay draw = overlay;
            if (draw != null && !imageBounds.IsEmpty)
                draw(g, imageBounds);

            base.OnPaint(e);
        }

        /// <summary>
        /// The largest rectangle of the image's aspect that fits in the area, centred.
        /// </summary>
        private static Rectangle Fit(Size size, Rectangle area)
        {
            if (size.Width <= 0 || size.Height <= 0 || area.Width <= 0 || area.Height <= 0)
                return Rectangle.Empty;

            double scale = DrawingUtils.FitScale(size, area.Size);
            int width = (int)Math.Round(size.Width * scale);
            int height = (int)Math.Round(size.Height * scale);
            return new Rectangle(area.Left + (area.Width - width) / 2, area.Top + (area.Height - height) / 2, width, height);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                lock (syncRoot)
                {
                    if (image != null)
                    {
                        image.Dispose();
                        image = null;
                    }
                }
            }
            base.Dispose(disposing);
        }
    }
}
