using ZALNERO.Common.GeneralHardware.DeviceSync;
using System.Xml;

namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
    /// <summary>
    /// This is the base interface for each sessions data parser.
    /// </summary>
    public interface IDataParser
    {
        /// <summary>
        /// Each test that is recorded in the device will have its own unique Id. This is the Id of this test.
        /// </summary>
        int Id { get; }
        /// <summary>
        /// This is the ModulId that is used ot identify the sync data strategy.
        /// </summary>
        ModuleId ModuleId { get; }
        /// <summary>
        /// This is the name of the test.
        /// </summary>
        string TestName { get; }
        /// <summary>
        /// This function is used if the system has deemed more than likely this IDataParser is the correct one before it is used.
        /// Simply check the first few bytes of data to see if it matches. 
        /// This will only be called by the system if an IDataParser with a corresponding id have been found.
        /// </summary>
        bool CheckFormat(int length, byte version);
        /// <summary>
        /// This function is used to parse the data gathered from the device. It uses the IMetaFile interface.
        /// </summary>
        void Parse(Side side, byte[] data, ref int offset, XmlElement recordedElement, int streamlength, XmlElement testSettings, byte version);
    }
}
