using System;

namespace ZALNERO.Common.StandardCommunication
{
    /// <summary>
    /// Checks a wireless link at intervals and reports its quality.
    /// </summary>
    public interface IPing
    {
        /// <summary>Raised with the link quality, 0 (lost) to 1 (good).</summary>
        event Action<float> PingValueReciever;

        /// <summary>Starts checking.</summary>
        void BeginPing();

        /// <summary>Stops checking.</summary>
        void StopPing();
    }
}
