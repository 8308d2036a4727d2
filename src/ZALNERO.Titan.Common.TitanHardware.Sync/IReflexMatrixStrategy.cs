/*
 * Reflex grid state: Rows by Columns cells of string pairs, current and last row and column
 * positions kept separately under R and L suffixes, and the SubReflexes XML nodes.
 */
using System;
using System.Xml;

namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
    public interface IReflexMatrixStrategy
    {
        int Rows { get; set; }

        int Columns { get; set; }

        int CurrentColumnR { get; set; }

        int CurrentRowR { get; set; }

        int CurrentColumnL { get; set; }

        int CurrentRowL { get; set; }

        int LastRowValueR { get; set; }

        int LastRowValueL { get; set; }

        int LastColValueR { get; set; }

        int LastColValueL { get; set; }

        Tuple<string, string>[,] ReflexMatrixRef { get; set; }

        XmlNodeList SubReflexes { get; set; }
    }
}
