using System;

namespace Seldavex.Common.HardwareTools.ColoredControlLed
{
    /// <summary>
    /// The LED of an instrument that has none (or none the suite controls): it keeps the state
    /// and shows nothing.
    /// </summary>
    public class DummyColoredControlLed : IColoredControlLed
    {
        /// <summary>Gets or sets the state; nothing is shown.</summary>
        public Enum State { get; set; }
    }
}
