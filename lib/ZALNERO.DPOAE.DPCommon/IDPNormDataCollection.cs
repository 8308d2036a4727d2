using System.Collections.Generic;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// A set of DPOAE norm data: for each group of normal ears, percentiles of the DP level at a
    /// series of F2 frequencies.
    /// </summary>
    public interface IDPNormDataCollection
    {
        string Guid { get; }

        string Name { get; }

        /// <summary>
        /// The percentile's DP levels of the group (F2 in Hz, DP level in dB SPL), by frequency;
        /// empty when the set has none.
        /// </summary>
        IList<XYPoint> GetPercentileCurve(NormCategory category, NormDataPercentile percentile);

        /// <summary>
        /// Writes the set to the file as XML.
        /// </summary>
        void Save(string fileName);
    }
}
