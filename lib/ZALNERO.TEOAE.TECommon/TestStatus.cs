namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// The state of the TE test on the instrument. Ended is the resting state before the first and
    /// after every test; the screens name it Stopped and Finished too, and the running state also
    /// Testing and RUNNING.
    /// </summary>
    public enum TestStatus
    {
        Stopped = Ended,
        Ended = 0,
        Finished = Ended,
        STARTING = Starting,
        Starting = 1,
        RUNNING = Running,
        Running = 2,
        Testing = Running,
        Paused = 3
    }
}
