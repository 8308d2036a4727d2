namespace SELDAVEX.Common.CommonDbTools.HL7Settings
{
    /// <summary>
    /// Client and session fields a print file name can be made of; the settings store them by
    /// name.
    /// </summary>
    public enum HL7FieldSelections
    {
    }
}
