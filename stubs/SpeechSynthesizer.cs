// Stand-in for the speech engine: each phrase is written as a line to standard output.
using System;

namespace Stubs
{
    public static class SpeechSynthesizer
    {
        public static void Speak(string phrase)
        {
            lock (Console.Out)
            {
                Console.Out.WriteLine(phrase);
                Console.Out.Flush();
            }
        }
    }
}
