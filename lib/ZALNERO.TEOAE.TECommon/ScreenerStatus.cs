namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// The screening result of an ear: Pass, Refer, or none (a test without pass/refer or without data).
    /// </summary>
    public enum ScreenerStatus
    {
        NotAvailable,
        Pass,
        Refer
    }
}
