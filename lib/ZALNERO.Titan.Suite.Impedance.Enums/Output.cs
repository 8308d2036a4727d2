namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The side a reflex stimulus is given on: the probe ear (ipsilateral) or the other ear
    /// (contralateral). The numbers are the output codes of the saved tests. The members are declared
    /// in ascending order of their numbers (as unsigned), each number's main name placed where
    /// Enum.ToString looks first, so ToString gives the main name whatever name a value was set under.
    /// </summary>
    public enum Output
    {
        IPSILATERAL = Ipsi,
        Ipsi = 0,
        Ipsilateral = Ipsi,
        IPSI = Ipsi,
        Contra = 1,
        CONTRALATERAL = Contra,
        Contralateral = Contra,
        Undefined = -1,
        NOT_DEFINED = Undefined,
        Out_Eyetalk = Undefined,
    }
}
