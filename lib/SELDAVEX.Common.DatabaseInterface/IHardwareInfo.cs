namespace SELDAVEX.Common.DatabaseInterface
{
    public interface IHardwareInfo
    {
    }
}
