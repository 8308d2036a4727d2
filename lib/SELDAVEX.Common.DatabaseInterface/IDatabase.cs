namespace SELDAVEX.Common.DatabaseInterface
{
    public interface IDatabase
    {
    }
}
