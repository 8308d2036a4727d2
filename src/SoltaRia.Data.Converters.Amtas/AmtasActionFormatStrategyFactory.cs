/*
 * Every noahVersion gets a new format-500 strategy, since the argument is never read.
 */
using SoltaRia.Helpers;

namespace SoltaRia.Data.Converters.Amtas
{
    internal class AmtasActionFormatStrategyFactory
    {
        public static IActionFormatStrategy Create(int noahVersion)
        {
            return new AmtasFormat500Strategy();
        }
    }
}
