using System;
using System.IO;
using System.Reflection;
using System.Threading;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Common.TitanHardware;
using ZALNERO.Titan.Common.TitanHardware.Sync;

namespace ZALNERO.Titan.Common.Simulated
{
    /// <summary>
    /// Measurement base class.
    /// </summary>
    internal abstract class MeasurementBase : IMeasurement, ISyncMeasurement
    {
        /// <summary>
        /// Created per Start and joined by Stop; null until the first Start, so Stop before any
        /// Start only sets the quit event.
        /// </summary>
        private Thread measurementThread;
        /// <summary>
        /// Signalled by Stop and polled by WaitForNextMeasurement; Start resets it, so a Stop
        /// issued before Start has no effect on the next run.
        /// </summary>
        protected ManualResetEvent quitHandle = new ManualResetEvent(false);
        /// <summary>
        /// Reference point for WaitForNextMeasurement, so elapsed times passed there are measured
        /// from the last ResetStartTime, not from each wait.
        /// </summary>
        private DateTime startTime;

        /// <summary>
        /// Simulated hardware reference.
        /// </summary>
        protected IHardware hardware;

        /// <summary>
        /// Measurement running flag.
        /// </summary>
        protected volatile bool running;

        /// <summary>
        /// Synchronous mode flag.
        /// </summary>
        protected bool syncMode;

        /// <summary>
        /// Constructor.
        /// </summary>
        public MeasurementBase(IHardware hardware)
        {
            this.hardware = hardware;
        }

        /// <returns>running.</returns>
        /// <summary>
        /// Read-only property for wich describes whether measurement is running.
        /// </summary>
        public bool Running
        {
            get
            {
                lock (this)
                {
                    return running;
                }
            }
        }

        /// <summary>
        /// Read-write property representing on time during measurement.
        /// </summary>
        public int OnTime { get; set; }

        /// <summary>
        /// Read-write property representing off time during measurement.
        /// </summary>
        public int OffTime { get; set; }

        /// <summary>
        /// Measurement identifier used in xml.
        /// </summary>
        public abstract int MeasurementId { get; }

        /// <summary>
        /// Is a feature supported.
        /// </summary>
        public abstract bool GetFeatureSupported(string name);

        /// <summary>
        /// To get the type of measurement.
        /// </summary>
        /// <returns>The interface type of the measurement</returns>
        public abstract Type GetInterfaceType { get; }

        /// <summary>
        /// Starts the measurement.
        /// </summary>
        public virtual void Start()
        {
            if (!hardware.Connected)
            {
                throw new HardwareNotConnectedException();
            }

            // Checks if we actually can start the measurement and sets running to true
            lock (this)
            {
                if (running)
                {
                    throw new MeasurementRunningException();
                }

                hardware.RunningMeasurement = this;
                running = true;
            }

            // The start time and quit event are reset before the thread starts, so DoMeasurement
            // never sees a stale time or an old quit signal.
            ResetStartTime();
            quitHandle.Reset();
            measurementThread = new Thread(DoMeasurement);
            measurementThread.Name = "Simulation measurement thread";
            measurementThread.Start();
        }

        /// <summary>
        /// Stops the measurement.
        /// </summary>
        public virtual void Stop()
        {
            //Signals that we want to quit the measurement
            if (!quitHandle.Set())
            {
                // Stop does not clear running; that is left to the measurement thread or its
                // subclass.
                throw new Exception("Error setting quit event.");
            }

            if (measurementThread != null)
            {
                //Waits for the thread to quit
                measurementThread.Join();
            }
        }

        /// <summary>
        /// Executes the measurement.
        /// </summary>
        protected abstract void DoMeasurement();

        /// <summary>
        /// Measurement is finished.
        /// </summary>
        public event EndMeasurementDelegate EndMeasurement;

        /// <summary>
        /// Builds the real hardware measurement for the same interface, copies every readable and
        /// writable property declared on that interface onto it, and lets it write the setup.
        /// </summary>
        public void GetHardwareSetup(IStandardCommunication comm)
        {

            XmlHelper.CreateDocument("Measurement").DocumentElement.SetAttribute("Type", GetInterfaceType.FullName);

            // CreateRealMeasurement is looked up by name through reflection, so renaming it breaks
            // this at run time, not at compile time.
            var realMeasurement = ((TitanHardware.MeasurementBase)typeof(SimulatedHardware).GetMethod("CreateRealMeasurement").MakeGenericMethod(GetInterfaceType).Invoke(hardware, null));

            //Copy properties
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;

            //property
            foreach (MemberInfo member in GetInterfaceType.FindMembers(MemberTypes.Property, flags, null, null))
            {
                if (((PropertyInfo)member).CanWrite && ((PropertyInfo)member).CanRead)
                {
                    object value = ((PropertyInfo)member).GetValue(this, null);
                    ((PropertyInfo)member).SetValue(realMeasurement, value, null);
                }
            }
            var source = this as IMetaFile;
            var target = realMeasurement as IMetaFile;
            if (source != null && target != null)
            {
                // The file id is carried over so the real measurement refers to the same stored
                // file as the simulated one.
                target.FileId = source.FileId;
            }

            realMeasurement.GetHardwareSetup(comm);
        }

