/*
 * Holds reflex grid state in static properties, so every caller shares a single copy. It keeps the
 * grid size and separate current and last row and column values for the R and L sides. It also
 * holds a grid of string pairs and a list of XML nodes.
 */
using System;
using System.Xml;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance
{
    public class ReflexMatrix
    {
        public static int Rows { get; set; }
        public static int Columns { get; set; }
        public static int CurrentColumnR { get; set; }
        public static int CurrentRowR { get; set; }
        public static int CurrentColumnL { get; set; }
        public static int CurrentRowL { get; set; }
        public static int LastRowValueR { get; set; }
        public static int LastRowValueL { get; set; }
        public static int LastColValueR { get; set; }
        public static int LastColValueL { get; set; }

        /// <summary>
        /// Nothing here ties this array's size to Rows and Columns; callers set each one.
        /// </summary>
        public static Tuple<string, string>[,] ReflexMatrixRef { get; set; }

        public static XmlNodeList SubReflexes { get; set; }
    }
}
