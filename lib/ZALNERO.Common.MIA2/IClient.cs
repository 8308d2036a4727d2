namespace ZALNERO.Common.MIA2
{
    /// <summary>
    /// A client record as the newer module interface sees it.
    /// </summary>
    public interface IClient
    {
    }
}
