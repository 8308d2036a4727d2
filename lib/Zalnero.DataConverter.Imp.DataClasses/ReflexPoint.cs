namespace Zalnero.DataConverter.Imp.DataClasses
{
    /// <summary>
    /// One legacy reflex sample: admittance change in hundredths of a mmho at a time in milliseconds.
    /// </summary>
    internal class ReflexPoint
    {
        public ReflexPoint(int admittance, int time)
        {
            Admittance = admittance;
            Time = time;
        }

        public int Admittance { get; }

        public int Time { get; }
    }
}
