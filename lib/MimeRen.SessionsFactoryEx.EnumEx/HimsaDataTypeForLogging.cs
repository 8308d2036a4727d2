namespace MimeRen.SessionsFactoryEx.EnumEx
{
    /// <summary>
    /// A data type code as it is logged (codes print as their number).
    /// </summary>
    internal enum HimsaDataTypeForLogging : short
    {
    }
}
