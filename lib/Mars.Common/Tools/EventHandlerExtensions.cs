using System;

namespace Mars.Common.Tools
{
    public static class EventHandlerExtensions
    {
        /// <summary>
        /// Raises the event when it has subscribers.
        /// </summary>
        public static void RaiseSafe(this EventHandler handler, object sender, EventArgs args)
        {
            if (handler != null)
                handler(sender, args);
        }
    }
}
