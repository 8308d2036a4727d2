// Stand-in for Franson BlueTools (Bluetooth stack), which no package registry here serves: a system without a usable Bluetooth radio.
using System;

namespace Franson.BlueTools
{
    /// <summary>
    /// A Bluetooth stack event.
    /// </summary>
    public class BlueToolsEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the event.
        /// </summary>
        public BlueToolsEventArgs(EventType eventType)
        {
            EventType = eventType;
        }

        /// <summary>Gets what the event tells.</summary>
        public EventType EventType { get; }
    }
}
