/*
 * Computes an age in whole years, months and days from a date of birth up to a reference date, and
 * maps it to an AgeCategory band. The category is set at construction and can be replaced with
 * UpdateAgeCategory, which leaves Year, Month and Day unchanged.
 */
using System;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance
{
    public class Age
    {
       
        DateTime dateOfBirth;
        AgeCategory ageCategory;

        int year, month, day;


        public AgeCategory AgeCategory
        {
            get { return ageCategory; }
        }
        public int Year
        {
            get { return year; }
        }
        public int Month
        {
            get { return month; }
        }
        public int Day
        {
            get { return day; }
        }

        public DateTime DateOfBirth
        {
            get { return dateOfBirth; }
        }

        /// <summary>
        /// Assume that DateOfBirth is Date when child is born, therefore todays date it used as default
        /// </summary>
        /// <param name="dateOfBirth"></param>
        public Age(DateTime dateOfBirth)
        {
            CalculateAge(dateOfBirth, DateTime.Now);
           
            ageCategory = FindWBTAgeCategory(); ;
        }

        public Age(DateTime dateOfBirth, DateTime dateToSubstractFrom)
        {
            CalculateAge(dateOfBirth, dateToSubstractFrom);
            ageCategory = FindWBTAgeCategory(); ;
        }


        public void UpdateAgeCategory(AgeCategory newAgeCategory)
        {
            ageCategory = newAgeCategory;

        }


        /// <summary>
        /// Bands by completed years first, then by months and days below three years. Any age from
        /// one year up to under three falls in _6_months_To_3_years. At 1 month and 5 days, or at 0
        /// months and 20 days, the band is _1_2_Month_To_2_months. At 10 days the band is Newborns.
        /// </summary>
        public AgeCategory FindWBTAgeCategory()
        {
            if (Year >= 16)
                return AgeCategory.Adults;
            if (Year >= 11)
                return AgeCategory._11_To_16years;
            if (Year >= 3)
                return AgeCategory._3_To_11_years;

            if (Year < 3)
            {
                if ((Month >= 6 || Year > 0))
                    return AgeCategory._6_months_To_3_years;
                if ((Month >= 2 && Month < 6))
                    return AgeCategory._2_Months_To_6_months;
                if ((Month >= 1 && Month < 2) || (Month == 0 && Day >= 15))
                    return AgeCategory._1_2_Month_To_2_months;
                if (Month == 0 && Year == 0 && Day < 15)
                    return AgeCategory.Newborns;
            }

            return AgeCategory.Undefined;
        }

        void ClearValue()
        {
            year = 0;
            month = 0;
            day = 0;
        }

        /// <summary>
        /// Steps forward from the birth date a year at a time, then a month, then a day, while the
        /// next step stays on or before the reference date. A birth date 1 year, 2 months and 3
        /// days before the reference gives 1, 2 and 3. A reference before the birth date leaves all
        /// three at zero.
        /// </summary>
        void CalculateAge(DateTime dateOfBirth, DateTime dateToSubstractFrom)
        {
            ClearValue();
            this.dateOfBirth = dateOfBirth;

            try
            {
                var fromDate = dateOfBirth;   

                while (fromDate.AddYears(1) <= dateToSubstractFrom)
                {
                    year++;
                    fromDate = fromDate.AddYears(1);
                }
                while (fromDate.AddMonths(1) <= dateToSubstractFrom)
                {
                    month++;
                    fromDate = fromDate.AddMonths(1);
                }
                while (fromDate.AddDays(1) <= dateToSubstractFrom)
                {
                    day++;
                    fromDate = fromDate.AddDays(1);
                }
                
            }
            catch (Exception)
            {
                // If stepping runs past the DateTime range, all parts are reset to zero instead of
                // being kept partly counted.
                ClearValue();
            }
        }
    }
}
