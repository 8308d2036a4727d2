namespace SELDAVEX.Common.DatabaseInterface
{
    public interface INoahXAction
    {
    }
}
