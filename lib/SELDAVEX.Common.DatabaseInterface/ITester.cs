namespace SELDAVEX.Common.DatabaseInterface
{
    public interface ITester
    {
    }
}
