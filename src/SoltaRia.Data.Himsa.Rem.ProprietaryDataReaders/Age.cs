/*
 * Each value is the age in months. Single months run from 1 to 12, and whole years are 12 × n, for
 * example Years_3 = 36 and Years_18 = 216. Adult is 300 and None is 0, so comparing values orders
 * ages correctly.
 */
namespace SoltaRia.Data.Himsa.Rem.ProprietaryDataReaders
{
    public enum Age
    {
        /// <summary>
        /// No copy application is causing 0
        /// </summary>
        None = 0,
        Month_1 = 1,
        Months_2 = 2,
        Months_3 = 3,
        Months_4 = 4,
        Months_5 = 5,
        Months_6 = 6,
        Months_7 = 7,
        Months_8 = 8,
        Months_9 = 9,
        Months_10 = 10,
        Months_11 = 11,
        Months_12 = 12,
        /// <summary>
        /// A range member carries the last month of its range, so ages of 13 or 14 months have no
        /// member of their own.
        /// </summary>
        Months_13_15 = 15,
        Months_16_18 = 18,
        Months_19_21 = 21,
        Months_22_24 = 24,
        Years_3 = 36,
        Years_4 = 48,
        Years_5 = 60,
        Years_6 = 72,
        Years_7 = 84,
        Years_8 = 96,
        Years_9 = 108,
        Years_10 = 120,
        Years_11 = 132,
        Years_12 = 144,
        Years_13 = 156,
        Years_14 = 168,
        Years_15 = 180,
        Years_16 = 192,
        Years_17 = 204,
        Years_18 = 216,
        Adult = 300,
    }
}
