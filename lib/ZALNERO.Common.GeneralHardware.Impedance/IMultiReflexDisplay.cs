namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// How the graphs of a multi-level reflex test are shown on the instrument.
    /// </summary>
    public interface IMultiReflexDisplay : IReflexDisplay
    {
        /// <summary>Gets or sets whether fewer graphs are printed.</summary>
        bool ReduceNumberOfGraphsPrinted { get; set; }
    }
}
