/*
 * Stands in for a device link and records commands instead of sending them. Each simple
 * SendCommand appends the 16-bit command and the Parameters8 value of its parameters to the
 * supplied stream through a BinaryWriter. The connection members report a device that is always
 * connected, has serial 0 and finds no other devices. Bulk-data sends throw NotSupportedException,
 * event registrations do nothing, and several information properties throw when read, so it only
 * suits command-only traffic.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware
{
    class CommandLogger : IStandardCommunication
    {
        Stream stream;
        BinaryWriter writer;

        /// <summary>
        /// Neither the writer nor the stream is flushed or closed anywhere in this class, so the
        /// stream stays owned by the caller.
        /// </summary>
        public CommandLogger(Stream logStream)
        {
            writer = new BinaryWriter(logStream);
            stream = logStream;
        }

        #region Implementation of IDevice

        public string HardwareTypeId
        {
            get { return ""; }
        }

        public IList<long> FindDevices()
        {
            return new long[0];
        }

        public bool Connect(long serial)
        {
            return true;
        }

        public void Disconnect()
        {
        }

        public bool Connected
        {
            get { return true; }       
        }

        public long Serial
        {
            get { return 0; }
        }

        #endregion

        #region Implementation of IStandardCommunication

        /// <summary>
        /// The command is written as two little-endian bytes, followed by Parameters8 in the Write
        /// overload that its type selects; the parameters are not otherwise changed and nothing
        /// else is recorded.
        /// </summary>
        public void SendCommand(UInt16 command, ref Parameters parameters)
        {
            writer.Write(command);
            writer.Write(parameters.Parameters8);
        }

        public void SendCommand(UInt16 command, ref Parameters parameters, Stream sendData, int dataLength)
        {
            throw new NotSupportedException("Bulk data cannot be sent when using the command-logger.");
        }

        public void SendCommand(UInt16 command, ref Parameters parameters, Stream receiveData)
        {
            throw new NotSupportedException("Bulk data cannot be received when using the command-logger.");
        }

        public void SetEventReceiver(UInt16 command, NewEventDelegate eventReciever)
        {

        }

        public void SetEventReceiver(UInt16 command, NewRealtimeEventDelegate eventReciever)
        {

        }

        public IEnumerable<UInt16> GetKnownEvents()
        {
            // No events are ever known here, so this enumeration is always empty.
            yield break;
        }

        public NewEventDelegate GetEventReicever(ushort command)
        {
            return null;
        }

        public NewRealtimeEventDelegate GetRealtimeEventReicever(ushort command)
        {
            return null;
        }

        public void RemoveEventReceiver(UInt16 command)
        {

        }

        public void SendDummyEventResponses(UInt16 command)
        {
        }

        public event SurpriseRemovedDelegate SurpriseRemoved;

        public TimeoutHandlerDelegate TimeoutHandler { get; set; }

        /// <summary>
        /// Assigning UnknownEvent is silently ignored, but reading it throws.
        /// </summary>
        public UnknownEventDelegate UnknownEvent
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                
            }
        }
        public ProductInformation ProductInformation
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }
        public int DataInSize
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }
        public int DataOutSize
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public T GetInterface<T>() where T : class
        {
 	         return null;
        }

        #endregion
    }
}
