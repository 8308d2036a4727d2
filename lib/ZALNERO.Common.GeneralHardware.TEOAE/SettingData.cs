namespace ZALNERO.Common.GeneralHardware.TEOAE
{
    /// <summary>
    /// The settings a TEOAE test ran with.
    /// </summary>
    public class SettingData
    {
    }
}
