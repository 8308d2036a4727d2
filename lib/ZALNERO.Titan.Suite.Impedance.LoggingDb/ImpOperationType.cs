namespace ZALNERO.Titan.Suite.Impedance.LoggingDb
{
    /// <summary>
    /// Steps of the eustachian tube tests that the test logic passes to the views: the data of
    /// the ear was cleared (the sub-index 111111 the views clear their labels on), the first half
    /// of the test is done, or the ear may now be changed.
    /// </summary>
    public enum ImpOperationType
    {
        HalfTestFinished = 1,
        AbleToChangeSide = 2,
        DataCleared = 111111,
    }
}
