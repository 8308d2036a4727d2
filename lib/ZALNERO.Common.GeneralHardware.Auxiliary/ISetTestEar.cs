namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// Tells the instrument which ear is tested.
    /// </summary>
    public interface ISetTestEar
    {
        /// <summary>Sets the ear the instrument shows as tested.</summary>
        void SetTestEarSide(Ear ear);
    }
}
