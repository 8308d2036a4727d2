using System;

namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// A frequency band being set up: its rounded and exact edges (Hz), its centre frequency (0 for
    /// none), the SNR (dB) it needs to pass and whether it must pass. Bands sort by their start.
    /// </summary>
    public class BandItem : IComparable<BandItem>
    {
        public int start;

        public int end;

        public int exactstart;

        public int exactend;

        public int center;

        public int snr;

        public bool mandatory;

        public BandItem()
        {
        }

        public BandItem(int start, int end, int exactstart, int exactend, int center, int snr, bool mandatory)
            : this(start, end, exactstart, exactend, center, snr, mandatory, BandInformation.CenterFrequency)
        {
        }

        public BandItem(int start, int end, int exactstart, int exactend, int center, int snr, bool mandatory, BandInformation bandInformation)
        {
            this.start = start;
            this.end = end;
            this.exactstart = exactstart;
            this.exactend = exactend;
            this.center = center;
            this.snr = snr;
            this.mandatory = mandatory;
            BandInformation = bandInformation;
        }

        /// <summary>
        /// How the band was chosen.
        /// </summary>
        public BandInformation BandInformation { get; }

        public int CompareTo(BandItem other)
        {
            if (other == null)
            {
                return 1;
            }

            int result = start.CompareTo(other.start);
            return result != 0 ? result : end.CompareTo(other.end);
        }
    }
}
