namespace SELDAVEX.Common.DatabaseInterface
{
    public interface ITesterSettings
    {
    }
}
