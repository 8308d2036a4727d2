// Stand-in for Franson BlueTools (Bluetooth stack), which no package registry here serves: a system without a usable Bluetooth radio.
using System;

namespace Franson.BlueTools
{
    /// <summary>
    /// A Bluetooth stack error.
    /// </summary>
    [Serializable]
    public class BlueToolsException : Exception
    {
        /// <summary>
        /// Creates the error.
        /// </summary>
        public BlueToolsException(string message)
            : base(message)
        {
        }
    }
}
