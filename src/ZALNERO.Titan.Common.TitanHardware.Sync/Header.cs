/*
 * Test header: ushort length, byte version, byte ear, int id.
 */
namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
    internal struct Header
    {
        public ushort Length;

        public byte Version;

        public byte Ear;

        public int TestId;
    }
}
