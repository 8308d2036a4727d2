namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The run state of the impedance module and of each test: idle (nothing loaded), a protocol
    /// or session loaded and ready, running a protocol, a protocol run ended (tested), stopped by
    /// the tester, under manual control, or running the probe calibration check. The tests read
    /// the state a stop leaves them in under several names (Stopped, NotTested, NONE, Undefined,
    /// STOP) and manual control as MANUAL_TEST; those names share the state's number.
    /// </summary>
    public enum TitanTestState
    {
        Idle = 0,
        Running = 1,
        ManualControl = 2,
        MANUAL_TEST = ManualControl,
        CalibrationRunning = 3,
        Ready = 4,
        Stopped = 5,
        NotTested = Stopped,
        NONE = Stopped,
        Undefined = Stopped,
        STOP = Stopped,
        Test = 6,
        ActualTestRunning = 7,
        STOP_PLAY = 8,
    }
}
