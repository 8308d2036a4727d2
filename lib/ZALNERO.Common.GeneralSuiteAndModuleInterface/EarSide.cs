namespace ZALNERO.Common.GeneralSuiteAndModuleInterface
{
    /// <summary>
    /// The ear a test, curve or control belongs to. Right, Left and Both keep the numbers of
    /// Ch2EarSide so the two can be cast into each other. The other names the parts use stand for
    /// the same numbers; Both also serves the controls that follow the selected ear, and
    /// Ipsilateral and Contralateral_1 mark the placeholder lines of a latency printout; PhonesLeft,
    /// PhonesRight and PhonesBoth are the headphone sides the audiometry LED shows apart. The
    /// members are declared in ascending order of their numbers (as unsigned), each number's main
    /// name placed where Enum.ToString looks first, so ToString gives the main name whatever name a
    /// value was set under.
    /// </summary>
    public enum EarSide
    {
        right = Right,
        RIGHT = Right,
        ES_Right = Right,
        ES_RIGHT = Right,
        Right = 0,
        EarRight = Right,
        EarSideRight = Right,
        RightEar = Right,
        RightEarSide = Right,
        OD = Right,
        Left = 1,
        left = Left,
        LEFT = Left,
        L = Left,
        ES_Left = Left,
        ES_LEFT = Left,
        EarLeft = Left,
        EarSideLeft = Left,
        LeftEar = Left,
        LeftEarSide = Left,
        OS = Left,
        BOTH = Both,
        Both = 2,
        stereo = Both,
        Binaural = Both,
        BiNaural = Both,
        BE = Both,
        LeftAndRight = Both,
        Selected = Both,
        SelectedEar = Both,
        Auto = Both,
        Bilateral = Both,
        Ipsilateral = 4,
        Contralateral_1 = 5,
        PhonesLeft = 6,
        PhonesRight = 7,
        PhonesBoth = 8,
        UNDEFINED = Undefined,
        ES_Undefined = Undefined,
        Undefined = -1,
        EarUndefined = Undefined,
        NotSet = Undefined,
        NONE = Undefined,
        None = Undefined,
        NULL = Undefined,
    }
}
