using System;
using SELDAVEX.Common.DatabaseInterface;

namespace SELDAVEX.Common.CommonDbTools.Extensions
{
    /// <summary>
    /// Checks on database clients.
    /// </summary>
    public static class PatientExtensions
    {
        /// <summary>
        /// True when there is no client or the database could not give it an identity
        /// (Guid.Empty), as when no client is selected.
        /// </summary>
        public static bool IsNotValid(this IPatient patient)
        {
            return patient == null || patient.UniqueId == Guid.Empty;
        }
    }
}
