namespace ZALNERO.AUD.AUDCommon
{
    /// <summary>
    /// How well a threshold is masked, shown as a colour: amber too little, high amber too much,
    /// purple not possible; transparent (the default) shows no status. Stored by name.
    /// </summary>
    public enum MaskingStatusColor
    {
        Transparent,
        Green,
        Yellow,
        Gray,
        Amber,
        AmberHigh,
        Purple,
    }
}
