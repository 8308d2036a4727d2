/*
 * Marks a probe check as run before or after a test.
 */
namespace ZALNERO.Titan.Common.TitanHardware.Oae
{
    internal enum ProbeCheckType
    {
        PreTest,
        PostTest
    }
}
