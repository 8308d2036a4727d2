using System.Collections.Generic;
namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The led control of an instrument.
    /// </summary>
    public interface ILedControl
    {

        void SetSingleColoredDiode(int index, LedState value, int colorCode);

        short Intensity { get; set; }

        void Clear();

        /// <summary>Gets the indexes of the diodes that take a colour.</summary>
        IEnumerable<int> ColoredDiodeIndexes { get; }

        /// <summary>Gets the colours (ARGB values) the diodes can show.</summary>
        IEnumerable<int> SupportedColors { get; }
    }
}
