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
        Ipsilateral = Ipsi,
        IPSI = Ipsi,
        Ipsi = 0,
        SideA = Ipsi,
        NORMAL = Ipsi,
        RELB = Ipsi,
        CONTRALATERAL = Contra,
        Contra = 1,
        Contralateral = Contra,
        SideB = Contra,
        Output_1 = Contra,
        Tone = Contra,
        NOT_DEFINED = Undefined,
        Undefined = -1,
        Out_Eyetalk = Undefined,
        UnknownOutput = Undefined,
    }
}
