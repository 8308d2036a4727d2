namespace Zalnero.DataConverter.Imp.ImpLegacy
{
    /// <summary>
    /// Marks a reader of one legacy impedance instrument's records.
    /// </summary>
    internal interface IConversion
    {
    }
}
