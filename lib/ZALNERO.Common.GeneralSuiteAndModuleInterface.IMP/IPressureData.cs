namespace ZALNERO.Common.GeneralSuiteAndModuleInterface.IMP
{
    /// <summary>
    /// What the impedance module knows of the middle ear pressure, for the other modules.
    /// </summary>
    public interface IPressureData
    {
        /// <summary>The last middle ear (peak) pressure measured on the ear; NaN when none.</summary>
        double MiddleEarPressure(EarSide side);
    }
}
