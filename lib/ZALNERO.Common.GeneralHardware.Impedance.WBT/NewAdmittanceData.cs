namespace ZALNERO.Common.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// Delivers admittance data.
    /// </summary>
    public delegate void NewAdmittanceData(double[] magnitude, double[] angle);
}
