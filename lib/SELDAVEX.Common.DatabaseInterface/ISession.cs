namespace SELDAVEX.Common.DatabaseInterface
{
    public interface ISession
    {
    }
}
