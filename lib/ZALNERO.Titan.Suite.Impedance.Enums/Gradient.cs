namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// How a tympanogram's gradient is given: as a pressure width, as a compliance (volume) width or as
    /// a ratio. The members are declared in ascending order of their numbers (as unsigned), each
    /// number's main name placed where Enum.ToString looks first, so ToString gives the main name
    /// whatever name a value was set under.
    /// </summary>
    public enum Gradient
    {
        NotCalculated = Undefined,
        None = Undefined,
        OFF = Undefined,
        Undefined = 0,
        PressureGradient = Pressure,
        Car80 = Pressure,
        Coarse = Pressure,
        DaPa = Pressure,
        Pressure = 1,
        ON = Pressure,
        Volume = Compliance,
        CentiLiter = Compliance,
        Compliance = 2,
        ON_GreaterMonitor = Compliance,
        Ratio = 3,
        Percentage = Ratio,
        ON_Print = Ratio,
    }
}
