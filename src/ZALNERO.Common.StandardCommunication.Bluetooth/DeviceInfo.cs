/*
 * Holds a device name and address, with text forms of both used when a device is reported removed.
 */
using System;
using Franson.BlueTools;

namespace ZALNERO.Common.StandardCommunication.Bluetooth
{
	internal struct DeviceInfo
	{
		public readonly string Name;
		public readonly Address Address;

		public DeviceInfo(String name, Address address)
		{
			this.Name = name;
			this.Address = address;
		}

		public override string ToString()
		{
			// With a null Address, as in DeviceInfo(null, null), this throws.
			return this.Name + " " + this.Address.ToString();
		}

		public static String ToString(RemoteDevice device)
		{
		    return device.Name + " " + device.Address.ToString();
		}
	}
}
