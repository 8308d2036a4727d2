namespace SoltaRia.Data.Converters.Imp
{
    internal static class ImpActionFormatStrategyFactory
    {
        /// <summary>
        /// First Noah version (times 100) whose impedance actions carry the admittance XML (format 501);
        /// older versions get the binary record (format 100).
        /// </summary>
        internal const int FirstFormat501Version = 430;

        public static IActionFormatStrategy Create(int noahVersion)
        {
            if (noahVersion >= FirstFormat501Version)
            {
                return new ImpFormat501Strategy();
            }

            return new ImpFormat100Strategy();
        }
    }
}
