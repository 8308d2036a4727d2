using System;
using System.Collections.Generic;

namespace ZALNERO.Common.ModuleControlInterface
{
    /// <summary>
    /// A module's part in a combined run: the protocols it offers, their tests, and the end of a
    /// test.
    /// </summary>
    public interface IModuleCombined
    {
        /// <summary>The Guids of the protocols that can run in a combined run.</summary>
        IEnumerable<Guid> ProtocolEnumerable { get; }

        string GetProtocolName(Guid guid);

        IEnumerable<string> GetTestList(Guid guid);

        void StopTest();

        bool HasData(int testIndex);

        event TestEndedDelegate TestEnded;
    }
}
