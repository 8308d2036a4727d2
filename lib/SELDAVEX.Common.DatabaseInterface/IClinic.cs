namespace SELDAVEX.Common.DatabaseInterface
{
    /// <summary>
    /// The clinic a client belongs to.
    /// </summary>
    public interface IClinic
    {
    }
}