        /// <summary>
        /// Hands parsing to a fresh real measurement after moving this object's event subscribers
        /// onto it, so parsed results reach the handlers attached here.
        /// </summary>
        public void ProcessHardwareData(BinaryReader reader)
        {
            var realMeasurement = ((TitanHardware.MeasurementBase)typeof(SimulatedHardware).GetMethod("CreateRealMeasurement").MakeGenericMethod(GetInterfaceType).Invoke(hardware, null));

            SubscribeEvents(GetInterfaceType, realMeasurement);
            // Events declared on inherited interfaces are subscribed too, since GetEvents on an
            // interface type does not return them.
            foreach (var type in GetInterfaceType.GetInterfaces())
            {
                SubscribeEvents(type, realMeasurement);
            }

            realMeasurement.ProcessHardwareData(reader);
        }

        /// <summary>
        /// To indicate that the measurement has Ended
        /// </summary>
        protected void MeasurementEnded()
        {
            if (EndMeasurement != null)
            {
                // Always reports 0 to subscribers.
                EndMeasurement(0);
            }
        }

        /// <summary>
        /// Read a value from hardware setup data stream.
        /// </summary>
        /// <param name="reader">Binary reader.</param>
        /// <param name="type">Data type.</param>
        /// <returns>Data value.</returns>
        protected object ReadHardwareSetupValue(BinaryReader reader, Type type)
        {
            if (type == typeof(bool))
            {
                return reader.ReadBoolean();
            }
            else if (type == typeof(short))
            {
                return reader.ReadInt16();
            }
            else if (type == typeof(int) || type.IsEnum)
            {
                return reader.ReadInt32();
            }
            else if (type == typeof(long))
            {
                return reader.ReadInt64();
            }
            else if (type == typeof(float))
            {
                return reader.ReadSingle();
            }
            else if (type == typeof(double))
            {
                return reader.ReadDouble();
            }
            else if (type == typeof(decimal))
            {
                return reader.ReadDecimal();
            }

            return null;
        }

        /// <summary>
        /// Get the size of a type in bytes when converted to bits in a data packet.
        /// </summary>
        /// <param name="type">The data type.</param>
        /// <returns>The size of the data when converted to a bit array.</returns>
        protected int GetTypeSize(Type type)
        {
            if (type == typeof(bool))
            {
                return 1;
            }
            else if (type == typeof(short))
            {
                return 2;
            }
            else if (type.IsEnum || type == typeof(int))
            {
                return 4;
            }
            else if (type == typeof(long))
            {
                return 8;
            }
            else if (type == typeof(float))
            {
                return 4;
            }
            else if (type == typeof(double))
            {
                return 8;
            }
            else if (type == typeof(decimal))
            {
                return 16;
            }

            throw new ArgumentException("Unknown type");
        }

        /// <summary>
        /// Wait for on-time or off-time to end for next measurement.
        /// </summary>
        /// <param name="timeElapsed">Time that has elapsed so far.</param>
        /// <returns>True for go ahead, false for quit.</returns>
        protected bool WaitForNextMeasurement(int timeElapsed)
        {
            if (syncMode)
            {
                // In synchronous mode no waiting or quit check takes place, so data is produced as
                // fast as it is asked for.
                return true;
            }

            DateTime endTime = startTime.AddMilliseconds(timeElapsed);

            if (quitHandle.WaitOne(0, false))
            {
                return false;
            }

            // Polls the quit event every 10 ms so Stop takes effect within about that time.
            while (endTime > DateTime.Now)
            {
                if (quitHandle.WaitOne(10, false))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Reset measurement start time.
        /// </summary>
        protected void ResetStartTime()
        {
            startTime = DateTime.Now;
        }

        private void SubscribeEvents(Type type, TitanHardware.MeasurementBase realMeasurement)
        {
            var events = type.GetEvents();
            foreach (var eventInfo in events)
            {
                // The event's backing field is read from the concrete class, because the delegate
                // list is only reachable through that private field.
                var eventField = GetEventField(GetType(), eventInfo.Name);
                var getInvocationList = eventInfo.EventHandlerType.GetMethod("GetInvocationList");

                //Do not subscribe to nonexistent events
                var eventDelegate = eventField.GetValue(this);
                if (eventDelegate != null)
                {
                    var delegateList = (Delegate[])getInvocationList.Invoke(eventDelegate, null);

                    foreach (var handler in delegateList)
                    {
                        eventInfo.AddEventHandler(realMeasurement, handler);
                    }
                }
            }
        }

        /// <summary>
        /// Walks up the base types until a non-public instance field with the event name is found;
        /// throws MissingFieldException once past object.
        /// </summary>
        private FieldInfo GetEventField(Type type, string name)
        {
            if (type == null)
            {
                throw new MissingFieldException();
            }

            var field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
            if (field == null)
            {
                return GetEventField(type.BaseType, name);
            }

            return field;
        }
    }
}
