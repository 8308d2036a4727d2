namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// Tells the ear an ear key selected.
    /// </summary>
    public delegate void TitanButtonEarChangedDelegate(Ear earSide);
}
