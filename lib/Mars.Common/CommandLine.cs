using System;

namespace Mars.Common
{
    /// <summary>
    /// Switches of the program's command line.
    /// </summary>
    public static class CommandLine
    {
        /// <summary>
        /// True when started with /debug: Log.Debug lines are written.
        /// </summary>
        public static bool IsDebug { get; private set; }

        public static void ProcCommandLine(string[] args)
        {
            if (args == null)
                return;

            foreach (string arg in args)
            {
                if (String.Equals(arg, "/debug", StringComparison.OrdinalIgnoreCase))
                    IsDebug = true;
            }
        }
    }
}
