namespace ZALNERO.DPOAE.Data.DPTestData
{
    /// <summary>
    /// A probe check spectrum of one microphone channel.
    /// </summary>
    public class PCTestLine : TestLine
    {
    }
}
