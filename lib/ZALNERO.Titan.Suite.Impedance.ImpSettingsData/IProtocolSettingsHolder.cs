using System.Collections.Generic;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// The holder of the impedance protocols, as the suite's show/hide protocols dialog sees it.
    /// </summary>
    public interface IProtocolSettingsHolder
    {
        /// <summary>The names of all protocols, in their order.</summary>
        List<string> GetNamesOfAllProtocols();

        /// <summary>The names of the protocols shown in the protocol list.</summary>
        List<string> GetNamesOfProtocols();

        /// <summary>Puts the protocols in the order of the names and keeps that order.</summary>
        void UpdateShownProtocolList(List<string> protocolNames);

        /// <summary>Hides the named protocols, shows all others and keeps that choice.</summary>
        void UpdateHiddenProtocolList(List<string> protocolNames);
    }
}
