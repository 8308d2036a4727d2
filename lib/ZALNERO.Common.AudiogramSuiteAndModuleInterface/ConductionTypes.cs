namespace ZALNERO.Common.AudiogramSuiteAndModuleInterface
{
    /// <summary>
    /// How a tone reaches the ear: air, bone, free field or insert phones, and the masked air and
    /// bone conditions. The numbers of AC to None are those of the audiogram data. The members are
    /// declared in ascending order of their numbers (as unsigned), each number's main name placed
    /// where Enum.ToString looks first, so ToString gives the main name whatever name a value was
    /// set under.
    /// </summary>
    public enum ConductionTypes
    {
        Air = AC,
        AC = 0,
        AirConduction = AC,
        BC = 1,
        Bone = BC,
        BoneConduction = BC,
        FreeField = FF,
        FF = 2,
        Inserts = Insert,
        Insert = 3,
        NULL = None,
        None = 4,
        NotSet = None,
        AC_MASK = 5,
        BC_MASK = 6,
    }
}
