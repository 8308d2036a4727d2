/*
 * Holds one module's settings as change-notifying properties and saves them to, or loads them
 * from, a ModuleSetting XML element with a nested UsbHardwareSettings list. Every plain property
 * setter goes through Set, which acts only on a real change: it raises PropertyChanged, then marks
 * the setting unsaved. The USB device collection is watched at two levels. Collection changes move
 * the per-device subscriptions, and device changes are passed on through
 * UsbHardwareSettingChanged. SaveToXml and LoadFromXml clear the module's own unsaved flag through
 * the field, so they raise no event.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.XmlTools;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Enums;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;

namespace ZALNERO.SuiteCommon.SuiteLogic.Settings
{
    /// <summary>
    /// The settings of one module: whether it is enabled and shown, and which hardware it uses
    /// (legacy device and port, or its USB devices in order of preference).
    /// </summary>
    public class ModuleSetting : IModuleSetting
    {
        private const string ElementName = "ModuleSetting";

        private ModuleId moduleId;

        private HardwareId selectedLegacyHardware;

        private ObservableCollection<IUsbHardwareSetting> usbHardwareSettings;

        private bool isEnabled = true;

        private bool isVisible = true;

        private int comport;

        private HardwareType hardwareTypeToUse;

        private bool useLegacyHardware;

        private bool hasUnsavedSettings;

        public ModuleSetting()
        {
            // Uses the property setter so the collection's CollectionChanged is hooked; the field
            // is still null here, so there is nothing to unhook.
            UsbHardwareSettings = new ObservableCollection<IUsbHardwareSetting>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raised when one of the module's USB device settings changed.</summary>
        public event UsbHardwareSettingChangedDelegate UsbHardwareSettingChanged;

        public bool HasUnsavedSettings
        {
            // Combines the module's own flag with every device's flag: one device with
            // HasUnsaveSettings true makes this true even when the module's own flag is false.
            get => hasUnsavedSettings || usbHardwareSettings.Any(setting => setting.HasUnsaveSettings);
            set
            {
                hasUnsavedSettings = value;
                // Setting false also clears each device's flag so that the combined getter really
                // reads false; setting true leaves the devices alone.
                if (!value)
                {
                    foreach (IUsbHardwareSetting setting in usbHardwareSettings)
                    {
                        setting.HasUnsaveSettings = false;
                    }
                }

                // Raised on every assignment, even when the value did not change.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HasUnsavedSettings)));
            }
        }

        public ModuleId ModuleId
        {
            get => moduleId;
            set => Set(ref moduleId, value, nameof(ModuleId));
        }

        public HardwareId SelectedLegacyHardware
        {
            get => selectedLegacyHardware;
            set => Set(ref selectedLegacyHardware, value, nameof(SelectedLegacyHardware));
        }

        /// <summary>The module's USB devices, the preferred first.</summary>
        public ObservableCollection<IUsbHardwareSetting> UsbHardwareSettings
        {
            get => usbHardwareSettings;
            set
            {
                // Unhooks the old collection and its devices so that they can no longer mark this
                // setting unsaved or raise UsbHardwareSettingChanged.
                if (usbHardwareSettings != null)
                {
                    usbHardwareSettings.CollectionChanged -= UsbHardwareSettingsOnCollectionChanged;
                    foreach (IUsbHardwareSetting setting in usbHardwareSettings)
                    {
                        setting.PropertyChanged -= UsbHardwareSettingOnPropertyChanged;
                    }
                }

                // A null value becomes an empty collection, so the rest of the class never
                // null-checks usbHardwareSettings; replacing the list neither raises
                // PropertyChanged nor marks the setting unsaved.
                usbHardwareSettings = value ?? new ObservableCollection<IUsbHardwareSetting>();
                usbHardwareSettings.CollectionChanged += UsbHardwareSettingsOnCollectionChanged;
                foreach (IUsbHardwareSetting setting in usbHardwareSettings)
                {
                    setting.PropertyChanged += UsbHardwareSettingOnPropertyChanged;
                }
            }
        }

        public bool IsEnabled
        {
            get => isEnabled;
            set => Set(ref isEnabled, value, nameof(IsEnabled));
        }

        public bool IsVisible
        {
            get => isVisible;
            set => Set(ref isVisible, value, nameof(IsVisible));
        }

        public int Comport
        {
            get => comport;
            set => Set(ref comport, value, nameof(Comport));
        }

        public HardwareType HardwareTypeToUse
        {
            get => hardwareTypeToUse;
            set => Set(ref hardwareTypeToUse, value, nameof(HardwareTypeToUse));
        }

        public bool UseLeagcyHardware
        {
            get => useLegacyHardware;
            set => Set(ref useLegacyHardware, value, nameof(UseLeagcyHardware));
        }

        /// <summary>Moves the USB device at index one place towards the front.</summary>
        public void MoveUsbHardwareSettingUp(int index)
        {
            // Index 0 and out-of-range indexes are ignored; with 3 devices, index 2 moves to 1.
            // The move raises CollectionChanged, which marks the setting unsaved.
            if (index > 0 && index < usbHardwareSettings.Count)
            {
                usbHardwareSettings.Move(index, index - 1);
            }
        }

        /// <summary>Moves the USB device at index one place towards the end.</summary>
        public void MoveUsbHardwareSettingDown(int index)
        {
            // The last index cannot move down: with 3 devices, index 1 moves to 2 and index 2 is
            // ignored.
            if (index >= 0 && index < usbHardwareSettings.Count - 1)
            {
                usbHardwareSettings.Move(index, index + 1);
            }
        }

        /// <summary>Adds this module's element to the ModuleSettings element.</summary>
        public void SaveToXml(XmlElement root)
        {
            XmlElement element = root.AddElement(ElementName);
            element.WriteValue("ModuleId", moduleId);
            element.WriteValue("IsEnabled", isEnabled);
            element.WriteValue("IsVisible", isVisible);
            // Stored as an int, and read back as an int in LoadFromXml.
            element.WriteValue("HardwareTypeToUse", (int)hardwareTypeToUse);
            element.WriteValue("UseLegacyHardware", useLegacyHardware);
            element.WriteValue("SelectedLegacyHardware", selectedLegacyHardware);
            element.WriteValue("Comport", comport);
            XmlElement usbElement = element.AddElement("UsbHardwareSettings");
            foreach (IUsbHardwareSetting setting in usbHardwareSettings)
            {
                setting.SaveToXml(usbElement);
            }

            // Each device cleared its own flag in its SaveToXml, so after this HasUnsavedSettings
            // reads false; no PropertyChanged is raised.
            hasUnsavedSettings = false;
        }

        /// <summary>Reads the module's element SaveToXml wrote.</summary>
        public void LoadFromXml(XmlElement root)
        {
            // The current id is the fallback, so a missing value leaves the id unchanged. All
            // fields are written directly, so loading raises no events and marks nothing unsaved.
            moduleId = root.ReadValue("ModuleId", moduleId);
            isEnabled = root.ReadValue("IsEnabled", true);
            isVisible = root.ReadValue("IsVisible", true);
            hardwareTypeToUse = (HardwareType)root.ReadValue("HardwareTypeToUse", (int)HardwareType.Undefined);
            useLegacyHardware = root.ReadValue("UseLegacyHardware", false);
            selectedLegacyHardware = root.ReadValue("SelectedLegacyHardware", selectedLegacyHardware);
            comport = root.ReadValue("Comport", 0);
            // Goes through the setter so the old devices are unhooked and the new ones hooked;
            // each new device reads its own UsbHardwareSetting element.
            UsbHardwareSettings = new ObservableCollection<IUsbHardwareSetting>(
                XmlHelper.SelectElements(root, "UsbHardwareSettings/UsbHardwareSetting").Select(element => (IUsbHardwareSetting)new UsbHardwareSetting(element)));
            hasUnsavedSettings = false;
        }

        private void Set<T>(ref T field, T value, string propertyName)
        {
            // An unchanged value raises nothing and does not mark the setting unsaved.
            if (Equals(field, value))
            {
                return;
            }

            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            // The HasUnsavedSettings setter raises its own PropertyChanged after the one for the
            // changed property.
            HasUnsavedSettings = true;
        }

        private void UsbHardwareSettingsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // OldItems or NewItems is null for some actions, for example OldItems on an Add, and
            // is then treated as empty. A Move lists the item as both old and new, so its handler
            // is removed and added back once.
            foreach (IUsbHardwareSetting setting in e.OldItems?.OfType<IUsbHardwareSetting>() ?? Enumerable.Empty<IUsbHardwareSetting>())
            {
                setting.PropertyChanged -= UsbHardwareSettingOnPropertyChanged;
            }

            foreach (IUsbHardwareSetting setting in e.NewItems?.OfType<IUsbHardwareSetting>() ?? Enumerable.Empty<IUsbHardwareSetting>())
            {
                setting.PropertyChanged += UsbHardwareSettingOnPropertyChanged;
            }

            HasUnsavedSettings = true;
        }

        private void UsbHardwareSettingOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Skipped so that clearing the device flags in the HasUnsavedSettings setter neither
            // marks this setting unsaved again nor reports a device change.
            if (e.PropertyName == nameof(IUsbHardwareSetting.HasUnsaveSettings))
            {
                return;
            }

            // Passes on this module's id and the device that changed.
            UsbHardwareSettingChanged?.Invoke(moduleId, (IUsbHardwareSetting)sender);
            HasUnsavedSettings = true;
        }
    }
}
