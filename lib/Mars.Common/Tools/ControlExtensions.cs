using System;
using System.Windows.Forms;

namespace Mars.Common.Tools
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Runs the action at once on the UI thread, else posts it there with BeginInvoke.
        /// Does nothing once the control is disposed or has no handle.
        /// </summary>
        public static void SafeInvoke(this Control control, Action action)
        {
            if (control == null || action == null)
                return;

            try
            {
                if (control.IsDisposed || control.Disposing || !control.IsHandleCreated)
                    return;

                if (control.InvokeRequired)
                    control.BeginInvoke(action);
                else
                    action();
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
    }
}
