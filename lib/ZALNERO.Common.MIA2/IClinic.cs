namespace ZALNERO.Common.MIA2
{
    /// <summary>
    /// A clinic record as the newer module interface sees it.
    /// </summary>
    public interface IClinic
    {
    }
}
