namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The speed of the pressure sweep. The wideband tympanometry offers Medium (600 daPa/s), Slow (400
    /// daPa/s) and Very slow. The members are declared in ascending order of their numbers (as
    /// unsigned), each number's main name placed where Enum.ToString looks first, so ToString gives the
    /// main name whatever name a value was set under.
    /// </summary>
    public enum PumpSpeed
    {
        AllowEternity = NotDefined,
        NotDefined = 0,
        VeryFast = Automatic,
        Automatic = 1,
        FastestSpeed = Fast,
        Fast = 2,
        Fast_600 = Medium,
        Medium = 3,
        Normal = Medium,
        FastSpeed = Medium,
        Standard_400 = Slow,
        Slow = 4,
        SlowSpeed = Slow,
        VerySlow = 5,
        SlowestSpeed = VerySlow,
    }
}
