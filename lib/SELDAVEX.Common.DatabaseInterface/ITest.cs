namespace SELDAVEX.Common.DatabaseInterface
{
    public interface ITest
    {
    }
}
