namespace HIMSA.Admittance.Format501
{
    /// <summary>
    /// The ear the reflex stimulus was given to, seen from the probe ear.
    /// </summary>
    public enum ReflexOutput_Type
    {
        Ipsilateral,
        Contralateral,
    }
}
