namespace ZALNERO.Common.Data
{
    /// <summary>
    /// Marks a module's test protocol settings.
    /// </summary>
    public interface IProtocol
    {
    }
}
