namespace SELDAVEX.Common.DatabaseInterface
{
    public interface IPatient
    {
    }
}
