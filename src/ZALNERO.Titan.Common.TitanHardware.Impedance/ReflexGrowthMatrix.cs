/*
 * Property bag for the reflex growth parser's matrix, holding dimensions, current and last row and
 * column positions for the R and L properties, a matrix of string pairs and an XML node list. It
 * has no logic of its own.
 */
using System;
using System.Xml;
using ZALNERO.Titan.Common.TitanHardware.Sync;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance
{
    public class ReflexGrowthMatrix : IReflexMatrixStrategy
    {
        public int Rows { get; set; }
        public int Columns { get; set; }
        public int CurrentColumnR { get; set; }
        public int CurrentRowR { get; set; }
        public int CurrentColumnL { get; set; }
        public int CurrentRowL { get; set; }
        public int LastRowValueR { get; set; }
        public int LastRowValueL { get; set; }
        public int LastColValueR { get; set; }
        public int LastColValueL { get; set; }
        /// <summary>
        /// Null until assigned.
        /// </summary>
        public Tuple<string, string>[,] ReflexMatrixRef { get; set; }
        public XmlNodeList SubReflexes { get; set; }
    }
}
