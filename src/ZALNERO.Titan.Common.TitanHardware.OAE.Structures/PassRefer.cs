/*
 * Dp pass/refer status in a ushort; each nonzero member is its own bit.
 */
namespace ZALNERO.Titan.Common.TitanHardware.OAE.Structures
{
    internal enum PassRefer : ushort
    {
        None = 0,
        Complete = 0x0001,
        Interrupted = 0x0002,
        Passed = 0x0004,
        Referred = 0x0008,
        Error = 0x0010
    }
}
