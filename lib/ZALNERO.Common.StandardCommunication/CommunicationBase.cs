using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace ZALNERO.Common.StandardCommunication
{
    /// <summary>
    /// The command protocol over a byte channel; a subclass gives the channel (Read, Write,
    /// Connected, FindDevices).
    /// Every frame starts with a 16-byte header: id (ushort), flags (ushort, bit 0: reply),
    /// parameter length (ushort), reserved (ushort), data length (int), error code (uint), followed
    /// by the parameters and the bulk data. A command goes out as a frame with its id; the device
    /// answers with a reply frame of the same id (error code 0: done) and sends events as frames
    /// without the reply flag. A reading thread takes the frames in; events are handed to their
    /// receivers on a thread of their own, so a receiver may send commands.
    /// </summary>
    public abstract class CommunicationBase : IStandardCommunication
    {
        private const int HeaderSize = 16;
        private const ushort ReplyFlag = 0x0001;
        private const ushort GetBulkBufferSizesCommand = 0x0001;

        /// <summary>
        /// Slowest rate (bytes per second) bulk data moves at on the channel; the wait for a reply
        /// grows with the data by this rate.
        /// </summary>
        protected static int SlowestTransferRate { get; set; } = 100000;

        /// <summary>
        /// A reply later than this (milliseconds) counts as slow.
        /// </summary>
        protected int slowLimit = 500;

        /// <summary>
        /// Wait for a reply (milliseconds) before the timeout handler is asked.
        /// </summary>
        protected int commandTimeOut = 5000;

        private readonly Dictionary<ushort, NewEventDelegate> eventReceivers = new Dictionary<ushort, NewEventDelegate>();
        private readonly object sendLock = new object();
        private readonly object replyLock = new object();
        private readonly ManualResetEvent replyArrived = new ManualResetEvent(false);
        private readonly Queue<Frame> pendingEvents = new Queue<Frame>();
        private Thread readThread;
        private Thread eventThread;
        private volatile bool reading;
        private int pendingCommand = -1;
        private Stream pendingReceiveData;
        private Frame reply;

        /// <summary>
        /// Raised when the device is gone without a Disconnect.
        /// </summary>
        public event SurpriseRemovedDelegate SurpriseRemoved;

        /// <summary>Gets the name of the channel kind.</summary>
        public abstract string HardwareTypeId { get; }

        /// <summary>Gets whether the channel is open.</summary>
        public abstract bool Connected { get; }

        /// <summary>Gets the serial of the connected device.</summary>
        public long Serial { get; private set; }

        /// <summary>Gets or sets what a command does when its reply is late.</summary>
        public TimeoutHandlerDelegate TimeoutHandler { get; set; }

        /// <summary>Gets or sets the receiver of events that have no receiver of their own.</summary>
        public UnknownEventDelegate UnknownEvent { get; set; }

        /// <summary>Gets what the connected device tells about itself.</summary>
        public virtual ProductInformation ProductInformation { get; protected set; }

        /// <summary>Gets how many bytes of bulk data the device sends at most in one reply.</summary>
        public int DataInSize { get; private set; } = 4096;

        /// <summary>Gets how many bytes of bulk data the device takes at most in one frame.</summary>
        public int DataOutSize { get; private set; } = 4096;

        /// <summary>Gets the serials of the devices this channel can reach.</summary>
        public abstract IList<long> FindDevices();

        /// <summary>
        /// Starts the protocol on a channel the subclass has opened: starts reading and asks the
        /// device for its bulk buffer sizes.
        /// </summary>
        public virtual bool Connect(long serial)
        {
            Serial = serial;
            reading = true;
            readThread = new Thread(ReadFrames) { IsBackground = true, Name = "Communication read thread" };
            eventThread = new Thread(DispatchEvents) { IsBackground = true, Name = "Communication event thread" };
            readThread.Start();
            eventThread.Start();
            GetBufferSizes();
            if (ProductInformation == null)
            {
                ProductInformation = new ProductInformation(HardwareTypeId);
            }

            return true;
        }

        /// <summary>
        /// Stops the protocol; the subclass closes the channel.
        /// </summary>
        public virtual void Disconnect()
        {
            reading = false;
            lock (pendingEvents)
            {
                Monitor.PulseAll(pendingEvents);
            }

            lock (replyLock)
            {
                replyArrived.Set();
            }
        }

        /// <summary>Sends a command; the device's reply parameters replace <paramref name="parameters"/>.</summary>
        public virtual void SendCommand(ushort command, ref Parameters parameters)
        {
            Transfer(command, ref parameters, null, null, 0);
        }

        /// <summary>Sends a command followed by bulk data.</summary>
        public virtual void SendCommand(ushort command, ref Parameters parameters, Stream sendData, int dataLength)
        {
            Transfer(command, ref parameters, null, sendData, dataLength);
        }

        /// <summary>Sends a command and writes the reply's bulk data to <paramref name="receiveData"/>.</summary>
        public virtual void SendCommand(ushort command, ref Parameters parameters, Stream receiveData)
        {
            Transfer(command, ref parameters, receiveData, null, 0);
        }

        /// <summary>
        /// Sends a command with bulk data going out (<paramref name="sendData"/>) or coming back
        /// (<paramref name="receiveData"/>); the form the send layers of a channel call.
        /// </summary>
        protected void SendCommand(ushort command, ref Parameters parameters, Stream receiveData, Stream sendData, int dataLength)
        {
            Transfer(command, ref parameters, receiveData, sendData, dataLength);
        }

        /// <summary>Sets the receiver of a device event.</summary>
        public void SetEventReceiver(ushort command, NewEventDelegate eventReciever)
        {
            lock (eventReceivers)
            {
                eventReceivers[command] = eventReciever;
            }
        }

        /// <summary>Gets the receiver of a device event, or null.</summary>
        public NewEventDelegate GetEventReicever(ushort command)
        {
            lock (eventReceivers)
            {
                NewEventDelegate receiver;
                return eventReceivers.TryGetValue(command, out receiver) ? receiver : null;
            }
        }

        /// <summary>Removes the receiver of a device event.</summary>
        public void RemoveEventReceiver(ushort command)
        {
            lock (eventReceivers)
            {
                eventReceivers.Remove(command);
            }
        }

        /// <summary>Gets a feature interface of the channel: the channel itself where it has it, else null.</summary>
        public virtual T GetInterface<T>() where T : class
        {
            return this as T;
        }

        /// <summary>Reads exactly <paramref name="size"/> bytes; false when the channel failed.</summary>
        protected abstract bool Read(byte[] buffer, int size);

        /// <summary>Writes <paramref name="size"/> bytes; false when the channel failed.</summary>
        protected abstract bool Write(byte[] buffer, int size);

        /// <summary>
        /// Asks the device how much bulk data a frame may hold each way.
        /// </summary>
        protected virtual void GetBufferSizes()
        {
            var parameters = new Parameters();
            SendCommand(GetBulkBufferSizesCommand, ref parameters);
            int inSize = parameters.ReadUInt16();
            int outSize = parameters.ReadUInt16();
            if (inSize > 0)
            {
                DataInSize = inSize;
            }

            if (outSize > 0)
            {
                DataOutSize = outSize;
            }
        }

        /// <summary>
        /// Ends the protocol after the device has gone and tells the listeners.
        /// </summary>
        protected virtual void PerformSurpriceRemoved()
        {
            Disconnect();
            SurpriseRemoved?.Invoke();
        }

        /// <summary>
        /// Called after each command with the time its reply took (milliseconds) and whether it came.
        /// </summary>
        protected virtual void ConnectionStatusUpdate(long value, bool sendSuccess)
        {
        }

        private void Transfer(ushort command, ref Parameters parameters, Stream receiveData, Stream sendData, int dataLength)
        {
            if (!Connected)
            {
                throw new DeviceNotFoundException();
            }

            lock (sendLock)
            {
                byte[] parameterBytes = (parameters ?? new Parameters()).Parameters8;
                byte[] data = new byte[sendData == null ? 0 : dataLength];
                if (sendData != null)
                {
                    for (int read = 0, count; read < dataLength; read += count)
                    {
                        count = sendData.Read(data, read, dataLength - read);
                        if (count == 0)
                        {
                            throw new EndOfStreamException("Less bulk data than announced.");
                        }
                    }
                }

                lock (replyLock)
                {
                    pendingCommand = command;
                    pendingReceiveData = receiveData;
                    reply = null;
                    replyArrived.Reset();
                }

                var stopwatch = Stopwatch.StartNew();
                if (!WriteFrame(command, 0, parameterBytes, data, 0))
                {
                    ConnectionStatusUpdate(stopwatch.ElapsedMilliseconds, false);
                    throw new DeviceNotFoundException();
                }

                int timeout = commandTimeOut + (int)((dataLength + (receiveData == null ? 0 : DataInSize)) * 1000L / Math.Max(1, SlowestTransferRate));
                bool arrived = replyArrived.WaitOne(timeout, false);
                if (!arrived)
                {
                    TimeoutHandlerDelegate handler = TimeoutHandler;
                    if (handler == null || !handler(replyArrived))
                    {
                        ClearPending();
                        ConnectionStatusUpdate(stopwatch.ElapsedMilliseconds, false);
                        throw new TimeoutException(string.Format("No reply to command 0x{0:X4} from {1}.", command, HardwareTypeId));
                    }
                }

                Frame answer;
                lock (replyLock)
                {
                    answer = reply;
                    pendingCommand = -1;
                    pendingReceiveData = null;
                }

                ConnectionStatusUpdate(stopwatch.ElapsedMilliseconds, answer != null);
                if (answer == null)
                {
                    if (arrived)
                    {
                        throw new DeviceNotFoundException();
                    }

                    return;
                }

                if (answer.ErrorCode != 0)
                {
                    throw new CommandFailedException(command, answer.ErrorCode);
                }

                parameters = answer.Parameters;
            }
        }

        private void ClearPending()
        {
            lock (replyLock)
            {
                pendingCommand = -1;
                pendingReceiveData = null;
            }
        }

        private bool WriteFrame(ushort id, ushort flags, byte[] parameterBytes, byte[] data, uint errorCode)
        {
            var frame = new byte[HeaderSize + parameterBytes.Length + data.Length];
            BitConverter.GetBytes(id).CopyTo(frame, 0);
            BitConverter.GetBytes(flags).CopyTo(frame, 2);
            BitConverter.GetBytes((ushort)parameterBytes.Length).CopyTo(frame, 4);
            BitConverter.GetBytes(data.Length).CopyTo(frame, 8);
            BitConverter.GetBytes(errorCode).CopyTo(frame, 12);
            parameterBytes.CopyTo(frame, HeaderSize);
            data.CopyTo(frame, HeaderSize + parameterBytes.Length);
            return Write(frame, frame.Length);
        }

        private void ReadFrames()
        {
            var header = new byte[HeaderSize];
            while (reading)
            {
                if (!Connected || !Read(header, HeaderSize))
                {
                    if (reading)
                    {
                        reading = false;
                        PerformSurpriceRemoved();
                    }

                    return;
                }

                var frame = new Frame
                {
                    Id = BitConverter.ToUInt16(header, 0),
                    IsReply = (BitConverter.ToUInt16(header, 2) & ReplyFlag) != 0,
                    ErrorCode = BitConverter.ToUInt32(header, 12),
                };
                var parameterBytes = new byte[BitConverter.ToUInt16(header, 4)];
                var data = new byte[Math.Max(0, BitConverter.ToInt32(header, 8))];
                if ((parameterBytes.Length > 0 && !Read(parameterBytes, parameterBytes.Length))
                    || (data.Length > 0 && !Read(data, data.Length)))
                {
                    continue;
                }

                frame.Parameters = new Parameters();
                frame.Parameters.CopyFrom(parameterBytes, 0);
                frame.Data = data;

                if (frame.IsReply)
                {
                    lock (replyLock)
                    {
                        if (frame.Id == pendingCommand)
                        {
                            pendingReceiveData?.Write(data, 0, data.Length);
                            reply = frame;
                            replyArrived.Set();
                        }
                    }
                }
                else
                {
                    lock (pendingEvents)
                    {
                        pendingEvents.Enqueue(frame);
                        Monitor.Pulse(pendingEvents);
                    }
                }
            }
        }

        private void DispatchEvents()
        {
            while (true)
            {
                Frame frame;
                lock (pendingEvents)
                {
                    while (pendingEvents.Count == 0)
                    {
                        if (!reading)
                        {
                            return;
                        }

                        Monitor.Wait(pendingEvents);
                    }

                    frame = pendingEvents.Dequeue();
                }

                var data = new MemoryStream(frame.Data);
                NewEventDelegate receiver = GetEventReicever(frame.Id);
                try
                {
                    if (receiver != null)
                    {
                        receiver(frame.Id, frame.Parameters, data, frame.Data.Length);
                    }
                    else
                    {
                        Parameters parameters = frame.Parameters;
                        UnknownEvent?.Invoke(frame.Id, ref parameters, data, frame.Data.Length);
                    }
                }
                catch (Exception exception)
                {
                    Trace.WriteLine(string.Format("Event 0x{0:X4} receiver failed: {1}", frame.Id, exception));
                }
            }
        }

        /// <summary>
        /// A frame read from the device.
        /// </summary>
        private class Frame
        {
            public ushort Id;
            public bool IsReply;
            public uint ErrorCode;
            public Parameters Parameters;
            public byte[] Data;
        }
    }
}
