namespace MimeRen.HimsaDataFormats.Rem.ProprietaryTargetReaders
{
    /// <summary>
    /// One point of a real-ear target curve: frequency in Hz (X) and level in dB (Y).
    /// </summary>
    internal class XYPoint
    {
        public XYPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }

        public double Y { get; }
    }
}
