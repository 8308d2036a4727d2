/*
 * Data holder for a module's hardware, instrument and module names; ToString prints all three with
 * labels.
 */
namespace ZALNERO.Common.OtoAccessModuleProxyNext
{
    public class MiaModuleName
    {
        public string HardwareName { get; set; }
        public string InstrumentName { get; set; }
        public string ModuleName { get; set; }
        public override string ToString()
        {
            return string.Format("HardwareName: {0}, InstrumentName: {1}, ModuleName: {2}", HardwareName, InstrumentName, ModuleName);
        }
    }
}
