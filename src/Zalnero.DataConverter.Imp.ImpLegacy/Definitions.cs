/*
 * Shared static values: ASCII control characters built from their numeric codes, plus an integer
 * NO_DATA marker.
 */
using System;

namespace Zalnero.DataConverter.Imp.ImpLegacy
{
    internal static class Definitions
    {
        /// <summary>
        /// These fields are static but neither const nor readonly, so they are set once at type
        /// initialisation and are not compile-time constants.
        /// </summary>
        internal static Char GS = Convert.ToChar(29);
        internal static Char RS = Convert.ToChar(30);
        internal static Char ETX = Convert.ToChar(3);
        internal static Char EOT = Convert.ToChar(4);
        internal static Char STX = Convert.ToChar(2);
        internal static Char US = Convert.ToChar(31);
        internal static Char SI = Convert.ToChar(15);
        internal static Char SO = Convert.ToChar(14);
        internal static Char SOH = Convert.ToChar(1);
        internal static Char CR = Convert.ToChar(13);
        internal static Char LF = Convert.ToChar(10);
        internal static int NO_DATA = 32700;
    }
}
