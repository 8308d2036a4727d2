using System;
using System.Collections.Generic;
using System.Drawing;
using ZALNERO.Common.GeneralHardware.Auxiliary;

namespace Seldavex.Common.HardwareTools.ColoredControlLed
{
    /// <summary>
    /// An instrument's coloured LED (diode 0 of its LED control): a state listed in the colour map
    /// lights the LED in its colour, a state named None turns it off, and any other state lights
    /// it in the default colour.
    /// </summary>
    public class FullColoredControlLed : IColoredControlLed
    {
        private readonly ILedControl ledControl;
        private readonly Color defaultColor;
        private readonly Dictionary<Enum, Color> colors = new Dictionary<Enum, Color>();
        private Enum state;

        /// <summary>
        /// Creates the LED on an LED control.
        /// </summary>
        /// <param name="ledControl">The instrument's LED control.</param>
        /// <param name="defaultColor">The colour of states not in the map.</param>
        /// <param name="colorMap">The colours of particular states.</param>
        public FullColoredControlLed(ILedControl ledControl, Color defaultColor, IEnumerable<Tuple<Enum, Color>> colorMap)
        {
            this.ledControl = ledControl ?? throw new ArgumentNullException(nameof(ledControl));
            this.defaultColor = defaultColor;
            if (colorMap != null)
            {
                foreach (var entry in colorMap)
                {
                    colors[entry.Item1] = entry.Item2;
                }
            }
        }

        /// <summary>Gets or sets the state; setting it updates the LED.</summary>
        public Enum State
        {
            get => state;
            set
            {
                state = value;
                if (value == null || value.ToString() == "None")
                {
                    ledControl.SetSingleColoredDiode(0, LedState.Off, Color.Black.ToArgb());
                    return;
                }

                Color color = colors.TryGetValue(value, out var mapped) ? mapped : defaultColor;
                ledControl.SetSingleColoredDiode(0, LedState.On, color.ToArgb());
            }
        }
    }
}
