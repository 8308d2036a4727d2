namespace ZALNERO.Common.IaGraph
{
    /// <summary>
    /// The shape drawn for a point of a points curve or a point marker.
    /// </summary>
    public enum PointType
    {
        Dot,
        Circle,
        Square,
        Diamond,
        Triangle,
        VLine,
    }
}
