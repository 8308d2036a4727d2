using System.Collections.Generic;

namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// A norm data sheet: lines of the TE response of normal ears, by group and centre frequency,
    /// measured at one stimulus level.
    /// </summary>
    public interface ITENormDataCollection
    {
        string Name { get; set; }

        string Guid { get; }

        /// <summary>
        /// The stimulus level (dB peSPL) the norm data was measured with.
        /// </summary>
        int StimLevel { get; set; }

        IList<ITENormDataLine> Items { get; }

        /// <summary>
        /// The lines of a group, by rising centre frequency.
        /// </summary>
        IList<ITENormDataLine> GetLines(NormCategory category);

        /// <summary>
        /// Writes the sheet to its file.
        /// </summary>
        void Save();
    }
}
