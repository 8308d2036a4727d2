namespace ZALNERO.AUD.AUDCommon.Enums
{
    /// <summary>
    /// The tests a direct access button can open; None leaves the button empty. Stored by name.
    /// </summary>
    public enum TestTypesForSettings
    {
        None,
        PureTone,
        Speech,
        ABLB,
    }
}
