namespace ZALNERO.Common.GeneralSuiteAndModuleInterface
{
    /// <summary>
    /// The ear a test, curve or control belongs to. Right, Left and Both keep the numbers of
    /// Ch2EarSide so the two can be cast into each other; the other names the parts use stand for
    /// the same values. Both also serves the controls that follow the selected ear.
    /// </summary>
    public enum EarSide
    {
        Undefined = -1,
        Right = 0,
        Left = 1,
        Both = 2,
        None = 3,

        /// <summary>Placeholder sides of the latency graphs printed without data.</summary>
        Ipsilateral = 4,
        Contralateral_1 = 5,

        UNDEFINED = Undefined,
        ES_Undefined = Undefined,
        EarUndefined = Undefined,
        NotSet = Undefined,

        right = Right,
        RIGHT = Right,
        ES_Right = Right,
        ES_RIGHT = Right,
        EarRight = Right,
        EarSideRight = Right,
        RightEar = Right,
        RightEarSide = Right,
        OD = Right,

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
        stereo = Both,
        Binaural = Both,
        BiNaural = Both,
        BE = Both,
        LeftAndRight = Both,
        Selected = Both,
        SelectedEar = Both,
        Auto = Both,

        NONE = None,
        NULL = None,
    }
}
