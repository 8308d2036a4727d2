namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// Where a protocol comes from: the user's own (PROTOCOL_NONE) or a protocol fixed by a linked
    /// system (PROTOCOL_ULTRALINK), which may not be changed, exported or deleted.
    /// </summary>
    public enum ProtocolType
    {
        PROTOCOL_NONE,
        PROTOCOL_ULTRALINK
    }
}
