namespace REMCommon.QualityAssurance
{
    /// <summary>
    /// A quality assurance setting as listed for choice (IQualityAssuranceSetup.SelectedSetting).
    /// </summary>
    public class SettingsDisplayItem
    {
    }
}
