/*
 * Defines the members that MainFormController needs from the main window: its placement and stored
 * settings, which capture actions are enabled, the live view and frame sizes, the two overlay menu
 * items, and the actions it delegates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Mars.Common.Controls;

namespace Mars.inPhoto.Core.Interfaces
{
    /// <summary>
    /// What the main window offers to <see cref="MainFormController"/>.
    /// </summary>
    public interface IMainForm
    {
        /// <summary>
        /// The controller refreshes the status bar on this event.
        /// </summary>
        event EventHandler FormActivated;

        FormWindowState WindowState { get; }
        Point Location { get; }
        Size Size { get; }
        IMainFormSettings Settings { get; }

        bool IsCaptureToTwainEnabled { get; }
        bool IsCaptureToFileEnabled { get; }
        bool IsUpdateAeAfEnabled { get; }
        bool IsCameraConnected { get; }

        Size LiveViewSize { get; }
        /// <summary>
        /// Combined with LiveViewSize to work out the percentage at which the preview is fitted
        /// into the view.
        /// </summary>
        Size LastPreviewFrameSize { get; }

        /// <summary>
        /// Expected to be ToolStripMenuItems, because the controller casts them to toggle Checked.
        /// </summary>
        ToolStripItem GridMenuItem { get; }
        ToolStripItem CrossHairMenuItem { get; }

        bool CheckPassword();
        void SetStatusText(string text);
        /// <summary>
        /// The controller calls this after its own enabled check, at once or when the voice
        /// countdown ends.
        /// </summary>
        bool CaptureImage(ApplicationMode mode);
        void UpdateAeAf();
        /// <summary>
        /// Null removes the overlay, which the controller passes when neither grid nor cross hair
        /// is checked.
        /// </summary>
        void SetOverlay(DrawOverlay overlay);
    }
}
