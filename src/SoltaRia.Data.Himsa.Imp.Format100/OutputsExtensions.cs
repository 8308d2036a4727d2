namespace SoltaRia.Data.Himsa.Imp.Format100
{
#pragma warning disable 1591
    /// <summary>
    ///  Note, these helpers are obsolete and can be replaced with the N? versions in all structures. 
    /// </summary>
    static class OutputsExtensions
    {
        /// <summary>
        /// Maps the stimulus side; any value not listed gives undefined.
        /// </summary>
        public static ESignalOutput NoahSignalOutput(this Output output)
        { 
            switch ( output )
            {
                case Output.Undefined:    return ESignalOutput.undefined;
                case Output.Ipsi:         return ESignalOutput.ipsilateral;
                case Output.Contra:       return ESignalOutput.contralateral;
            }
            return ESignalOutput.undefined ;
        }
    }
#pragma warning restore 1591
}
