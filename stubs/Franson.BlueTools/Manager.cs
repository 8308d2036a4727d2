// Stand-in for Franson BlueTools (Bluetooth stack), which no package registry here serves: a system without a usable Bluetooth radio.
using System;

namespace Franson.BlueTools
{
    /// <summary>
    /// The Bluetooth stack: its networks (one per stack). The system's stack is installed, so the
    /// manager holds its network, but no radio is behind it (see <see cref="Network"/>).
    /// </summary>
    public class Manager : IDisposable
    {
        private static Manager instance;

        private Manager()
        {
            Networks = new[] { new Network("Microsoft", true) };
        }

        /// <summary>Gets the stack's manager.</summary>
        public static Manager GetManager()
        {
            return instance ?? (instance = new Manager());
        }

        /// <summary>Gets the networks (radios) of the stack.</summary>
        public Network[] Networks { get; private set; }

        /// <summary>Releases the stack.</summary>
        public void Dispose()
        {
            Networks = new Network[0];
            instance = null;
        }
    }
}
