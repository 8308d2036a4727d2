namespace ZALNERO.AUD.AUDCommon.Enums
{
    /// <summary>
    /// Single or multi syllable speech material (the speech norm curves are kept for each).
    /// </summary>
    public enum WaveSpeechSyllabicTypes
    {
        Single,
        Multi,
    }
}
