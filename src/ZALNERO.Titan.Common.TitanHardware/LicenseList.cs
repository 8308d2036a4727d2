/*
 * Empty license list with only a parameterless constructor.
 */
using ZALNERO.Common.License.Enumerators;

namespace ZALNERO.Titan.Common.TitanHardware
{
    class LicenseList : ZALNERO.Common.License.ILicenseList
    {
        public LicenseList()
        {
        }
    }
}
