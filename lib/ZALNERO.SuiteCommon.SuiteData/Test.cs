using ZALNERO.Common.GeneralHardware.DeviceSync;

namespace ZALNERO.SuiteCommon.SuiteData
{
    /// <summary>
    /// A test of a protocol, with the instrument's id of the module that runs it.
    /// </summary>
    public class Test
    {
        public Test(ModuleId moduleId, string name)
        {
            ModuleId = moduleId;
            Name = name;
        }

        /// <summary>The instrument's id of the module running the test.</summary>
        public ModuleId ModuleId { get; }

        public string Name { get; }

        public override string ToString()
        {
            return Name;
        }
    }
}
