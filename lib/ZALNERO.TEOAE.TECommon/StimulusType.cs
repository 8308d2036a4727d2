namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// The click a TE test stimulates with: the non-linear click train (Click), the linear click
    /// (Linear) or a periodic click.
    /// </summary>
    public enum StimulusType
    {
        None = 0,
        NONE = None,
        Click = 1,
        CLICK = Click,
        Linear = 2,
        LINEAR = Linear,
        Periodic = 3
    }
}
