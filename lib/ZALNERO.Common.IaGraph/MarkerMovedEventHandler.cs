using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Common.IaGraph
{
    /// <summary>
    /// Tells that a marker moved to a new position, in the values of its coordinate system.
    /// </summary>
    public delegate void MarkerMovedEventHandler(XYPoint position);
}
