namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    /// <summary>
    /// Value type with array fields; copying an EarTip shares names, number, ManuDiam and TableDiam
    /// rather than duplicating them.
    /// </summary>
    public struct EarTip
    {
        public string manufacturer;
        public int MaxSmallDiamSize;

        /// <summary>
        /// Tip information
        /// </summary>
        public string[] names;
        public string name;
        public int[] number;

        /// <summary>
        /// Ear tip external diameter
        /// </summary>
        public double[] ManuDiam;

        /// <summary>
        /// Ear tip external diameter from EarTips tables
        /// </summary>
        public double[] TableDiam;

        /// <summary>
        /// A plain int that nothing here checks against the bounds of the tip arrays.
        /// </summary>
        public int SelectedEartip;
        public bool UseLargeDiam;
    }
}
