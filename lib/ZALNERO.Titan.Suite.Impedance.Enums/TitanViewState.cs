namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// Which session the impedance module shows: the session being measured now, or a saved one
    /// picked from the session list. The parts name the two views under several names; those names
    /// share the view's number. The manual, compare, pressure test, display-only and middle-ear
    /// curve views are views of their own.
    /// </summary>
    public enum TitanViewState
    {
        Start = ActualSession,
        Session_Setup = ActualSession,
        TEST = ActualSession,
        Default = ActualSession,
        ActualSession = 0,
        NewTest = ActualSession,
        Normal = ActualSession,
        Settings = ActualSession,
        DATAVIEW = ActualSession,
        HistoricSession = 1,
        Report = HistoricSession,
        REPORT = HistoricSession,
        Database = HistoricSession,
        ReviewOldTestOrModifyCurrent = HistoricSession,
        CurrentSession = HistoricSession,
        Manual = 2,
        Compare = 3,
        Pressure_Test = 4,
        DisplayOnly = 5,
        CurveMiddleEar = 6,
    }
}
