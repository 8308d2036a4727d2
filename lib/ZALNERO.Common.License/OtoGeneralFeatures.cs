namespace ZALNERO.Common.License
{
    /// <summary>
    /// The otoscopy features a licence is asked for (cast to <see cref="Enumerators.GeneralTypes"/>,
    /// so each shares the value of the general feature of the same meaning).
    /// </summary>
    public enum OtoGeneralFeatures
    {
        /// <summary>Control of the instrument from the PC.</summary>
        PcControlled = Enumerators.GeneralTypes.PcControlledScreenEtc,

        /// <summary>Research functions.</summary>
        Research = Enumerators.GeneralTypes.Research
    }
}
