using System.Linq;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.DPOAE.Data.DPSettings;

namespace ZALNERO.DPOAE.DPMainUI
{
    /// <summary>
    /// The part of IModuleLogic the module screen's files leave out: starting a protocol picked by
    /// its name.
    /// </summary>
    public partial class DPMainUI
    {
        /// <summary>
        /// Selects the protocol of that name, sets the test ear and starts the protocol's first
        /// test, the steps StartTest takes for a protocol picked by its Guid. A name no protocol
        /// has clears the selection, and then nothing starts.
        /// </summary>
        public void StartProtocol(EarSide side, string protocolName)
        {
            ProtocolSettings protocolSettings = protocolSettingsCollection.AllProtocols.FirstOrDefault(p => p.Name == protocolName);
            comboBoxProtocols.SelectedIndex = comboBoxProtocols.Items.IndexOf(protocolSettings);
            logicManager.EarSide = side;
            DisplayLogic();
            StartButtonClick();
        }
    }
}
