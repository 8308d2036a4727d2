/*
 * Stands in for the instrument's standard communication in calibration tests: SendCommand reads
 * each command's parameters from the start, answers in a fresh Parameters object that replaces the
 * caller's, and keeps per-channel output calibration in Outputs. Event receivers set through
 * SetEventReceiver are held by event code, and a calibration write raises the saved event
 * synchronously through the one held for it, carrying SaveResults.
 */
using System.Collections.Generic;
using System.IO;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.StandardCommunication;

namespace Tests.Calibration
{
    /// <summary>
    /// An instrument on a test channel that keeps its output calibration (offset, gain and
    /// distortion per channel), reports its probe status and acknowledges a calibration write
    /// with the part results it is given; every other command is answered with zeros.
    /// </summary>
    internal sealed class CalibrationDevice : IStandardCommunication
    {
        private const ushort WriteCalibrationCommand = 0x0730;
        private const ushort CalibrationSavedEvent = 0x14C0;
        private const ushort StatusCommand = 1871;

        /// <summary>
        /// Registering again for an event code replaces the earlier receiver.
        /// </summary>
        private readonly Dictionary<ushort, NewEventDelegate> receivers = new Dictionary<ushort, NewEventDelegate>();

        /// <summary>The stored offset, gain and distortion, by channel.</summary>
        public Dictionary<short, (short Offset, float Gain, short Thd)> Outputs { get; } = new Dictionary<short, (short, float, short)>();

        /// <summary>How often the calibration was written to the instrument's memory.</summary>
        public int CalibrationWrites { get; private set; }

        /// <summary>Whether the probe is reported as connected.</summary>
        public bool ProbeConnected { get; set; }

        /// <summary>The save acknowledgement's results (nonzero = failed), in the event's order.</summary>
        public short[] SaveResults { get; set; } = new short[4];

        public string HardwareTypeId => "Test";

        public bool Connected => true;

        public long Serial => 1;

        public TimeoutHandlerDelegate TimeoutHandler { get; set; }

        public UnknownEventDelegate UnknownEvent { get; set; }

        public ProductInformation ProductInformation => new ProductInformation("Titan");

        public int DataInSize => 4096;

        public event SurpriseRemovedDelegate SurpriseRemoved
        {
            add { }
            remove { }
        }

        public IList<long> FindDevices()
        {
            return new List<long> { 1 };
        }

        public bool Connect(long serial)
        {
            return true;
        }

        public void Disconnect()
        {
        }

        public void SendCommand(ushort command, ref Parameters parameters)
        {
            // Rewinds the request so its fields are read from the beginning, whatever position the
            // caller left.
            parameters.ResetPosition();
            var reply = new Parameters();
            // The request carries channel, level, a set flag, offset, gain, an unread value and
            // distortion; with the flag 1 the values are stored first, and the reply echoes the
            // channel's stored values, zeros for a channel never set.
            if (command == (ushort)OtoAction.OutputCalibration)
            {
                short channel = parameters.ReadInt16();
                short level = parameters.ReadInt16();
                bool setValues = parameters.ReadInt16() == 1;
                short offset = parameters.ReadInt16();
                float gain = parameters.ReadSingle();
                parameters.ReadInt16();
                short thd = parameters.ReadInt16();
                if (setValues)
                    Outputs[channel] = (offset, gain, thd);

                Outputs.TryGetValue(channel, out (short Offset, float Gain, short Thd) stored);
                reply.Write(channel);
                reply.Write(level);
                reply.Write(stored.Offset);
                reply.Write(stored.Gain);
                reply.Write(stored.Thd);
            }
            else if (command == StatusCommand)
            {
                // The probe flag is the third value of the status reply, 1 when ProbeConnected.
                reply.Write((short)0);
                reply.Write((short)0);
                reply.Write((short)(ProbeConnected ? 1 : 0));
                reply.Write((short)0);
            }
            else if (command == WriteCalibrationCommand && parameters.ReadInt16() == 0 && parameters.ReadInt16() == 1)
            {
                CalibrationWrites++;
                var saved = new Parameters();
                foreach (short result in SaveResults)
                    saved.Write(result);
                // Rewound so the receiver reads SaveResults from the first; with no receiver the
                // write is still counted but nothing is raised.
                saved.ResetPosition();
                if (receivers.TryGetValue(CalibrationSavedEvent, out NewEventDelegate receiver))
                    receiver(CalibrationSavedEvent, saved, null, 0);
            }

            // The reply replaces the caller's parameters; for any other command, or a write whose
            // values don't match, nothing has been written to it.
            reply.ResetPosition();
            parameters = reply;
        }

        /// <summary>
        /// The stream overloads ignore the stream and its length and answer as the plain call does.
        /// </summary>
        public void SendCommand(ushort command, ref Parameters parameters, Stream sendData, int dataLength)
        {
            SendCommand(command, ref parameters);
        }

        public void SendCommand(ushort command, ref Parameters parameters, Stream receiveData)
        {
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
