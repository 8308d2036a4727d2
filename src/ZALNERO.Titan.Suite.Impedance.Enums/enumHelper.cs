/*
 * Decides which single-tymp frequency choices remain allowed when a license is missing. Without
 * WBA, only 226 Hz, 1000 Hz and the absorbance average remain; without Menieres, every choice
 * except SelectFreq remains.
 */
namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    public class enumHelper
    {
        public static bool ValidWithNoWBALicense(WBTSingleTympFrequency f)
        {
            switch (f)
            {
                case WBTSingleTympFrequency._226_Hz:
                case WBTSingleTympFrequency._1000_Hz:
                case WBTSingleTympFrequency.AbsorbanceAverage:
                    return true;
            }
            return false;
        }

        public static bool ValidWithNoMenieresLicense(WBTSingleTympFrequency f)
        {
            return (f != WBTSingleTympFrequency.SelectFreq);
        }
    }

}
