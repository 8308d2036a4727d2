namespace ZALNERO.DPOAE.Data.DPTestData
{
    /// <summary>
    /// The spectra of a probe check: channel 1, then channel 2.
    /// </summary>
    public class ProbeCheckData : TestData
    {
    }
}
