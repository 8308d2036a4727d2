/*
 * Per-module settings: whether legacy or USB hardware is used, the legacy hardware and its COM
 * port, visibility and enabled state, and an ordered collection of USB hardware settings, all
 * persisted through SaveToXml and LoadFromXml. Changes are reported through PropertyChanged and
 * UsbHardwareSettingChanged, the latter carrying the module id and the setting concerned.
 */
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralHardware;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Enums;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public delegate void UsbHardwareSettingChangedDelegate(ModuleId moduleId, IUsbHardwareSetting usbHardwareSetting);

    public interface IModuleSetting
    {
        bool HasUnsavedSettings { get; set; }
        ModuleId ModuleId { get; set; }
        HardwareId SelectedLegacyHardware { get; set; }
        ObservableCollection<IUsbHardwareSetting> UsbHardwareSettings { get; set; }
        bool IsEnabled { get; set; }
        bool IsVisible { get; set; }
        int Comport { get; set; }
        /// <summary>
        /// Which kind of hardware the module uses.
        /// </summary>
        HardwareType HardwareTypeToUse { get; set; }
        bool UseLeagcyHardware { get; set; }
        /// <summary>
        /// The index refers to a position in UsbHardwareSettings.
        /// </summary>
        void MoveUsbHardwareSettingUp(int index);
        void MoveUsbHardwareSettingDown(int index);
        void SaveToXml(XmlElement root);
        void LoadFromXml(XmlElement root);

        event PropertyChangedEventHandler PropertyChanged;
        event UsbHardwareSettingChangedDelegate UsbHardwareSettingChanged;
    }
}
