/*
 * Per-device USB setting keyed by a read-only HardwareId, with PC-control, enabled and
 * unsaved-changes flags, XML load and save, and change notification.
 */
using System.ComponentModel;
using System.Xml;
using ZALNERO.Common.GeneralHardware;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public interface IUsbHardwareSetting
    {
        HardwareId HardwareId { get; }
        bool PCControlled { get; set; }
        bool Enabled { get; set; }
        bool HasUnsaveSettings { get; set; }
        void SaveToXml(XmlElement usbHardwareSettingsXml);
        void LoadFromXml(XmlElement root);
        event PropertyChangedEventHandler PropertyChanged;
    }
}
