using System;
using System.Globalization;
using System.Windows.Forms;
using Mars.Common.Tools;
using Stubs;

namespace Mars.inPhoto.Voice
{
    /// <summary>
    /// Counts down aloud before a capture. Once a second, on the thread that started it, it
    /// speaks the number and raises Tick (seconds..1), then Finished at zero.
    /// </summary>
    public static class CountdownInformant
    {
        private static Timer timer;
        private static int remaining;

        public static event Action<int> Tick;
        public static event EventHandler Finished;

        public static bool IsRunning { get; private set; }

        /// <summary>
        /// A countdown already running starts over.
        /// </summary>
        public static void StartCountdown(int seconds)
        {
            // A new timer each time, as a timer ticks on the thread that made it.
            if (timer != null)
                timer.Dispose();
            timer = new Timer { Interval = 1000 };
            timer.Tick += (sender, args) => Next();

            remaining = seconds + 1;
            IsRunning = true;
            Next();
            if (IsRunning)
                timer.Start();
        }

        private static void Next()
        {
            remaining--;
            if (remaining > 0)
            {
                SpeechSynthesizer.Speak(remaining.ToString(CultureInfo.InvariantCulture));
                var tick = Tick;
                if (tick != null)
                    tick(remaining);
                return;
            }

            timer.Stop();
            IsRunning = false;
            Finished.RaiseSafe(null, EventArgs.Empty);
        }
    }
}
