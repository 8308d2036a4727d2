/*
 * Extension computing a patient's age in whole years on the current local date.
 */
using System;
using SELDAVEX.Common.DatabaseInterface;

namespace Logging
{
    internal static class PatientExtensions
    {
        public static int CalculateAge(this IPatient patient)
        {
            DateTime today = DateTime.Today;
            var birthDate = patient.BirthDate.Date;
            int age = today.Year - birthDate.Year;
            // Subtracts one if this year's birthday is still ahead; born in June and checked in
            // March of a year 24 years later gives 23.
            if ((birthDate.AddYears(age)) > today) age--;

            return age;

        }
    }
}
