namespace SELDAVEX.Common.DatabaseInterface
{
    public interface ISessionsGenerator
    {
    }
}
