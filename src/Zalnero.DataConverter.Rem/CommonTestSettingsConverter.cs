/*
 * Holds a shared stimulus-name table for the test converters, plus a helper that turns a
 * six-hex-digit colour string into an opaque ARGB integer.
 */
using System;
using System.Collections.Generic;
using ZALNERO.Common.XmlTools;

namespace Zalnero.DataConverter.Rem
{
    /// <summary>
    /// Contains methods and tables used by the various test data converters.
    /// </summary>
    internal class CommonTestSettingsConverter : Zalnero.DataConverter.Common.ConverterHelper
    {
        protected static readonly Dictionary<string, string> stimulusConverter;

        static CommonTestSettingsConverter()
        {
            // Keys are stimulus names as read from the source, and values are the names written
            // out; lookups must match the keys exactly.
            stimulusConverter = new Dictionary<string, string>();
            stimulusConverter.Add("RandomNoiseBandLimited", "WNBandLimited");
            stimulusConverter.Add("PesudoRandomNoise", "PseudoRandomNoise");
        }

        #region Tables and their generation

        /// <summary>
        /// Reads three pairs of hex digits as red, green and blue, then sets alpha to 0xFF. For
        /// example, "FF8000" gives 0xFFFF8000, which is negative as an int under the default
        /// unchecked context. A string shorter than six characters makes Substring throw, and
        /// characters after the sixth are ignored.
        /// </summary>
        internal static int GetColor(String colorString)
        {
            uint red = System.Convert.ToUInt32(colorString.Substring(0, 2), 16);
            uint green = System.Convert.ToUInt32(colorString.Substring(2, 2), 16);
            uint blue = System.Convert.ToUInt32(colorString.Substring(4, 2), 16);
            return (int)(red << 16 | green << 8 | blue | 0xff000000);
        }
        #endregion

    }
}
