namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// A band width as a fraction of an octave: 1 is a whole octave, 3 a third octave. A band view
    /// selection converts to the width of its bands.
    /// </summary>
    public struct Resolution
    {
        public Resolution(int bandsPerOctave)
        {
            BandsPerOctave = bandsPerOctave;
        }

        /// <summary>
        /// The number of bands in one octave; 0 for no fixed width.
        /// </summary>
        public int BandsPerOctave { get; }

        public static implicit operator Resolution(BandSelection selection)
        {
            switch (selection)
            {
                case BandSelection.OneOctave:
                    return new Resolution(1);
                case BandSelection.TwoOctave:
                    return new Resolution(2);
                case BandSelection.ThirdOctave:
                    return new Resolution(3);
                case BandSelection.SixthOctave:
                    return new Resolution(6);
                case BandSelection.TwelfthOctave:
                    return new Resolution(12);
                default:
                    return new Resolution(0);
            }
        }
    }
}
