namespace ZALNERO.Common.License
{
    /// <summary>
    /// The list of licences an instrument knows.
    /// </summary>
    public interface ILicenseList
    {
    }
}
