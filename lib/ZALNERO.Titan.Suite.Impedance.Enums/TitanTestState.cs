namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The run state of the impedance tests: idle, running a protocol, under manual control, or
    /// running the probe calibration check. The parts name the states under several names; those
    /// names share the state's number.
    /// </summary>
    public enum TitanTestState
    {
        Idle = 0,
        Stopped = Idle,
        Ready = Idle,
        NotTested = Idle,
        NONE = Idle,
        Undefined = Idle,
        STOP = Idle,
        STOP_PLAY = Idle,
        Running = 1,
        ActualTestRunning = Running,
        Test = Running,
        ManualControl = 2,
        MANUAL_TEST = ManualControl,
        CalibrationRunning = 3,
    }
}
