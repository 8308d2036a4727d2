/*
 * Adds LoadData to ICombinedSession: raw bytes for one chosen Side.
 */
using ZALNERO.Common.GeneralHardware.DeviceSync;

namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
    internal interface ICombinedSession2 : ICombinedSession
    {
        byte[] LoadData(Side sideToLoad);
    }
}
