namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// The state of the TE test on the instrument. Ended is the resting state before the first and
    /// after every test; the screens name it Stopped and Finished too, and the running state also
    /// Testing and RUNNING.
    /// </summary>
    public enum TestStatus
    {
        Ended = 0,
        Stopped = Ended,
        Finished = Ended,
        Starting = 1,
        STARTING = Starting,
        Running = 2,
        RUNNING = Running,
        Testing = Running,
        Paused = 3
    }
}
