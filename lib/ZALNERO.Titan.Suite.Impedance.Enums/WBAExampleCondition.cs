namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The middle-ear conditions whose example absorbance curves can be shown. The parts name several
    /// conditions under more than one name (no condition: UnDefined, NACondition, None, Normal); those
    /// names share the condition's number. The members are declared in ascending order of their numbers
    /// (as unsigned), each number's main name placed where Enum.ToString looks first, so ToString gives
    /// the main name whatever name a value was set under.
    /// </summary>
    public enum WBAExampleCondition
    {
        NACondition = UnDefined,
        None = UnDefined,
        UnDefined = 0,
        Normal = UnDefined,
        MiddleEarEffusion = ME_Effusion,
        Effusion = ME_Effusion,
        ME_Effusion = 1,
        NegativePressure = 2,
        OssicularDiscontinuity = 3,
        Perforation = 4,
        Otosclerosis = 5,
        OtosclerosisFixatioMidChain = Otosclerosis,
        LooseFit = 6,
        Blocked = 7,
    }
}
