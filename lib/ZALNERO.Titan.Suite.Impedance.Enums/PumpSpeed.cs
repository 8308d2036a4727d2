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
        NotDefined = 0,
        Automatic = 1,
        Fast = 2,
        Medium = 3,
        Fast_600 = Medium,
        Slow = 4,
        Standard_400 = Slow,
        VerySlow = 5,
    }
}
