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
        Undefined = 0,
        PressureGradient = Pressure,
        Car80 = Pressure,
        Pressure = 1,
        Coarse = Pressure,
        Compliance = 2,
        Volume = Compliance,
        Ratio = 3,
    }
}
