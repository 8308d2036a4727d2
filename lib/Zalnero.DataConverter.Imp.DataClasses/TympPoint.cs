namespace Zalnero.DataConverter.Imp.DataClasses
{
    /// <summary>
    /// One legacy tympanogram sample: pressure in daPa and admittance in hundredths of a mmho.
    /// </summary>
    internal class TympPoint
    {
        public TympPoint(int pressure, int admittance)
        {
            Pressure = pressure;
            Admittance = admittance;
        }

        public int Pressure { get; }

        public int Admittance { get; }
    }
}
