namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The run state of the impedance tests: idle, running a protocol, under manual control, or
    /// running the probe calibration check. The parts name the states under several names; those
    /// names share the state's number.
    /// </summary>
    public enum TitanTestState
    {
        Stopped = Idle,
        Ready = Idle,
        NotTested = Idle,
        NONE = Idle,
        Undefined = Idle,
        STOP = Idle,
        Idle = 0,
        STOP_PLAY = Idle,
        ActualTestRunning = Running,
        Test = Running,
        Running = 1,
        MANUAL_TEST = ManualControl,
        ManualControl = 2,
        CalibrationRunning = 3,
    }
}
