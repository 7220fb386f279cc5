// Stand-in for the webcam and its driver: each *.txt file in the cameras folder is one device, its lines
// are the formats it offers, and its frames are drawn from its state (brightness, a moving face, the
// frame number). Deleting the file unplugs the device.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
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

        private const int FramesPerTurn = 200;

        private readonly string file;
        private int frameNumber;

        private VideoDevice(string name, string file)
        {
            Name = name;
            this.file = file;
            Formats = new List<Size>();
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Trim().Split('x');
                int width, height;
                if (parts.Length == 2 && int.TryParse(parts[0], out width) && int.TryParse(parts[1], out height))
                    Formats.Add(new Size(width, height));
            }
            if (Formats.Count == 0)
                Formats.Add(new Size(640, 480));
            FrameSize = Formats[0];
            Bpp = 24;
        }

        /// <summary>
        /// The folder of the device files: VIDEO_DEVICES when set, else "cameras" beside the program.
        /// </summary>
        public static string Folder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("VIDEO_DEVICES");
                return string.IsNullOrEmpty(folder) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cameras") : folder;
            }
        }

        /// <summary>
        /// The names of the devices plugged in now, sorted; empty when the folder is missing.
        /// </summary>
        public static List<string> Names()
        {
            if (!Directory.Exists(Folder))
                return new List<string>();
            return Directory.GetFiles(Folder, "*.txt").Select(Path.GetFileNameWithoutExtension).OrderBy(n => n).ToList();
        }

        /// <summary>
        /// Opens the named device; null when there is no such device.
        /// </summary>
        public static VideoDevice Open(string name)
        {
            string file = Path.Combine(Folder, name + ".txt");
            return File.Exists(file) ? new VideoDevice(name, file) : null;
        }

        public string Name { get; private set; }

        /// <summary>
        /// False once the device's file is gone (the device was unplugged).
        /// </summary>
        public bool IsPresent
        {
            get { return File.Exists(file); }
        }

        public List<Size> Formats { get; private set; }

        public int[] BitDepths
        {
            get { return new[] { 24, 32 }; }
        }

        public Size FrameSize { get; set; }

        public int Bpp { get; set; }

        /// <summary>
        /// 0..100, 50 until set.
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
                lock (brightnessByName)
                    brightnessByName[Name] = value;
            }
        }

        /// <summary>
        /// Draws the next frame: a grey background set by the brightness, a face moving slowly on a
        /// circle around the centre, and the frame number in the top left corner.
        /// </summary>
        public Bitmap NextFrame()
        {
            Size size = FrameSize;
            int number = ++frameNumber;
            int level = Brightness * 255 / 100;
            var frame = new Bitmap(size.Width, size.Height, Bpp == 32 ? PixelFormat.Format32bppRgb : PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(frame))
            {
                g.Clear(Color.FromArgb(level, level, level));

                int faceHeight = size.Height / 4;
                int faceWidth = faceHeight * 3 / 4;
                double radius = Math.Min(size.Width, size.Height) / 4.0;
                double angle = 2 * Math.PI * (number % FramesPerTurn) / FramesPerTurn;
                int centreX = (int) (size.Width / 2.0 + radius * Math.Cos(angle));
                int centreY = (int) (size.Height / 2.0 + radius * Math.Sin(angle));
                using (var skin = new SolidBrush(Color.FromArgb(224, 172, 140)))
                    g.FillEllipse(skin, centreX - faceWidth / 2, centreY - faceHeight / 2, faceWidth, faceHeight);

                int eye = Math.Max(2, faceWidth / 6);
                int eyeY = centreY - faceHeight / 6 - eye / 2;
                using (var eyes = new SolidBrush(Color.FromArgb(40, 30, 30)))
                {
                    g.FillEllipse(eyes, centreX - faceWidth / 4 - eye / 2, eyeY, eye, eye);
                    g.FillEllipse(eyes, centreX + faceWidth / 4 - eye / 2, eyeY, eye, eye);
                }

                using (var font = new Font(FontFamily.GenericSansSerif, Math.Max(8, size.Height / 24), GraphicsUnit.Pixel))
                    g.DrawString(number.ToString(CultureInfo.InvariantCulture), font, level < 128 ? Brushes.White : Brushes.Black, 4, 4);
            }
            return frame;
        }

        /// <summary>
        /// Shows the device's settings page; OK sets the brightness. True on OK.
        /// </summary>
        public bool ShowSettingsPage(IWin32Window owner)
        {
            var track = new TrackBar { Name = "trackBrightness", Maximum = 100, TickFrequency = 10, Value = Brightness };
            if (ShowPage(owner, "SettingsForm", Name + " Properties", "Brightness:", track) != DialogResult.OK)
                return false;
            Brightness = track.Value;
            return true;
        }

        /// <summary>
        /// Shows the device's format page. True only when OK picked a different format, which becomes
        /// the FrameSize.
        /// </summary>
        public bool ShowFormatPage(IWin32Window owner)
        {
            var combo = new ComboBox { Name = "cmbFormat", DropDownStyle = ComboBoxStyle.DropDownList };
            combo.Items.AddRange(Formats.Select(f => (object) (f.Width + " x " + f.Height)).ToArray());
            combo.SelectedIndex = Math.Max(0, Formats.IndexOf(FrameSize));
            if (ShowPage(owner, "FormatForm", Name + " Format", "Format:", combo) != DialogResult.OK
                || Formats[combo.SelectedIndex] == FrameSize)
                return false;
            FrameSize = Formats[combo.SelectedIndex];
            return true;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// A small modal page: a label, the input control and OK/Cancel.
        /// </summary>
        private static DialogResult ShowPage(IWin32Window owner, string name, string title, string label, Control input)
        {
            using (var form = new Form())
            {
                var btnOK = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(124, 68) };
                var btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(205, 68) };
                input.Location = new Point(80, 12);
                input.Size = new Size(200, 45);
                form.Controls.Add(new Label { Text = label, Location = new Point(12, 15), AutoSize = true });
                form.Controls.Add(input);
                form.Controls.Add(btnOK);
                form.Controls.Add(btnCancel);
                form.AcceptButton = btnOK;
                form.CancelButton = btnCancel;
                form.ClientSize = new Size(292, 103);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MaximizeBox = false;
                form.MinimizeBox = false;
                form.Name = name;
                form.ShowInTaskbar = false;
                form.StartPosition = FormStartPosition.CenterParent;
                form.Text = title;
                return form.ShowDialog(owner);
            }
        }
    }
}
