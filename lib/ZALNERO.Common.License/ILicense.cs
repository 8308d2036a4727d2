using ZALNERO.Common.License.Enumerators;

namespace ZALNERO.Common.License
{
    /// <summary>
    /// The licences held by an instrument: which modules and features may be used.
    /// </summary>
    public interface ILicense
    {
        /// <summary>Gets whether the feature of the module is licensed.</summary>
        bool IsLicensed(Enumerators.Types module, Enumerators.Types features);

        /// <summary>Gets whether the feature of the module, named in the suites' terms, is licensed.</summary>
        bool IsLicensedGeneral(GeneralTypes module, GeneralTypes features);

        /// <summary>Gets the licence key stored on the instrument.</summary>
        string GetLicenseKey();

        /// <summary>Stores a licence key on the instrument; true when the instrument accepts it.</summary>
        bool SetLicenseKey(string licenseKey);
    }
}
