namespace SELDAVEX.Common.DatabaseInterface
{
    public interface IUser
    {
    }
}
