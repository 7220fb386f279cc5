/*
 * Edits the Processing settings in a property grid docked in a tool window at the top right of the
 * primary screen's working area. The window saves the settings when it closes. It also closes on
 * Application.ThreadExit and unsubscribes in OnFormClosed.
 */
using System.Windows.Forms;
using Mars.inPhoto.Core.Options;

namespace Mars.inPhoto.Core.FaceDetectionConfigure
{
    /// <summary>
    /// A modeless window over the Processing settings; they are saved when it closes. It closes
    /// with the main window: when the UI thread's message loop ends, which closes no other window.
    /// </summary>
    public class FaceDetectorConfigure : Form
    {
        public FaceDetectorConfigure()
        {
            InitializeComponent();
            // The grid edits the object returned by OptionsForm.GetSettingsView, so changes take
            // effect on it at once and are stored on close.
            propertyGrid.SelectedObject = OptionsForm.GetSettingsView(OptionPage.Processing);
            Application.ThreadExit += CloseWithMainWindow;
        }

        private void CloseWithMainWindow(object sender, System.EventArgs e)
        {
            Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Removes the handler from the static event. Without this, the closed form stays
            // referenced, and Close is called on it at thread exit.
            Application.ThreadExit -= CloseWithMainWindow;
            // Saves on every close, including the close triggered by thread exit.
            Properties.Settings.Default.Save();
            base.OnFormClosed(e);
        }

        #region Windows Form Designer generated code
        private PropertyGrid propertyGrid;

        private void InitializeComponent()
        {
            propertyGrid = new PropertyGrid();
            SuspendLayout();
            // 
            // propertyGrid
            // 
            propertyGrid.Dock = DockStyle.Fill;
            propertyGrid.Location = new System.Drawing.Point(0, 0);
            propertyGrid.Name = "propertyGrid";
            propertyGrid.Size = new System.Drawing.Size(300, 220);
            propertyGrid.TabIndex = 0;
            propertyGrid.ToolbarVisible = false;
            // 
            // FaceDetectorConfigure
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(300, 220);
            Controls.Add(propertyGrid);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Name = "FaceDetectorConfigure";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Location = new System.Drawing.Point(Screen.PrimaryScreen.WorkingArea.Right - Width, 0);
            Text = "Face Detection Settings";
            TopMost = true;
            ResumeLayout(false);
        }
        #endregion
    }
}
