using System.ComponentModel;
using System.Xml;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.XmlTools;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;

namespace ZALNERO.SuiteCommon.SuiteLogic.Settings
{
    /// <summary>
    /// The setting of one USB device a module may use: whether it is used and whether the PC
    /// controls it.
    /// </summary>
    public class UsbHardwareSetting : IUsbHardwareSetting
    {
        private const string ElementName = "UsbHardwareSetting";

        private bool pcControlled;

        private bool enabled = true;

        private bool hasUnsaveSettings;

        /// <summary>A setting for the device, enabled and not PC controlled.</summary>
        public UsbHardwareSetting(HardwareId hardwareId)
        {
            HardwareId = hardwareId;
        }

        /// <summary>A setting read from the element SaveToXml wrote.</summary>
        internal UsbHardwareSetting(XmlElement element)
        {
            LoadFromXml(element);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public HardwareId HardwareId { get; private set; }

        public bool PCControlled
        {
            get => pcControlled;
            set
            {
                if (pcControlled == value)
                {
                    return;
                }

                pcControlled = value;
                OnPropertyChanged(nameof(PCControlled));
            }
        }

        public bool Enabled
        {
            get => enabled;
            set
            {
                if (enabled == value)
                {
                    return;
                }

                enabled = value;
                OnPropertyChanged(nameof(Enabled));
            }
        }

        public bool HasUnsaveSettings
        {
            get => hasUnsaveSettings;
            set
            {
                hasUnsaveSettings = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HasUnsaveSettings)));
            }
        }

        /// <summary>Adds this setting as a child of the module's USB settings element.</summary>
        public void SaveToXml(XmlElement usbHardwareSettingsXml)
        {
            XmlElement element = usbHardwareSettingsXml.AddElement(ElementName);
            element.WriteValue("HardwareId", HardwareId);
            element.WriteValue("PCControlled", pcControlled);
            element.WriteValue("Enabled", enabled);
            hasUnsaveSettings = false;
        }

        /// <summary>Reads the setting from the element SaveToXml wrote.</summary>
        public void LoadFromXml(XmlElement root)
        {
            HardwareId = root.ReadValue("HardwareId", HardwareId);
            pcControlled = root.ReadValue("PCControlled", false);
            enabled = root.ReadValue("Enabled", true);
            hasUnsaveSettings = false;
        }

        private void OnPropertyChanged(string propertyName)
        {
            hasUnsaveSettings = true;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
