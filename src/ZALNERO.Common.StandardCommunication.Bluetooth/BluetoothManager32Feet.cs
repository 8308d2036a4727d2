/*
 * Finds Bluetooth devices with the 32feet library and reports those that pass a device-class or
 * address check and a serial-port service check. FindDevices resets the result list and both
 * lookup maps, then SetupListener starts an asynchronous search on a fresh BluetoothComponent.
 * Progress events pass each device through GetSerial and TryAddDevice, and the completion event
 * raises DiscoverDone. DiscoveredDevices and DiscoveredDevicesInverse map devices and serials in
 * both directions, and GetDeviceInfo reads the inverse map. Nothing here takes a lock.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using InTheHand.Net;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;

namespace ZALNERO.Common.StandardCommunication.Bluetooth
{
    internal class BluetoothManager32Feet : IBluetoothManager
    {
        #region Interface delegates

        public event DiscoverDoneDelegate DiscoverDone;


        public event DeviceFoundDelegate DeviceFound;

        #endregion

        #region Interface properties

        /// <summary>
        /// Once no primary radio is found, false is cached for the life of the instance; an
        /// exception also gives false but is not cached.
        /// </summary>
        public bool IsBluetoothAvailable
        {
            get
            {
                try
                {
                    if (this.bluetoothDisabled) return false; 
                    if (BluetoothRadio.PrimaryRadio == null)
                    {
                        this.bluetoothDisabled = true;
                        return false;
                    }
                    return true;
                }
                catch(Exception)
                {
                    return false;
                }
            }
        }

        #endregion

        /// <summary>
        /// Null until FindDevices runs with Bluetooth available; each such call replaces both maps
        /// and drops earlier results.
        /// </summary>
        public Dictionary<BluetoothDeviceInfo, long> DiscoveredDevices = null;
        public Dictionary<long, BluetoothDeviceInfo> DiscoveredDevicesInverse = null;
        /// <summary>
        /// Component of the current search; SetupListener disposes it before creating the next one.
        /// </summary>
        private BluetoothComponent asyncListener; 
        private List<long> deviceList;
        private readonly int productId;

        internal BluetoothManager32Feet(int productId)
        {
            this.productId = productId;
        }

        #region Interface function

        /// <summary>
        /// The list from FindDevices is dropped; callers learn about devices through DeviceFound
        /// and DiscoverDone.
        /// </summary>
        public void DiscoverAsync()
        {
            FindDevices();
        }

        /// <summary>
        /// The returned list is the same instance TryAddDevice appends to, so it is empty on return
        /// and grows as progress events arrive. Without Bluetooth the maps keep their previous
        /// contents and no search starts.
        /// </summary>
        internal IList<long> FindDevices()
        {
            deviceList = new List<long>();
            if (!IsBluetoothAvailable)
                return deviceList;

            DiscoveredDevices = new Dictionary<BluetoothDeviceInfo, long>();
            DiscoveredDevicesInverse = new Dictionary<long, BluetoothDeviceInfo>();
            SetupListener(); 
            return deviceList;
        }

        /// <summary>
        /// Refresh updates each device's data before its name is split for a serial.
        /// </summary>
        private void OnDiscoverProgress(object sender, DiscoverDevicesEventArgs e)
        {
            foreach (var device in e.Devices)
            {
                device.Refresh();
                var serial = GetSerial(device);
                TryAddDevice(serial, device);
            }
        }

        /// <summary>
        /// A serial already in DiscoveredDevices is ignored, so an accepted device raises
        /// DeviceFound once however often it is reported. For a named device, a failed
        /// ValidDeviceAndService returns before any event or map entry. On success, the list gets
        /// the validated serial, which can come from the service name, while DeviceFound and the
        /// maps use the name-based serial. A device with a null name goes only into the inverse
        /// map.
        /// </summary>
        private void TryAddDevice(long serial, BluetoothDeviceInfo deviceInfo)
        {
            if (!DiscoveredDevices.ContainsValue(serial))
            {
                if (deviceInfo.DeviceName != null)
                {
                    if (deviceList != null)
                    {
                        long serialmain;
                        if (!ValidDeviceAndService(deviceInfo, out serialmain)) return;
                        deviceList.Add(serialmain);
                    }
                    if(DeviceFound!=null)
                        DeviceFound(deviceInfo.DeviceName, serial);
                    if (!DiscoveredDevices.ContainsValue(serial))
                        DiscoveredDevices.Add(deviceInfo, serial);
                }
                

                if (!DiscoveredDevicesInverse.ContainsValue(deviceInfo))
                    DiscoveredDevicesInverse.Add(serial, deviceInfo);
            }
        }

        private void OnDiscoverComplete(object sender, DiscoverDevicesEventArgs e)
        {
            if (this.DiscoverDone != null)
            {
                this.DiscoverDone();
            }
        }


        private EventHandler OnDiscoverDisposed()
        {
            return null;
        }

        private void SetupListener()
        {
            if (this.asyncListener != null)
            {
                this.asyncListener.Dispose();
            }
            BluetoothClient client = new BluetoothClient();
            this.asyncListener = new BluetoothComponent(client);
            // The handlers are attached before discovery starts, so no early events are missed.
            this.asyncListener.DiscoverDevicesProgress += this.OnDiscoverProgress;
            this.asyncListener.DiscoverDevicesComplete += this.OnDiscoverComplete;
            // Asks for at most 8 devices and passes the component as the state object.
            this.asyncListener.DiscoverDevicesAsync(8, true, true, false, true, this.asyncListener);
        }

        /// <summary>
        /// Same rule as BluetoothManager.GetSerial: the last space-separated word of DeviceName,
        /// else the address-derived value.
        /// </summary>
        private static long GetSerial(BluetoothDeviceInfo deviceInfo)
        {
            string[] results = deviceInfo.DeviceName.Split(' ');
            long serialNr;
            if(!Int64.TryParse(results[results.Length - 1], out serialNr))
                return GetSerialFromAddress(deviceInfo.DeviceAddress);
            return serialNr;	
        }


        /// <summary>
        /// NAP is shifted by 32 bits, above the SAP. Example: NAP 0x0007, SAP
        /// 0x12345678 gives 0x0000000712345678 only when SAP fits in 32 bits.
        /// </summary>
        internal static long GetSerialFromAddress(BluetoothAddress address)
        {
            ulong nap = (ulong)address.Nap << 32;
            ulong sap = address.Sap;
            return (long)(nap | sap);
        }

        /// <summary>
        /// The Medical class accepts the device outright; otherwise the NAP must equal 0x0007.
        /// </summary>
        static private bool ValidDevice(BluetoothDeviceInfo device)
        {
            if (device.ClassOfDevice.Device == DeviceClass.Medical)
                return true;
            return (device.DeviceAddress.Nap == 0x0007);
        }

        /// <summary>
        /// Same two cases as the BlueTools version. No installed services requires the Medical
        /// class and a name or address serial; exactly one installed service needs ValidDevice and
        /// ValidService. More services, or any exception, give false.
        /// </summary>
        internal bool ValidDeviceAndService(BluetoothDeviceInfo device, out long serialNumber)
        {
            serialNumber = -1;
            try
            {
                if (device.InstalledServices.Length > 0)
                    device.GetServiceRecords(BluetoothService.SerialPort);
            }
            catch (Exception) { }

            try
            {
                switch (device.InstalledServices.Length)
                {
                    case 0:
                        if (device.ClassOfDevice.Device != DeviceClass.Medical)
                            return false;
                        serialNumber = GetSerial(device);
                        return serialNumber != -1;
                    case 1:
                        if (!ValidDevice(device)) return false;
                        serialNumber = GetSerial(device);
                        return this.ValidService(device.InstalledServices[0], ref serialNumber);
                    default:
                        break;
                }
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Only the serial-port GUID passes. Its name from BluetoothService.GetName is then parsed
        /// for the PID#/SN# layout: four hex characters of product id, then a decimal serial ended
        /// by #. The serial is left as passed when either marker is absent.
        /// </summary>
        private bool ValidService(Guid service, ref long serialNumber)
        {
            if (service != BluetoothService.SerialPort) return false;
            string name = BluetoothService.GetName(service);
            if (!name.Contains("PID#") || !name.Contains("SN#"))
                return true;

            int pid;
            int pidStart = name.IndexOf("PID#", StringComparison.Ordinal) + 4;
            if (!Int32.TryParse(name.Substring(pidStart, 4), NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out pid))
                return false;
            if (pid != this.productId) return false;

            pidStart = name.IndexOf("SN#", StringComparison.Ordinal) + 3;
            int pidEnd = name.IndexOf('#', pidStart);
            if (!Int64.TryParse(name.Substring(pidStart, pidEnd - pidStart), out serialNumber))
                return false;
            return true;
        }

        /// <summary>
        /// Only detaches the handlers. The running search is not cancelled, but its later progress
        /// and completion no longer reach TryAddDevice or DiscoverDone.
        /// </summary>
        public void AbortDiscover()
        {
            if (this.asyncListener != null)
            {
                this.asyncListener.DiscoverDevicesComplete -= this.OnDiscoverComplete;
                this.asyncListener.DiscoverDevicesProgress -= this.OnDiscoverProgress;
            }
        }

        #endregion

        /// <summary>
        /// Returns null for an unknown serial; before a FindDevices call with Bluetooth available,
        /// the map is null and this throws.
        /// </summary>
        internal BluetoothDeviceInfo GetDeviceInfo(long serial)
        {
            BluetoothDeviceInfo rd;
            DiscoveredDevicesInverse.TryGetValue(serial, out rd);
            return rd;

        }
        
        /// <summary>
        /// Set once PrimaryRadio is found null and never cleared.
        /// </summary>
        private bool bluetoothDisabled;
    }
}
