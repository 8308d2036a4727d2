using System;

namespace SELDAVEX.Common.DatabaseInterface
{
    /// <summary>
    /// Converts between a ModuleId and the Guid a session stores as its module.
    /// </summary>
    public static class ModuleIdExtensions
    {
        private static readonly byte[] GuidTail = { 0x8A, 0x51, 0x3D, 0x0C, 0x6E, 0x2B, 0x47, 0x19 };

        /// <summary>
        /// The module's Guid: its number in the first field and a fixed tail, so each module has
        /// one Guid and it can be turned back into the id.
        /// </summary>
        public static Guid ToGuid(this ModuleId moduleId)
        {
            return new Guid((int)moduleId, 0x5E1D, 0x4A7E, GuidTail);
        }

        /// <summary>
        /// The module a Guid made by ToGuid stands for; None for any other Guid.
        /// </summary>
        public static ModuleId ToModuleIdEnum(this Guid moduleGuid)
        {
            byte[] bytes = moduleGuid.ToByteArray();
            if (BitConverter.ToInt16(bytes, 4) != 0x5E1D || BitConverter.ToInt16(bytes, 6) != 0x4A7E)
            {
                return ModuleId.None;
            }

            for (int i = 0; i < GuidTail.Length; i++)
            {
                if (bytes[8 + i] != GuidTail[i])
                {
                    return ModuleId.None;
                }
            }

            return (ModuleId)BitConverter.ToInt32(bytes, 0);
        }
    }
}
