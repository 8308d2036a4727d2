namespace SELDAVEX.Common.DatabaseInterface
{
    public interface ITesterManager
    {
    }
}
