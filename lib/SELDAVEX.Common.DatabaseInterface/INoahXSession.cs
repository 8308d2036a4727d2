namespace SELDAVEX.Common.DatabaseInterface
{
    public interface INoahXSession
    {
    }
}
