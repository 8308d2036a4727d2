namespace SELDAVEX.Common.DatabaseInterface
{
    /// <summary>
    /// A picture kept with a client.
    /// </summary>
    public interface IImage
    {
    }
}
