namespace ZALNERO.DPOAE.Data.DPSettings
{
    /// <summary>
    /// A protocol's settings beyond its tests: whether it is a temporary edit, the print template
    /// it prints with, and (in a saved session) the specifications of the instrument it was
    /// measured on.
    /// </summary>
    public class GeneralProtocolSettings
    {
        public GeneralProtocolSettings()
        {
            PrintTemplateID = string.Empty;
        }

        public bool Temporary { get; set; }

        public string PrintTemplateID { get; set; }

        public int SamplingFrequency { get; set; }

        public int FFTlength { get; set; }

        public int FFTlengthProbeCheck { get; set; }

        public int MinFrequency { get; set; }

        public int MaxFrequency { get; set; }

        public int MinLevel { get; set; }

        public int MaxLevel { get; set; }

        public double BinWidth { get; set; }

        /// <summary>
        /// A copy.
        /// </summary>
        public GeneralProtocolSettings Clone()
        {
            return (GeneralProtocolSettings)MemberwiseClone();
        }
    }
}
