/*
 * Converts between values and their text forms. It rounds doubles into invariant-culture strings
 * without trailing zeros, and maps ear sides to and from the XML words "Left" and "Right"; any
 * other input maps to Undefined.
 */
using System;
using System.Globalization;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ImpCommon
{
    public static class IAConvert
    {
        // Formats the value with at most the given number of decimals
        public static string GetString(double value, int decimals)
        {
            // For 3.14159 with 2 decimals the value rounds to 3.14, and the built format
            // "{0:0.##}" prints "3.14". A value of 2.5 prints "2.5" with no trailing zero, and 0
            // decimals gives "{0:0}".
            double rounded = Math.Round(value, decimals);
            string format = "{0:0";
            for (int i = 0; i < decimals; i++)
            {
                if (i == 0)
                    format += ".";
                format += "#";
            }
            format += "}";
            return string.Format(CultureInfo.InvariantCulture, format, rounded);
        }

        public static EarSide GetEarSideEnumFromXMLString(string str)
        {
            if (str == "Left")
                return EarSide.Left;
            if (str == "Right")
                return EarSide.Right;
            return EarSide.Undefined;
        }

        public static string GetXMLStringFromEarSideEnum(EarSide side)
        {
            if (side == EarSide.Left)
                return "Left";
            if (side == EarSide.Right)
                return "Right";
            return "Undefined";
        }
    }
}
