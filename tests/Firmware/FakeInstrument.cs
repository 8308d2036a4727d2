/*
 * Stands in for the instrument link in firmware tests. FindDevices and Connect succeed only while
 * Present is true and the serial matches, and each SendCommand overload throws
 * DeviceNotFoundException when not connected. The version request gets a fixed reply built from
 * the constructor's numbers. An open command starts an empty stream for a code type, block writes
 * fill it at their offset, and a close records the checksum sent, so a test can read back what a
 * send wrote and in what order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZALNERO.Common.StandardCommunication;

namespace Tests.Firmware
{
    /// <summary>
    /// An instrument on a test channel for the firmware update: it answers the version request
    /// with its versions and keeps what is written to its flash, per code type.
    /// </summary>
    internal sealed class FakeInstrument : IStandardCommunication
    {
        /// <summary>
        /// Receivers are stored and handed back by command but never called.
        /// </summary>
        private readonly Dictionary<ushort, NewEventDelegate> receivers = new Dictionary<ushort, NewEventDelegate>();

        public FakeInstrument(long serial, byte hardwareMajor, byte mcuMajor, byte dspMajor, ushort mcuMinor, ushort dspMinor)
        {
            InstrumentSerial = serial;
            Reply = new[] { hardwareMajor, (byte)0, mcuMajor, dspMajor };
            McuMinor = mcuMinor;
            DspMinor = dspMinor;
        }

        public long InstrumentSerial { get; }

        /// <summary>
        /// Clearing this after a connect leaves Connected as it was, so commands keep working until
        /// the next Connect, which then fails.
        /// </summary>
        public bool Present { get; set; } = true;

        private byte[] Reply { get; }

        private ushort McuMinor { get; }

        private ushort DspMinor { get; }

        /// <summary>The flash contents written, by code type.</summary>
        public Dictionary<int, MemoryStream> Flash { get; } = new Dictionary<int, MemoryStream>();

        /// <summary>The checksum each code type's flash was closed with.</summary>
        public Dictionary<int, uint> ClosedWith { get; } = new Dictionary<int, uint>();

        /// <summary>The code types in the order their flash was opened.</summary>
        public List<int> Opened { get; } = new List<int>();

        public string HardwareTypeId => "Test";

        public bool Connected { get; private set; }

        public long Serial => InstrumentSerial;

        public TimeoutHandlerDelegate TimeoutHandler { get; set; }

        public UnknownEventDelegate UnknownEvent { get; set; }

        public ProductInformation ProductInformation => new ProductInformation("Titan");

        public int DataInSize => 4096;

        public event SurpriseRemovedDelegate SurpriseRemoved
        {
            // Handlers are discarded, so the event is never raised.
            add { }
            remove { }
        }

        public IList<long> FindDevices()
        {
            return Present ? new List<long> { InstrumentSerial } : new List<long>();
        }

        public bool Connect(long serial)
        {
            Connected = Present && serial == InstrumentSerial;
            return Connected;
        }

        public void Disconnect()
        {
            Connected = false;
        }

        public void SendCommand(ushort command, ref Parameters parameters)
        {
            if (!Connected)
                throw new DeviceNotFoundException();

            parameters.ResetPosition();
            var reply = new Parameters();
            switch (command)
            {
                // Reply: the four bytes of Reply, the MCU minor, a zero word, the DSP minor and
                // another zero word.
                case 0x0800:
                    foreach (byte value in Reply)
                        reply.Write(value);
                    reply.Write(McuMinor);
                    reply.Write((ushort)0);
                    reply.Write(DspMinor);
                    reply.Write((ushort)0);
                    break;
                case 0x07f1:
                    // A first byte of 1 opens the code type's flash and any other value closes it;
                    // only a close reads the 32-bit checksum.
                    bool open = parameters.ReadByte() == 1;
                    int codeType = parameters.ReadUInt16();
                    if (open)
                    {
                        Opened.Add(codeType);
                        // Reopening a code type replaces its stream and drops what was written
                        // before.
                        Flash[codeType] = new MemoryStream();
                    }
                    else
                    {
                        ClosedWith[codeType] = parameters.ReadUInt32();
                    }
                    break;
            }
            reply.ResetPosition();
            // Each command gets a fresh, rewound Parameters back, and an unhandled one gets it
            // empty.
            parameters = reply;
        }

        public void SendCommand(ushort command, ref Parameters parameters, Stream sendData, int dataLength)
        {
            if (!Connected)
                throw new DeviceNotFoundException();

            parameters.ResetPosition();
            int codeType = parameters.ReadUInt16();
            long offset = parameters.ReadUInt32();
            // Throws KeyNotFoundException if the code type was not opened first.
            MemoryStream flash = Flash[codeType];
            flash.Position = offset;
            var block = new byte[dataLength];
            int read = sendData.Read(block, 0, dataLength);
            // Only the bytes actually read are written, so a short source leaves less than
            // dataLength in the flash.
            flash.Write(block, 0, read);
            parameters = new Parameters();
        }

        public void SendCommand(ushort command, ref Parameters parameters, Stream receiveData)
        {
            // Answers like the plain command and writes nothing to receiveData.
            SendCommand(command, ref parameters);
        }

        public void SetEventReceiver(ushort command, NewEventDelegate eventReciever)
        {
            receivers[command] = eventReciever;
        }

        public NewEventDelegate GetEventReicever(ushort command)
        {
            return receivers.TryGetValue(command, out NewEventDelegate receiver) ? receiver : null;
        }

        public void RemoveEventReceiver(ushort command)
        {
            receivers.Remove(command);
        }

        public T GetInterface<T>() where T : class
        {
            return null;
        }
    }
}
