/*
 * Exposes one LED group at index 0 and turns LED state and ARGB colour requests into a SetDiods
 * command sent through the hardware's communication channel. SetSingleDiode forwards to
 * SetSingleColoredDiode with white. That method maps the colour with GetHardwareColor, chooses
 * flashing or steady, packs both into a parameter block and sends it. The LED group built in the
 * constructor shares the same hardware object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ZALNERO.Common.GeneralHardware.Auxiliary;

namespace ZALNERO.Titan.Common.TitanHardware
{
    /// <summary>
    /// Maps the generic LED interface onto the device's single diode with colour.
    /// </summary>
    internal class LedControl : ILedControl
    {
        private readonly IHardware hardware;
        private readonly ILedGroup dratelioLedGroup;

        public LedControl(IHardware hardware)
        {
            this.hardware = hardware;
            // Built once from the same hardware and handed out by the indexer for index 0.
            dratelioLedGroup = new Auxiliary.DratelioLedGroup(hardware);
        }

        #region ILedControl Members

        /// <summary>
        /// The device has one group, and diode index 0 is reported as both a single diode and a
        /// coloured diode.
        /// </summary>
        public int GroupCount => 1;

        public IEnumerable<int> SingleDiodeIndexes
        {
            get { yield return 0; }
        }

        public IEnumerable<int> ColoredDiodeIndexes
        {
            get { yield return 0; }
        }

        /// <summary>
        /// Only index 0 exists; any other index gives null.
        /// </summary>
        public ILedGroup this[int index] => index switch
        {
            0 => dratelioLedGroup,
            _ => null,
        };

        public int SingleDiodeCount => 1;

        public void SetSingleDiode(int index, LedState value)
        {
            // A plain diode is lit in white.
            this.SetSingleColoredDiode(index, value, Color.White.ToArgb());
        }

        public void SetSingleColoredDiode(int index, LedState value, int colorCode)
        {
            // The colour is resolved before anything is built or sent, so an unsupported colour
            // code throws NotSupportedException and no command goes out.
            var color = GetHardwareColor(value, colorCode);
            // Every state other than Flashing, On included, is sent as steady.
            var diodeState = value == LedState.Flashing ? DiodeState.Flashing : DiodeState.NonFlasing;
            // The state is written before the colour, and each is written as a short.
            var parameters = new ZALNERO.Common.StandardCommunication.Parameters();
            parameters.Write<short>(diodeState);
            parameters.Write<short>(color);
            // A missing device is ignored, so LED calls never fail when nothing is connected.
            try
            {
                // The parameter block is passed by ref, as SendCommand's signature requires.
                hardware.Communication.SendCommand((ushort)Command.SetDiods, ref parameters);
            }
            catch (ZALNERO.Common.StandardCommunication.DeviceNotFoundException)
            {
            }
        }

        public short Intensity
        {
            get => throw new NotSupportedException("The method or operation is not implemented.");
            set => throw new NotSupportedException("The method or operation is not implemented.");
        }

        public short FlashRate
        {
            get => throw new NotSupportedException("The method or operation is not implemented.");
            set => throw new NotSupportedException("The method or operation is not implemented.");
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// These are the same eight colours that GetHardwareColor accepts, so any code taken from
        /// this list can be passed to SetSingleColoredDiode without throwing.
        /// </summary>
        public IEnumerable<int> SupportedColors
        {
            get
            {
                yield return Color.Black.ToArgb();
                yield return Color.Green.ToArgb();
                yield return Color.Red.ToArgb();
                yield return Color.Yellow.ToArgb();
                yield return Color.Blue.ToArgb();
                yield return Color.Cyan.ToArgb();
                yield return Color.Violet.ToArgb();
                yield return Color.White.ToArgb();
            }
        }

        /// <summary>
        /// Colour codes must equal one of the listed colours' ARGB values exactly; Off or Black
        /// turns the diode off, and any other code throws.
        /// </summary>
        private static DiodeColor GetHardwareColor(LedState value, int colorCode)
        {
            // Off takes precedence over the colour, so Off with Red gives DiodeColor.Off, and On
            // with Black also gives Off. Matching compares full ARGB values, so a colour with
            // Red's RGB but an alpha other than 255 matches nothing and reaches the throw.
            if (value == LedState.Off || colorCode == Color.Black.ToArgb())
            {
                return DiodeColor.Off;
            }
            else if (colorCode == Color.Green.ToArgb())
            {
                return DiodeColor.Green;
            }
            else if (colorCode == Color.Blue.ToArgb())
            {
                return DiodeColor.Blue;
            }
            else if (colorCode == Color.Red.ToArgb())
            {
                return DiodeColor.Red;
            }
            else if (colorCode == Color.Cyan.ToArgb())
            {
                return DiodeColor.Cyan;
            }
            else if (colorCode == Color.Violet.ToArgb())
            {
                return DiodeColor.Violet;
            }
            else if (colorCode == Color.White.ToArgb())
            {
                return DiodeColor.White;
            }
            else if (colorCode == Color.Yellow.ToArgb())
            {
                return DiodeColor.Yellow;
            }
            throw new NotSupportedException();
        }
        #endregion
    }
}
