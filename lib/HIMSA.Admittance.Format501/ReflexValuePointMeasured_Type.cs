namespace HIMSA.Admittance.Format501
{
    /// <summary>
    /// One measured reflex point: the change of conductance and susceptance at a time in seconds.
    /// </summary>
    public class ReflexValuePointMeasured_Type
    {
        public decimal DeltaB { get; set; }

        public decimal DeltaG { get; set; }

        public decimal Time { get; set; }
    }
}
