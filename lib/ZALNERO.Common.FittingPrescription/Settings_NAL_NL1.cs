namespace ZALNERO.Common.FittingPrescription
{
    /// <summary>
    /// The settings of the NAL-NL1 prescription: the common ones and its own.
    /// </summary>
    public class Settings_NAL_NL1 : FittingPrescriptionCommonSettings
    {
        public Settings_NAL_NL1()
            : base(FittingPrescriptionType.NAL_NL1)
        {
        }

        public int WideBandCompressionThresshold { get; set; }

        public TubingNAL_NL1 Tubing { get; set; }

        public LimitNAL_NL1 Limit { get; set; }

        public bool UseBCValues { get; set; }

        /// <summary>
        /// Equal when the common settings and the NAL-NL1 ones are the same.
        /// </summary>
        public override bool Equals(object obj)
        {
            Settings_NAL_NL1 other = obj as Settings_NAL_NL1;
            return base.Equals(obj)
                && other.WideBandCompressionThresshold == WideBandCompressionThresshold
                && other.Tubing == Tubing
                && other.Limit == Limit
                && other.UseBCValues == UseBCValues;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
