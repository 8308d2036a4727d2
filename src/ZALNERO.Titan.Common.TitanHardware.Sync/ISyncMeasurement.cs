/*
 * Reads hardware setup over IStandardCommunication and processes hardware data from a
 * BinaryReader.
 */
using ZALNERO.Common.StandardCommunication;
using System.IO;

namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
    internal interface ISyncMeasurement
    {
        void GetHardwareSetup(IStandardCommunication comm);

        void ProcessHardwareData(BinaryReader reader);
    }
}
