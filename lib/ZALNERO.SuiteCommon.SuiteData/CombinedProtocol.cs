using System;
using System.Collections.Generic;
using System.Linq;
using ZALNERO.Common.ModuleControlInterface;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteLogic;

namespace ZALNERO.SuiteCommon.SuiteData
{
    /// <summary>
    /// A protocol of the suite's library as it is put on the instrument: a name, the module
    /// protocols it runs, and their tests in the order they run.
    /// </summary>
    public class CombinedProtocol
    {
        public CombinedProtocol(string name, IEnumerable<Protocol> protocols, IEnumerable<Test> tests)
        {
            Name = name;
            Protocols = protocols.ToList();
            Tests = tests.ToList();
        }

        public string Name { get; }

        public IList<Protocol> Protocols { get; }

        public IList<Test> Tests { get; }

        /// <summary>
        /// One combined protocol for each protocol the module offers for the instrument, holding
        /// that protocol and its tests; none for a module without a part in combined runs.
        /// </summary>
        public static IEnumerable<CombinedProtocol> CreateCombinedProtocols(IModuleLogic moduleLogic)
        {
            IModuleCombined moduleCombined = moduleLogic.GetInterface<IModuleCombined>();
            if (moduleCombined == null)
            {
                return Enumerable.Empty<CombinedProtocol>();
            }

            var deviceModuleId = moduleLogic.ModuleId.ToDeviceModuleId();
            var combinedProtocols = new List<CombinedProtocol>();
            foreach (Guid guid in moduleCombined.ProtocolEnumerable)
            {
                string name = moduleCombined.GetProtocolName(guid);
                combinedProtocols.Add(new CombinedProtocol(name, new[] { new Protocol(moduleLogic, name) },
                    moduleCombined.GetTestList(guid).Select(test => new Test(deviceModuleId, test))));
            }

            return combinedProtocols;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
