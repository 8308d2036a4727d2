using System;

namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The forced saving of an instrument.
    /// </summary>
    public interface IForcedSaving
    {

        void Load();

        void Save();

        DateTime DateTime { get; set; }

        bool ForceSavings { get; set; }
    }
}
