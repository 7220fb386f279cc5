// Stand-in for the webcam and its driver: each *.txt file in the cameras folder is one device, its lines
// are the formats it offers, and its frames are drawn from its state (brightness, a moving face, the
// frame number). Deleting the file unplugs the device.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Stubs
{
    public class VideoDevice : IDisposable
    {
        /// <summary>
        /// Brightness per device name, kept for the life of the process as a driver keeps it.
        /// </summary>
        private static readonly Dictionary<string, int> brightnessByName = new Dictionary<string, int>();

        private static readonly Color skinColor = Color.FromArgb(224, 172, 140);
        private static readonly Color eyeColor = Color.FromArgb(40, 30, 30);

        private const int FramesPerTurn = 200;

        private readonly object syncRoot = new object();
        private readonly string file;
        private Size frameSize;
        private int bpp = 24;
        private int frameNumber;

        private VideoDevice(string name, string file)
        {
            Name = name;
            this.file = file;
            Formats = ReadFormats(file);
            frameSize = Formats[0];
        }

        /// <summary>
        /// The folder of the device files: VIDEO_DEVICES when set, else "cameras" beside the program.
        /// </summary>
        public static string Folder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("VIDEO_DEVICES");
                return string.IsNullOrEmpty(folder)
                           ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cameras")
                           : folder;
            }
        }

        /// <summary>
        /// The names of the devices plugged in now, sorted; empty when the folder is missing.
        /// </summary>
        public static List<string> Names()
        {
            string folder = Folder;
            if (!Directory.Exists(folder))
            {
                return new List<string>();
            }

            return Directory.GetFiles(folder, "*.txt")
                .Where(f => string.Equals(Path.GetExtension(f), ".txt", StringComparison.OrdinalIgnoreCase))
                .Select(Path.GetFileNameWithoutExtension)
                .OrderBy(n => n, StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Opens the named device; null when there is no such device.
        /// </summary>
        public static VideoDevice Open(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            string file = Path.Combine(Folder, name + ".txt");
            return File.Exists(file) ? new VideoDevice(name, file) : null;
        }

        public string Name { get; }

        /// <summary>
        /// False once the device's file is gone (the device was unplugged).
        /// </summary>
        public bool IsPresent
        {
            get { return File.Exists(file); }
        }

        public List<Size> Formats { get; }

        public int[] BitDepths
        {
            get { return new[] {24, 32}; }
        }

        /// <summary>
        /// The current format; only one of Formats is accepted.
        /// </summary>
        public Size FrameSize
        {
            get
            {
                lock (syncRoot)
                {
                    return frameSize;
                }
            }
            set
            {
                if (!Formats.Contains(value))
                {
                    throw new ArgumentException("The device does not offer the format " + value + ".");
                }

                lock (syncRoot)
                {
                    frameSize = value;
                }
            }
        }

        /// <summary>
        /// Bits per pixel of the frames: 24 or 32.
        /// </summary>
        public int Bpp
        {
            get
            {
                lock (syncRoot)
                {
                    return bpp;
                }
            }
            set
            {
                if (!BitDepths.Contains(value))
                {
                    throw new ArgumentException("The device does not offer " + value + " bits per pixel.");
                }

                lock (syncRoot)
                {
                    bpp = value;
                }
            }
        }

        /// <summary>
        /// 0..100, 50 until set; kept per device name, so reopening the device keeps it.
        /// </summary>
        public int Brightness
        {
            get
            {
                lock (brightnessByName)
                {
                    int value;
                    return brightnessByName.TryGetValue(Name, out value) ? value : 50;
                }
            }
            set
            {
                if (value < 0 || value > 100)
                {
                    throw new ArgumentOutOfRangeException(nameof(value), value, "Brightness is 0..100.");
                }

                lock (brightnessByName)
                {
                    brightnessByName[Name] = value;
                }
            }
        }

        /// <summary>
        /// Draws the next frame: a grey background set by the brightness, a face moving slowly on a
        /// circle around the centre, and the frame number in the top left corner.
        /// </summary>
        public Bitmap NextFrame()
        {
            Size size;
            int depth;
            int number;
            lock (syncRoot)
            {
                size = frameSize;
                depth = bpp;
                number = ++frameNumber;
            }

            int level = Brightness * 255 / 100;
            PixelFormat format = depth == 32 ? PixelFormat.Format32bppRgb : PixelFormat.Format24bppRgb;
            var frame = new Bitmap(size.Width, size.Height, format);
            using (Graphics g = Graphics.FromImage(frame))
            {
                g.SmoothingMode = SmoothingMode.None;
                g.Clear(Color.FromArgb(level, level, level));

                // The face: a quarter of the frame high, on a circle of a quarter of the shorter side.
                int faceHeight = size.Height / 4;
                int faceWidth = faceHeight * 3 / 4;
                double radius = Math.Min(size.Width, size.Height) / 4.0;
                double angle = 2 * Math.PI * (number % FramesPerTurn) / FramesPerTurn;
                int centreX = (int) Math.Round(size.Width / 2.0 + radius * Math.Cos(angle));
                int centreY = (int) Math.Round(size.Height / 2.0 + radius * Math.Sin(angle));
                var face = new Rectangle(centreX - faceWidth / 2, centreY - faceHeight / 2, faceWidth, faceHeight);
                using (var skin = new SolidBrush(skinColor))
                {
                    g.FillEllipse(skin, face);
                }

                int eyeSize = Math.Max(2, faceWidth / 6);
                int eyeY = face.Top + faceHeight / 3 - eyeSize / 2;
                using (var eyes = new SolidBrush(eyeColor))
                {
                    g.FillEllipse(eyes, centreX - faceWidth / 4 - eyeSize / 2, eyeY, eyeSize, eyeSize);
                    g.FillEllipse(eyes, centreX + faceWidth / 4 - eyeSize / 2, eyeY, eyeSize, eyeSize);
                }

                // Grey-scale text keeps coloured fringes (which could look like skin) out of the frame.
                g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                Color textColor = level < 128 ? Color.White : Color.Black;
                using (var font = new Font(FontFamily.GenericSansSerif, Math.Max(8, size.Height / 24), GraphicsUnit.Pixel))
                using (var text = new SolidBrush(textColor))
                {
                    g.DrawString(number.ToString(CultureInfo.InvariantCulture), font, text, 4, 4);
                }
            }

            return frame;
        }

        /// <summary>
        /// Shows the device's settings page; OK sets the brightness. True on OK.
        /// </summary>
        public bool ShowSettingsPage(IWin32Window owner)
        {
            using (var form = new SettingsForm())
            {
                form.Text = Name + " Properties";
                form.trackBrightness.Value = Brightness;
                if (form.ShowDialog(owner) != DialogResult.OK)
                {
                    return false;
                }

                Brightness = form.trackBrightness.Value;
                return true;
            }
        }

        /// <summary>
        /// Shows the device's format page. True only when OK picked a different format, which becomes
        /// the FrameSize.
        /// </summary>
        public bool ShowFormatPage(IWin32Window owner)
        {
            using (var form = new FormatForm())
            {
                form.Text = Name + " Format";
                foreach (Size format in Formats)
                {
                    form.cmbFormat.Items.Add(format.Width + " x " + format.Height);
                }

                form.cmbFormat.SelectedIndex = Math.Max(0, Formats.IndexOf(FrameSize));
                if (form.ShowDialog(owner) != DialogResult.OK)
                {
                    return false;
                }

                Size picked = Formats[form.cmbFormat.SelectedIndex];
                if (picked == FrameSize)
                {
                    return false;
                }

                FrameSize = picked;
                return true;
            }
        }

        /// <summary>
        /// Nothing to release: the device keeps no file open.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// The lines "640x480" of the file; blank or invalid lines are skipped; 640x480 when none.
        /// </summary>
        private static List<Size> ReadFormats(string file)
        {
            var formats = new List<Size>();
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Trim().Split('x', 'X');
                int width;
                int height;
                if (parts.Length == 2
                    && int.TryParse(parts[0].Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out width)
                    && int.TryParse(parts[1].Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out height)
                    && width > 0 && height > 0)
                {
                    formats.Add(new Size(width, height));
                }
            }

            if (formats.Count == 0)
            {
                formats.Add(new Size(640, 480));
            }

            return formats;
        }

        private class SettingsForm : Form
        {
            public TrackBar trackBrightness;
            private Label lblBrightness;
            private Button btnOK;
            private Button btnCancel;

            public SettingsForm()
            {
                InitializeComponent();
            }

            private void InitializeComponent()
            {
                trackBrightness = new TrackBar();
                lblBrightness = new Label();
                btnOK = new Button();
                btnCancel = new Button();
                SuspendLayout();
                // 
                // lblBrightness
                // 
                lblBrightness.AutoSize = true;
                lblBrightness.Location = new Point(12, 15);
                lblBrightness.Name = "lblBrightness";
                lblBrightness.Size = new Size(59, 13);
                lblBrightness.TabIndex = 0;
                lblBrightness.Text = "Brightness:";
                // 
                // trackBrightness
                // 
                trackBrightness.Location = new Point(80, 12);
                trackBrightness.Maximum = 100;
                trackBrightness.Minimum = 0;
                trackBrightness.Name = "trackBrightness";
                trackBrightness.Size = new Size(200, 45);
                trackBrightness.TabIndex = 1;
                trackBrightness.TickFrequency = 10;
                // 
                // btnOK
                // 
                btnOK.DialogResult = DialogResult.OK;
                btnOK.Location = new Point(124, 68);
                btnOK.Name = "btnOK";
                btnOK.Size = new Size(75, 23);
                btnOK.TabIndex = 2;
                btnOK.Text = "OK";
                // 
                // btnCancel
                // 
                btnCancel.DialogResult = DialogResult.Cancel;
                btnCancel.Location = new Point(205, 68);
                btnCancel.Name = "btnCancel";
                btnCancel.Size = new Size(75, 23);
                btnCancel.TabIndex = 3;
                btnCancel.Text = "Cancel";
                // 
                // SettingsForm
                // 
                AcceptButton = btnOK;
                CancelButton = btnCancel;
                ClientSize = new Size(292, 103);
                Controls.Add(lblBrightness);
                Controls.Add(trackBrightness);
                Controls.Add(btnOK);
                Controls.Add(btnCancel);
                FormBorderStyle = FormBorderStyle.FixedDialog;
                MaximizeBox = false;
                MinimizeBox = false;
                Name = "SettingsForm";
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.CenterParent;
                ResumeLayout(false);
                PerformLayout();
            }
        }

        private class FormatForm : Form
        {
            public ComboBox cmbFormat;
            private Label lblFormat;
            private Button btnOK;
            private Button btnCancel;

            public FormatForm()
            {
                InitializeComponent();
            }

            private void InitializeComponent()
            {
                cmbFormat = new ComboBox();
                lblFormat = new Label();
                btnOK = new Button();
                btnCancel = new Button();
                SuspendLayout();
                // 
                // lblFormat
                // 
                lblFormat.AutoSize = true;
                lblFormat.Location = new Point(12, 15);
                lblFormat.Name = "lblFormat";
                lblFormat.Size = new Size(42, 13);
                lblFormat.TabIndex = 0;
                lblFormat.Text = "Format:";
                // 
                // cmbFormat
                // 
                cmbFormat.DropDownStyle = ComboBoxStyle.DropDownList;
                cmbFormat.Location = new Point(80, 12);
                cmbFormat.Name = "cmbFormat";
                cmbFormat.Size = new Size(200, 21);
                cmbFormat.TabIndex = 1;
                // 
                // btnOK
                // 
                btnOK.DialogResult = DialogResult.OK;
                btnOK.Location = new Point(124, 48);
                btnOK.Name = "btnOK";
                btnOK.Size = new Size(75, 23);
                btnOK.TabIndex = 2;
                btnOK.Text = "OK";
                // 
                // btnCancel
                // 
                btnCancel.DialogResult = DialogResult.Cancel;
                btnCancel.Location = new Point(205, 48);
                btnCancel.Name = "btnCancel";
                btnCancel.Size = new Size(75, 23);
                btnCancel.TabIndex = 3;
                btnCancel.Text = "Cancel";
                // 
                // FormatForm
                // 
                AcceptButton = btnOK;
                CancelButton = btnCancel;
                ClientSize = new Size(292, 83);
                Controls.Add(lblFormat);
                Controls.Add(cmbFormat);
                Controls.Add(btnOK);
                Controls.Add(btnCancel);
                FormBorderStyle = FormBorderStyle.FixedDialog;
                MaximizeBox = false;
                MinimizeBox = false;
                Name = "FormatForm";
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.CenterParent;
                ResumeLayout(false);
                PerformLayout();
            }
        }
    }
}
