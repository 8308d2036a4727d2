using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;

namespace ZALNERO.SuiteCommon.SuiteData
{
    /// <summary>
    /// A protocol of a module's library, named as the module names it.
    /// </summary>
    public class Protocol
    {
        public Protocol(IModuleLogic module, string name)
        {
            Module = module;
            Name = name;
        }

        /// <summary>The module whose protocol it is.</summary>
        public IModuleLogic Module { get; }

        public string Name { get; }

        public override string ToString()
        {
            return Name;
        }
    }
}
