using System.Collections.Generic;

namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// The maximal reader of an instrument.
    /// </summary>
    public interface IMaximalReader
    {
        event NewMaximalsAvailableDelegate NewMaximalsAvailable;

        IEnumerable<IMaximalInfo> GetMaximal(OutputType outputType);
    }
}
