namespace SELDAVEX.Common.DatabaseInterface
{
    public interface INoahXModuleInterface
    {
    }
}
