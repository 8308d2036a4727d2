namespace SELDAVEX.Common.DatabaseInterface
{
    public interface IPropertyCollection
    {
    }
}
