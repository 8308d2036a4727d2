/*
 * Creates the communication link for a Titan device: USB by product id, or Bluetooth. The
 * 32Feet-based Bluetooth class is used only when Feet is requested; Factory and any other API
 * value get the default Bluetooth class.
 */
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Common.StandardCommunication.Bluetooth;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.UsbCommunication;

namespace ZALNERO.Titan.Common.TitanHardware
{
    internal static class HardwareLogic
    {
        internal static IStandardCommunication CreateUsbHardware(int pid)
        {
            return new UsbCommunication(pid,false);
        }

        internal static IStandardCommunication CreateBluetoothHardware(BluetoothAPI api)
        {
            if (api == BluetoothAPI.Factory)
                return new BluetoothCommunication(3);

            if (api == BluetoothAPI.Feet)
                return new BluetoothCommunication32Feet(3);

            return new BluetoothCommunication(3);
        }
    }
}
