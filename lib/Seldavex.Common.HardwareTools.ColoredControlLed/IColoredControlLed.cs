using System;

namespace Seldavex.Common.HardwareTools.ColoredControlLed
{
    /// <summary>
    /// An instrument's coloured LED that shows a state (for example the ear side under test).
    /// </summary>
    public interface IColoredControlLed
    {
        /// <summary>Gets or sets the state the LED shows.</summary>
        Enum State { get; set; }
    }
}
