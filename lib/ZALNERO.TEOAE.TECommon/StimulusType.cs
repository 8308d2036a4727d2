namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// The click a TE test stimulates with: the non-linear click train (Click), the linear click
    /// (Linear) or a periodic click.
    /// </summary>
    public enum StimulusType
    {
        NONE = None,
        None = 0,
        CLICK = Click,
        Click = 1,
        LINEAR = Linear,
        Linear = 2,
        Periodic = 3
    }
}
