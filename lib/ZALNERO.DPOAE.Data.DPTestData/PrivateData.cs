namespace ZALNERO.DPOAE.Data.DPTestData
{
    /// <summary>
    /// Data kept with a result for the screen only: the probe check recorded before the test.
    /// </summary>
    public class PrivateData
    {
        public PrivateData()
        {
            ProbeData = new PCTestLine();
        }

        public PCTestLine ProbeData { get; set; }
    }
}
