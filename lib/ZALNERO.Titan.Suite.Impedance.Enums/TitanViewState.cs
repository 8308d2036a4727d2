namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// Which session the impedance module shows: the session being measured now, or a saved one
    /// picked from the session list. The parts name the two views under several names; those names
    /// share the view's number.
    /// </summary>
    public enum TitanViewState
    {
        Start = ActualSession,
        Session_Setup = ActualSession,
        TEST = ActualSession,
        Default = ActualSession,
        NewTest = ActualSession,
        Normal = ActualSession,
        Manual = ActualSession,
        Settings = ActualSession,
        DATAVIEW = ActualSession,
        ActualSession = 0,
        Report = HistoricSession,
        REPORT = HistoricSession,
        Database = HistoricSession,
        ReviewOldTestOrModifyCurrent = HistoricSession,
        HistoricSession = 1,
        CurrentSession = HistoricSession,
        Compare = HistoricSession,
        DisplayOnly = HistoricSession,
        CurveMiddleEar = HistoricSession,
        Pressure_Test = HistoricSession,
    }
}
