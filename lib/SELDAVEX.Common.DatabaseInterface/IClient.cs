namespace SELDAVEX.Common.DatabaseInterface
{
    public interface IClient
    {
    }
}
