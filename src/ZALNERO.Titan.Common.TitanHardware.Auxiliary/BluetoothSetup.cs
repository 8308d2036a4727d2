/*
 * Configures and queries a Bluetooth module on Titan hardware through the hardware's communication
 * channel. PerformAutoSetup first sends a setup call with baud rate 0 and Undefined status. It
 * then sends a fixed series of text commands and finishes by setting the standard baud rate with
 * Iphonemode status. Text goes out with WriteBluetooth and replies come back with ReadBluetooth,
 * which TestSetup and ClearPairing build on. The baud rate is cached in a field that every new
 * connection clears and that is reread from the device's setup block when needed.
 */
#region Using Directives

using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.StandardCommunication;

#endregion


namespace ZALNERO.Titan.Common.TitanHardware.Auxiliary
{
    class BluetoothSetup : IBluetoothSetup
    {
        /// <summary>
        /// Cached baud rate, where 0 means unknown and makes the BaudRate getter query the device.
        /// </summary>
        private TitanHardware hardware;
        private int baudrate;

        private const int StandardBaudrate = 750000;

        /// <summary>
        /// Holds the last status assigned through the property and is never read back from the
        /// device.
        /// </summary>
        private BluetoothStatus bluetoothStatus;


        public BluetoothSetup(TitanHardware hardware)
        {
            this.hardware = hardware;
            // Clears the cached baud rate on every new connection, so a rate from an earlier
            // session is never reused.
            hardware.ConnectionEstablished += OnConnectionEstablished;
        }

        public void PerformAutoSetup()
        {
            if (hardware.ConnectionType == ConnectionType.Bluetooth)
                throw new NotSupportedException("The bluetooth module can only be programmed while connected via USB.");

            // The invariant culture keeps the serial as plain digits in the device name and
            // profile string, whatever the current culture.
            string serial = hardware.Serial.ToString(NumberFormatInfo.InvariantInfo);

            // The baud-0, Undefined setup call comes before any text command, with a 100 ms pause
            // between them.
            SetBaudRateAndStatus(0, BluetoothStatus.Undefined);
            Thread.Sleep(100);

            SendCommand("SET BT AUTH * 1234");
            SendCommand("SET CONTROL CD 80 1");
            SendCommand("SET BT NAME Titan " + serial);
            SendCommand("SET CONTROL ECHO 0");
            SendCommand("SET CONTROL ESCAPE 43 20 1");
            SendCommand("SET BT CLASS 000900");
            SendCommand("SET BT POWER -11 -11");
            SendCommand(string.Format("SET PROFILE SPP Serial Port PID#0003 SN#{0}#", serial));
            // The module's own baud rate is set last; the setup call that follows switches the
            // hardware to the same rate, and the cache is updated without a device read.
            SendCommand(string.Format("SET CONTROL BAUD {0},8n1", StandardBaudrate.ToString(NumberFormatInfo.InvariantInfo)));

            SetBaudRateAndStatus(StandardBaudrate, BluetoothStatus.Iphonemode);

            baudrate = StandardBaudrate;
        }

        public void SendCommand(string command)
        {
            // Encodes with the platform default code page and appends newline then carriage
            // return; the stream length is the byte count sent.
            Stream stream = new MemoryStream(Encoding.Default.GetBytes(command + "\n\r"));
            var parameters = new Parameters();
            hardware.Communication.SendCommand(CommandEx.WriteBluetooth, ref parameters, stream, (int)stream.Length);
        }

        public string ReadBuffer()
        {
            // The reply is written into an empty stream, rewound and decoded as text, so an empty
            // reply gives an empty string.
            Stream stream = new MemoryStream();
            var parameters = new Parameters();
            hardware.Communication.SendCommand(CommandEx.ReadBluetooth, ref parameters, stream);
            stream.Position = 0;
            return new StreamReader(stream).ReadToEnd();
        }

        public int BaudRate
        {
            get
            {
                // If FindBaudrate finds the hardware disconnected, the rate stays 0 and the next
                // read queries again.
                if (baudrate == 0)
                    FindBaudrate();

                return baudrate;
            }
            set
            {
                // Setting a rate also forces Iphonemode on the hardware, but the bluetoothStatus
                // field is left as it was.
                baudrate = value;
                SetBaudRateAndStatus(baudrate, BluetoothStatus.Iphonemode);
            }
        }

        public BluetoothStatus BluetoothStatus
        {
            get { return bluetoothStatus; }
            set
            {
                bluetoothStatus = value;
                // A status change sends baud rate 0 along with the new status.
                SetBaudRateAndStatus(0, bluetoothStatus);
            }
        }

        public bool TestSetup()
        {
            // Waits 200 ms and then reads the buffer; the setup counts as valid only if the reply
            // contains "SET BT BDADDR".
            SendCommand("set");
            Thread.Sleep(200);
            return ReadBuffer().Contains("SET BT BDADDR");
        }

        public void ClearPairing()
        {
            // Uses the same baud-0, Undefined setup call and 100 ms pause as PerformAutoSetup
            // before the pairing command.
            SetBaudRateAndStatus(0, BluetoothStatus.Undefined);
            Thread.Sleep(100);
            SendCommand("SET BT PAIR *");
        }


        /// <summary>
        /// The payload is the baud rate as an int followed by the status as a short.
        /// </summary>
        private void SetBaudRateAndStatus(int baudRate, BluetoothStatus status)
        {
            var parameters = new Parameters();
            parameters.Write(baudRate);
            parameters.Write<short>(status);
            hardware.Communication.SendCommand(CommandEx.SetupBluetooth, ref parameters);
        }

        private void OnConnectionEstablished()
        {
            baudrate = 0;
        }

        /// <summary>
        /// Skips the first 20 bytes of the setup block and reads the next little-endian 32-bit
        /// integer as the baud rate.
        /// </summary>
        private void FindBaudrate()
        {
            if (!hardware.Connected)
            {                
                baudrate = 0;
                return;
            }

            using (MemoryStream setupStream = new MemoryStream())
            {
                var parameters = new Parameters();
                hardware.SendCommand(Command.GetSetup, ref parameters, setupStream);

                BinaryReader reader = new BinaryReader(setupStream);
                setupStream.Position = 0;
                reader.ReadBytes(20);
                baudrate = reader.ReadInt32();                
            }
        }
    }
}
