namespace MimeRen.AUDData.DataHelper.DataStubs
{
    /// <summary>
    /// The ear of a real-ear curve, named as the documents store it.
    /// </summary>
    internal enum EarSide
    {
        Undefined = -1,
        Right = 0,
        Left = 1,
        Both = 2,
    }
}
