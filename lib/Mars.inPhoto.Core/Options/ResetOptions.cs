using System;
using System.Linq;

namespace Mars.inPhoto.Core.Options
{
    public static class ResetOptions
    {
        /// <summary>
        /// With the "/reset" switch (any case) this runs the program's own reset, then resets and
        /// saves the library settings and returns true. Otherwise it does nothing.
        /// </summary>
        public static bool Reset(string[] args, Action resetAction)
        {
            if (!args.Any(arg => String.Equals(arg, "/reset", StringComparison.OrdinalIgnoreCase)))
                return false;

            resetAction();
            Properties.Settings.Default.Reset();
            Properties.Settings.Default.Save();
            return true;
        }
    }
}
