/*
 * Answers license queries for the simulated device: every module and feature counts as licensed
 * except two features of the OES module and one general feature. No key is stored. General license
 * types are mapped onto the device's own types by name and then go through the same check.
 */
using System;
using ZALNERO.Common.License;
using ZALNERO.Common.License.Enumerators;

namespace ZALNERO.Titan.Common.Simulated
{
    class SimulatedLicense : ILicense
    {
        public SimulatedLicense()
        {
        }

        /// <summary>
        /// Only the OES module combined with RAD_722 or RAD_CALIB_722 is refused; any other pair,
        /// including NotLicensed, returns true.
        /// </summary>
        public bool IsLicensed(Types module, Types features)
        {
            if(module == Types.OES)
            {
                switch(features)
                {
                    case Types.RAD_722:
                    case Types.RAD_CALIB_722:
                        return false;

                    default:
                        return true;
                }
            }
            return true;
        }

        /// <summary>
        /// Any key is accepted and discarded, so GetLicenseKey still returns an empty string
        /// afterwards.
        /// </summary>
        public bool SetLicenseKey(string licenseKey)
        {
            return true;
        }

        public string GetLicenseKey()
        {
            return "";
        }

        public bool IsLicensedGeneral(GeneralTypes module, GeneralTypes features)
        {
            // TympReflexBtoTymp is refused before any conversion takes place.
            if (features == GeneralTypes.TympReflexBtoTymp)
            {
                return false;
            }

            return IsLicensed(ConvertLicense(module), ConvertLicense(features));
        }

        static Types ConvertLicense(GeneralTypes generalType)
        {
            switch (generalType)
            {
                case GeneralTypes.EmitterNone:
                case GeneralTypes.TympIpsilateral:
                case GeneralTypes.TympContralateral:
                    return Types.None;
                default:
                    // Other values map to the first Types name that matches the general name once
                    // every "Titan" is removed and both sides are lowercased with the invariant
                    // culture; if nothing matches, the result is NotLicensed.
                    foreach (string s in Enum.GetNames(typeof(Types)))
                    {
                        if (s.Replace("Titan", "").ToLower(System.Globalization.CultureInfo.InvariantCulture) ==
                            generalType.ToString().ToLower(System.Globalization.CultureInfo.InvariantCulture))
                        {
                            return (Types)Enum.Parse(typeof(Types), s);
                        }
                    }
                    return Types.NotLicensed;
            }
        }
    }
}
