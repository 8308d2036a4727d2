using System;

namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The real time clock of an instrument.
    /// </summary>
    public interface IRealTimeClock
    {

        void Load();

        void Save();

        DateTime DateTime { get; set; }

        bool ForceSavings { get; set; }
    }
}
