namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// Tells that the F3 key went down or up, and the text it showed.
    /// </summary>
    public delegate void TitanF3ButtonPushedDelegate(TitanF3Text textEnum, bool buttonup);
}
