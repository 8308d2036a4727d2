using System;

namespace ZALNERO.Common.StandardCommunication
{
    /// <summary>
    /// Checks a wireless link at intervals and reports its quality.
    /// </summary>
    public interface IPing
    {

        /// <summary>Starts checking.</summary>
        void BeginPing();

        /// <summary>Stops checking.</summary>
        void StopPing();
    }
}
