namespace SELDAVEX.Common.DatabaseInterface
{
    public interface IImage
    {
    }
}
