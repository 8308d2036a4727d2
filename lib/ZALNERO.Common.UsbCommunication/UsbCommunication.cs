/*
 * Finds instruments by scanning the Linux sysfs USB device directories and opens one through its
 * usbfs node for raw bulk transfers. EnumerateDevices matches entries by product id plus either
 * vendor id or manufacturer text, and reads each one's serial, bus and device numbers. Connect
 * opens the device with that serial: it finds its bulk endpoints, opens the node, claims interface
 * 0, and then calls the base class's Connect. Read serves callers from one buffered bulk-in
 * transfer, while Write loops until every byte is sent. The shared state is the handle fd, which
 * is -1 while closed: Open sets it, Close clears it, and Bulk checks it on every transfer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Common.UsbCommunication
{
    /// <summary>
    /// The USB channel to an instrument, through the Linux USB file system (usbfs): the devices
    /// are found in /sys/bus/usb/devices by their product id, and frames go over the first bulk
    /// endpoints of the device's interface 0. When no instrument is attached,
    /// <see cref="FindDevices"/> returns an empty list and <see cref="Connect"/> fails.
    /// </summary>
    /// <remarks>
    /// The maker's USB vendor id is not in the sources. A device counts as an instrument when its
    /// product id matches and either its vendor id equals <see cref="VendorId"/> (when set) or its
    /// manufacturer string names the maker (<see cref="ManufacturerName"/>).
    /// </remarks>
    public class UsbCommunication : CommunicationBase
    {
        private const string DevicesRoot = "/sys/bus/usb/devices";
        /// <summary>
        /// A read that times out is retried for as long as the device stays open, so this is how
        /// often Read rechecks Connected while it waits. It does not limit the total wait.
        /// </summary>
        private const int ReadTimeoutMs = 500;
        private const int WriteTimeoutMs = 2000;
        /// <summary>
        /// The Linux errno for a timed-out transfer, and the only error that Read retries.
        /// </summary>
        private const int ETIMEDOUT = 110;
        private const uint USBDEVFS_BULK = 0xC0185502;
        private const uint USBDEVFS_CLAIMINTERFACE = 0x8004550F;
        private const uint USBDEVFS_RELEASEINTERFACE = 0x80045510;

        private readonly int productId;
        private readonly bool traceFrames;
        private readonly object readLock = new object();
        /// <summary>
        /// Holds the bytes of the last bulk-in transfer that Read has not handed out yet. inStart
        /// is the offset of the first unread byte and inCount is how many remain; both are guarded
        /// by readLock.
        /// </summary>
        private readonly byte[] inBuffer = new byte[16384];
        private int inStart;
        private int inCount;
        /// <summary>
        /// The usbfs file handle, -1 when closed; Connected is derived from it.
        /// </summary>
        private int fd = -1;
        private uint endpointIn;
        private uint endpointOut;

        /// <summary>
        /// Creates the USB channel for instruments with the product id <paramref name="pid"/>.
        /// </summary>
        /// <param name="pid">The USB product id of the instrument.</param>
        /// <param name="traceFrames">Whether the length of each transfer is written to the trace.</param>
        public UsbCommunication(int pid, bool traceFrames)
        {
            productId = pid;
            this.traceFrames = traceFrames;
        }

        /// <summary>Gets or sets the USB vendor id that marks an instrument; null to match by manufacturer name.</summary>
        public static int? VendorId { get; set; }

        /// <summary>Gets or sets the manufacturer name that marks an instrument when no vendor id is set.</summary>
        public static string ManufacturerName { get; set; } = "ZALNERO";

        /// <summary>Gets the channel's name, with the product id.</summary>
        public override string HardwareTypeId => string.Format(CultureInfo.InvariantCulture, "USB, PID {0:X4}", productId);

        /// <summary>Gets whether a device is open.</summary>
        public override bool Connected => fd >= 0;

        /// <summary>Gets the serials of the attached instruments; empty when none is attached.</summary>
        public override IList<long> FindDevices()
        {
            var serials = new List<long>();
            foreach (var device in EnumerateDevices())
            {
                serials.Add(device.Serial);
            }

            return serials;
        }

        /// <summary>
        /// Opens the instrument with the serial, claims its interface and starts the protocol.
        /// Returns false when no such instrument is attached or it cannot be opened.
        /// </summary>
        public override bool Connect(long serial)
        {
            // An open channel reports success at once, without scanning devices or comparing the
            // serial.
            if (Connected)
            {
                return true;
            }

            foreach (var device in EnumerateDevices())
            {
                // Devices with another serial, or ones that fail to open, are skipped. If several
                // share a serial, the first that opens is used.
                if (device.Serial != serial || !Open(device))
                {
                    continue;
                }

                // If starting the protocol throws, the device is closed before rethrowing, so the
                // failed attempt leaves no handle or claimed interface.
                try
                {
                    return base.Connect(serial);
                }
                catch
                {
                    Close();
                    throw;
                }
            }

            return false;
        }

        /// <summary>Stops the protocol and closes the device.</summary>
        public override void Disconnect()
        {
            // The base class stops while the device is still open. Close then releases the
            // interface and the handle.
            base.Disconnect();
            Close();
        }

        /// <inheritdoc />
        protected override bool Read(byte[] buffer, int size)
        {
            lock (readLock)
            {
                int done = 0;
                while (done < size)
                {
                    // A refill asks for the whole 16384 bytes and gets whatever one transfer
                    // delivers. If a transfer brings 100 bytes and Read asks for 10, the next nine
                    // 10-byte reads need no transfer. A zero-length transfer leaves inCount at 0,
                    // so the loop simply asks again.
                    if (inCount == 0)
                    {
                        int fill = Bulk(endpointIn, inBuffer, 0, inBuffer.Length, ReadTimeoutMs, out int errno);
                        if (fill < 0)
                        {
                            // Close sets fd to -1, which makes Bulk return -1 with errno 0. That
                            // is not ETIMEDOUT, so a waiting reader leaves the loop instead of
                            // retrying forever.
                            if (errno == ETIMEDOUT && Connected)
                            {
                                continue;
                            }

                            // Bytes already copied into buffer stay there, but the call reports
                            // false.
                            return false;
                        }

                        inStart = 0;
                        inCount = fill;
                        if (traceFrames)
                        {
                            Trace.WriteLine("USB in: " + fill + " bytes");
                        }
                    }

                    // With 100 bytes buffered, size 30 and done 10, take is 20, and 80 bytes are
                    // left for later calls.
                    int take = Math.Min(inCount, size - done);
                    Buffer.BlockCopy(inBuffer, inStart, buffer, done, take);
                    inStart += take;
                    inCount -= take;
                    done += take;
                }

                return true;
            }
        }

        /// <inheritdoc />
        protected override bool Write(byte[] buffer, int size)
        {
            int done = 0;
            while (done < size)
            {
                // A bulk write may send less than asked, so the next call starts at offset done. A
                // result of 0 or an error fails at once; writes get no timeout retry.
                int sent = Bulk(endpointOut, buffer, done, size - done, WriteTimeoutMs, out _);
                if (sent <= 0)
                {
                    return false;
                }

                done += sent;
            }

            if (traceFrames)
            {
                Trace.WriteLine("USB out: " + size + " bytes");
            }

            return true;
        }

        private IEnumerable<UsbDevice> EnumerateDevices()
        {
            if (!Directory.Exists(DevicesRoot))
            {
                yield break;
            }

            foreach (var path in Directory.GetDirectories(DevicesRoot))
            {
                if (Path.GetFileName(path).Contains(":"))
                {
                    continue; // an interface, not a device
                }

                // sysfs stores these ids as hex text. A missing or unparsable file gives null,
                // which never equals productId.
                int? product = ReadHex(path, "idProduct");
                int? vendor = ReadHex(path, "idVendor");
                if (product != productId || vendor == null)
                {
                    continue;
                }

                // When VendorId is set it decides alone. Otherwise the manufacturer text must
                // contain ManufacturerName, ignoring case, and a missing file counts as empty
                // text.
                bool maker = VendorId.HasValue
                    ? vendor == VendorId.Value
                    : (ReadText(path, "manufacturer") ?? string.Empty).IndexOf(ManufacturerName, StringComparison.OrdinalIgnoreCase) >= 0;
                // The serial must parse as a decimal integer; any other serial skips the device.
                if (!maker || !long.TryParse(ReadText(path, "serial"), NumberStyles.Integer, CultureInfo.InvariantCulture, out long serial))
                {
                    continue;
                }

                // busnum and devnum give the node path that Open builds.
                if (!int.TryParse(ReadText(path, "busnum"), out int bus) || !int.TryParse(ReadText(path, "devnum"), out int dev))
                {
                    continue;
                }

                yield return new UsbDevice { SysPath = path, Serial = serial, Bus = bus, Device = dev };
            }
        }

        private bool Open(UsbDevice device)
        {
            if (!FindBulkEndpoints(device.SysPath, out endpointIn, out endpointOut))
            {
                return false;
            }

            // Numbers are zero-padded to three digits, so bus 1, device 5 gives
            // /dev/bus/usb/001/005.
            string node = string.Format(CultureInfo.InvariantCulture, "/dev/bus/usb/{0:000}/{1:000}", device.Bus, device.Device);
            int handle = NativeMethods.open(node, 2 /* O_RDWR */);
            if (handle < 0)
            {
                Trace.WriteLine("USB: cannot open " + node + ": " + new Win32Exception(Marshal.GetLastWin32Error()).Message);
                return false;
            }

            // Interface 0 is the one whose sysfs directory FindBulkEndpoints reads (the ":1.0"
            // suffix).
            uint interfaceNumber = 0;
            if (NativeMethods.ioctl(handle, USBDEVFS_CLAIMINTERFACE, ref interfaceNumber) < 0)
            {
                Trace.WriteLine("USB: cannot claim interface of " + node + ": " + new Win32Exception(Marshal.GetLastWin32Error()).Message);
                NativeMethods.close(handle);
                return false;
            }

            // Clearing the buffer keeps bytes left from an earlier connection from reaching the
            // new one. fd is set last, once the device is fully ready.
            inStart = inCount = 0;
            fd = handle;
            return true;
        }

        private void Close()
        {
            // fd is cleared before the release, so Connected turns false at once and a reader
            // looping on timeouts stops.
            int handle = fd;
            fd = -1;
            if (handle >= 0)
            {
                uint interfaceNumber = 0;
                NativeMethods.ioctl(handle, USBDEVFS_RELEASEINTERFACE, ref interfaceNumber);
                NativeMethods.close(handle);
            }
        }

        private int Bulk(uint endpoint, byte[] buffer, int offset, int length, int timeout, out int errno)
        {
            errno = 0;
            int handle = fd;
            if (handle < 0)
            {
                return -1;
            }

            // Pinning keeps the garbage collector from moving the array while the kernel reads or
            // writes it. The offset is added to the pinned address.
            var pin = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                var transfer = new BulkTransfer
                {
                    Endpoint = endpoint,
                    Length = (uint)length,
                    Timeout = (uint)timeout,
                    Data = pin.AddrOfPinnedObject() + offset,
                };
                // The result is the number of bytes moved, or negative on error. The errno is
                // taken right away, before another call can overwrite it.
                int result = NativeMethods.ioctl(handle, USBDEVFS_BULK, ref transfer);
                if (result < 0)
                {
                    errno = Marshal.GetLastWin32Error();
                }

                return result;
            }
            finally
            {
                pin.Free();
            }
        }

        private static bool FindBulkEndpoints(string devicePath, out uint inEndpoint, out uint outEndpoint)
        {
            inEndpoint = outEndpoint = 0;
            // The interface directory is the device's name plus ":1.0", for example 1-2 gives
            // 1-2/1-2:1.0.
            string interfacePath = Path.Combine(devicePath, Path.GetFileName(devicePath) + ":1.0");
            if (!Directory.Exists(interfacePath))
            {
                return false;
            }

            foreach (var ep in Directory.GetDirectories(interfacePath, "ep_*"))
            {
                if (!string.Equals(ReadText(ep, "type"), "Bulk", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                int? address = ReadHex(ep, "bEndpointAddress");
                if (address == null)
                {
                    continue;
                }

                // Bit 7 of the address marks an IN endpoint. Only the first bulk endpoint of each
                // direction is kept.
                if ((address.Value & 0x80) != 0)
                {
                    inEndpoint = inEndpoint == 0 ? (uint)address.Value : inEndpoint;
                }
                else
                {
                    outEndpoint = outEndpoint == 0 ? (uint)address.Value : outEndpoint;
                }
            }

            // Open fails unless both directions were found.
            return inEndpoint != 0 && outEndpoint != 0;
        }

        private static string ReadText(string directory, string file)
        {
            try
            {
                string path = Path.Combine(directory, file);
                // sysfs values end in a newline, which Trim removes. A missing or unreadable file
                // gives null.
                return File.Exists(path) ? File.ReadAllText(path).Trim() : null;
            }
            catch (IOException)
            {
                return null;
            }
            catch (UnauthorizedAccessException)
            {
                return null;
            }
        }

        private static int? ReadHex(string directory, string file)
        {
            string text = ReadText(directory, file);
            return text != null && int.TryParse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int value) ? value : (int?)null;
        }

        private struct UsbDevice
        {
            public string SysPath;
            public long Serial;
            public int Bus;
            public int Device;
        }

        /// <summary>
        /// This must match the kernel's bulk transfer struct: three 32-bit fields, then a pointer.
        /// Sequential layout inserts the padding the pointer needs on 64-bit.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct BulkTransfer
        {
            public uint Endpoint;
            public uint Length;
            public uint Timeout;
            public IntPtr Data;
        }

        private static class NativeMethods
        {
            /// <summary>
            /// SetLastError lets Marshal.GetLastWin32Error return errno after these calls.
            /// </summary>
            [DllImport("libc", SetLastError = true)]
            public static extern int open(string path, int flags);

            [DllImport("libc", SetLastError = true)]
            public static extern int close(int fd);

            [DllImport("libc", SetLastError = true)]
            public static extern int ioctl(int fd, uint request, ref uint argument);

            [DllImport("libc", SetLastError = true)]
            public static extern int ioctl(int fd, uint request, ref BulkTransfer argument);
        }
    }
}
