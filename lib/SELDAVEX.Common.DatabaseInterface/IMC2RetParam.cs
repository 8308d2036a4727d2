namespace SELDAVEX.Common.DatabaseInterface
{
    public interface IMC2RetParam
    {
    }
}
