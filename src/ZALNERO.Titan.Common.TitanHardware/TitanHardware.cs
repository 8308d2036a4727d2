/*
 * Drives a Titan-type device over USB or Bluetooth HID through one MultiCommunication. It hands
 * out the device's helper objects and new measurement objects by interface type. The constructor
 * builds most helpers with a back reference to this class. Connect then wires them up in a fixed
 * order, and Disconnect tears them down again; the helpers in hardwareUsers get both calls.
 * Commands go through the SendCommand overloads, which throw HardwareNotConnectedException when
 * the link is down. File storage uses chunked request/reply commands whose replies carry a file
 * error code that is turned into a .NET exception. Boot loads a DSP program for a measurement
 * group and then runs the actions registered for that group.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware.Auxiliary.Calibration;
using ZALNERO.Common.GeneralHardware.HardwareCalibration;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralHardware.Impedance.Calibration;
using ZALNERO.Common.GeneralHardware.Impedance.WBT;
using ZALNERO.Common.GeneralHardware.ABRIS;
using ZALNERO.Common.GeneralHardware.TEOAE;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Common.StandardCommunication.Tools;
using ZALNERO.Common.CommunicationTools.Extentions;
using ZALNERO.Common.License.Enumerators;

using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.Titan.Common.TitanHardware.Auxiliary;
using ZALNERO.Titan.Common.TitanHardware.Impedance;
using ZALNERO.Titan.Common.TitanHardware.Calibration;
using ZALNERO.Titan.Common.TitanHardware.Sync;
using ZALNERO.Titan.Common.TitanHardware.TEOAE;

using Seldavex.Common.HardwareTools.Auxillary;

namespace ZALNERO.Titan.Common.TitanHardware
{
    /// <summary>
    /// Besides its own members, the class answers for IBoot and IBatteryIndicator itself:
    /// GetInterface returns this for both.
    /// </summary>
    internal class TitanHardware : GenericHardware, IGeneralHardware, ICommunicationControl, IFileStorage, IBoot, IBatteryIndicator
    {
        readonly IBatteryMeter batteryMeter;
        readonly BluetoothSetup bluetoothSetup;
        readonly IStandardCommunication bluetoothCommunication;
        readonly CalibrationData calibrationData;
        readonly ICalibrationInformation calibrationInformation;
        readonly DataManager dataManager;
        readonly DeviceSync deviceSync;
        readonly HardwareSetup hardwareSetup;
        readonly ILocalSettings localSettings;
        readonly IDeviceSpecs deviceSpecs;
        readonly ILoggerManager loggerManager;
        readonly MaximalReader maximalReader;
        readonly IMicrophoneTest microphoneTest;
        readonly MultiCommunication multiComm;
        readonly ProbeStatusMonitor probeStatusMonitor;
        readonly ErrorStatusMonitor errorStatusMonitor;
        readonly ProtocolList protocolList;
        readonly IPuretoneTest pureToneTest;
        readonly SetTestEar setTestEar;
        readonly ShoulderBoxButton shoulderBoxButton;
        readonly TitanButtons titanButtons;
        readonly IStandardCommunication usbComm;
        readonly VersionInfo versionInfo;
        /// <summary>
        /// Helpers that must follow the connection state: Connect calls Connect(this) on each entry
        /// after the device is set up, and Disconnect calls Disconnect(this) on each before the
        /// link is closed.
        /// </summary>
        readonly List<IHardwareUser> hardwareUsers = new List<IHardwareUser>();
        /// <summary>
        /// Holds the callbacks passed to RegisterDspBooted; Boot reports each successful boot to
        /// it.
        /// </summary>
        readonly BootedActions bootedActions = new BootedActions();

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        internal TitanHardware()
            : this(3)
        { }

        /// <summary>
        /// The pid selects the USB device to open and feeds ProductId; the parameterless
        /// constructor passes 3, which ProductName shows as "Titan".
        /// </summary>
        internal TitanHardware(int pid)
        {
            ProductId = pid;
            // -1 marks "no device connected"; Connect replaces it with the real serial number.
            Serial = -1;
            PcConnectionType = PcConnectionType.PcControlled;
            BootedModuleId = MeasurementGroup.None;
            // A driver that fails to load is logged and replaced by VoidCommunication, so
            // construction still succeeds and the other transport stays usable.
            try
            {
                // Init USB
                usbComm = HardwareLogic.CreateUsbHardware(pid);
            }
            catch (Exception e)
            {
                Trace.WriteLine("Error loading USB driver (" + e.GetType().Name + "): " + e.Message);
                usbComm = new VoidCommunication();
            }
            try
            {
                // Init Bluetooth
                bluetoothCommunication = HardwareLogic.CreateBluetoothHardware(BluetoothAPI.HID);
            }
            catch (Exception e)
            {
                Trace.WriteLine("Error loading bluetooth driver (" + e.GetType().Name + "): " + e.Message);
                bluetoothCommunication = new VoidCommunication();
            }
            // comm and multiComm are the same object; multiComm keeps the concrete type so
            // ActiveConnection can be compared with usbComm or bluetoothCommunication.
            comm = multiComm = new MultiCommunication(new IStandardCommunication[] { usbComm, bluetoothCommunication });
            hardwareUsers.Add(calibrationManager.CalibrationSetup);
            deviceSync = new DeviceSync(this,
                new TitanPatientLoadSaveStrategy(this),
                new TitanProtocolLoadSaveStrategy(this));
            probeStatusMonitor = new ProbeStatusMonitor(this);
            errorStatusMonitor = new ErrorStatusMonitor(this);
            maximalReader = new MaximalReader(this, probeStatusMonitor);
            bluetoothSetup = new BluetoothSetup(this);
            shoulderBoxButton = new ShoulderBoxButton(this);
            titanButtons = new TitanButtons(this);
            setTestEar = new SetTestEar(this);
            loggerManager = new LoggerManager(Properties.Resources.ResourceManager, this);
            dataManager = new DataManager(this);
            protocolList = new ProtocolList(this);
            hardwareSetup = new HardwareSetup(this);
            calibrationInformation = new CalibrationInformation(this);
            // Events that have no registered receiver are passed to UnknownEvent.
            comm.UnknownEvent = UnknownEvent;
            license = new License(comm);
            calibrationData = new CalibrationData(this);
            batteryMeter = new BatteryMeter(this);
            pureToneTest = new PuretoneTest(this);
            microphoneTest = new MicrophoneTest(this);
            versionInfo = new VersionInfo();
            hardwareUsers.Add(versionInfo);
            localSettings = LocalSettings.Instance;
            deviceSpecs = new DeviceSpecs(this);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Set by callers before Connect; Connect sends it to the device and only calls
        /// calibrationManager.Connect when it is PcControlled.
        /// </summary>
        public PcConnectionType PcConnectionType { private get; set; }

        #endregion

        #region Public Interface

        #region Low level methods
        /// <summary>
        /// With addExtraTime the transport waits up to 2000 ms for the reply; the handler is
        /// cleared again once the call returns.
        /// </summary>
        public void SendCommand(Command command, ref Parameters parameters, bool addExtraTime = false)
        {
            if (comm == null || !comm.Connected)
                throw new HardwareNotConnectedException();
            if (addExtraTime)
                comm.TimeoutHandler = handle => handle.WaitOne(2000);
            comm.SendCommand((ushort)command, ref parameters);
            comm.TimeoutHandler = null;
        }
        #endregion

        #region Hardware Management (connection, version, serial number, ...)

        public IList<long> DetectedHardware
        {
            // Asks the transport for devices on each read, so every access scans again.
            get { return comm.FindDevices(); }
        }

        public long Serial { get; private set; }

        /// <summary>
        /// When already connected, a serialNumber of 0 or the current serial counts as success. Any
        /// other serial returns false and sets Serial to -1 while the link stays open.
        /// </summary>
        public bool Connect(long serialNumber)
        {
            if (Connected)
            {
                if (serialNumber == 0 || Serial == serialNumber)
                    return true;
                Serial = -1; 
                return false;
            }
            if (!comm.Connect(serialNumber)) return false;

            // A Bluetooth link is only kept if the license grants Bluetooth PC use for Titan;
            // otherwise it is closed right away and Connect returns false.
            if (multiComm.ActiveConnection == bluetoothCommunication
                && !license.IsLicensed(Types.Titan, Types.BluetoothPc))
            {
                comm.Disconnect();
                return false;
            }
            
            Serial = comm.Serial;
            // Subscribed here and removed in Disconnect, so an unplugged device stops any running
            // measurement and raises ConnectionLost.
            comm.SurpriseRemoved += currentComm_SurpriseRemoved;

            probeStatusMonitor.Connect();
            shoulderBoxButton.Connect();
            titanButtons.Connect();
            // The connection mode is sent before the calibration manager, event receivers and
            // hardware users start talking to the device.
            SetConnectionType(PcConnectionType);
            if (PcConnectionType == PcConnectionType.PcControlled)
                calibrationManager.Connect();

            SetEventReceiver(Events.LowBattery, BatteryLow);
            SetEventReceiver(Events.ReceiveMultipleEvents, MultipleEvents);

            foreach (IHardwareUser hardwareUser in hardwareUsers)
                hardwareUser.Connect(this);

            // ConnectionEstablished is raised last, once every helper is connected.
            NotifyConnected();

            return true;
        }

        public void Disconnect()
        {
            // Exceptions while stopping the probe monitor or the measurement are swallowed, so the
            // rest of the teardown still runs.
            try
            {
                if (Connected)
                {
                    probeStatusMonitor.Stop();
                    if (runningMeasurement != null && runningMeasurement.Running)
                        runningMeasurement.Stop();
                }
            }
            catch (Exception)
            { }

            foreach (IHardwareUser hardwareUser in hardwareUsers)
                hardwareUser.Disconnect(this);
            runningMeasurement = null;

            comm.SurpriseRemoved -= currentComm_SurpriseRemoved;
            // The device is told to leave PC mode only while the link is still up; a failure here
            // is ignored so the transport is still closed.
            if (comm.Connected)
            {
                try
                {
                    SetConnectionType(PcConnectionType.None);
                }
                catch
                { }
            }
            comm.Disconnect();

            calibrationManager.Disconnect();
        }

        public ConnectionType ConnectionType
        {
            get
            {
                // Every active connection other than the USB one is reported as Bluetooth.
                if (!Connected)
                    return ConnectionType.None;
                if (multiComm.ActiveConnection != usbComm)
                    return ConnectionType.Bluetooth;
                return ConnectionType.Usb;
            }
        }

        public string ProductName
        {
            get
            {
                switch (ProductId)
                {
                    case 3:
                        return "Titan";
                    default:
                        // For any pid other than 3 the name comes from the connected device's
                        // product information.
                        return comm.ProductInformation.Product;
                }
            }
        }

        public int ProductId { get; }
        #endregion

        #endregion


        /// <summary>
        /// Only an exact interface type is matched, not a derived one. A class or struct T yields
        /// default(T), which is null for classes, and unmatched interfaces fall through to the base
        /// class. Each call builds a new measurement object bound to this hardware.
        /// </summary>
        public override T CreateMeasurement<T>()
        {

            if (!typeof(T).IsInterface)
                return default(T);

            Type interfaceType = typeof(T);

            if (interfaceType == typeof(IDecayMeasurement))
                return (T)(object)new DecayMeasurement(this);
            if (interfaceType == typeof(IEtfPatulousMeasurement))
                return (T)(object)new EtfPatulousMeasurement(this);
            if (interfaceType == typeof(IEtfPerforatedMeasurement))
                return (T)(object)new EtfPerforatedMeasurement(this);
            if (interfaceType == typeof(ILatencyMeasurement))
                return (T)(object)new LatencyMeasurement(this);
            if (interfaceType == typeof(IReflexMeasurement))
                return (T)(object)new ReflexMeasurement(this);
            if (interfaceType == typeof(ISweptProbeToneMeasurement))
                return (T)(object)new SweptProbeToneMeasurement(this);
            if (interfaceType == typeof(ITympMeasurement))
                return (T)(object)new TympMeasurement(this);
            if (interfaceType == typeof(IManualTympMeasurement))
                return (T)(object)new ManualTympMeasurement(this);
            if (interfaceType == typeof(IWideBandAbsorbanceMeasurement))
                return (T)(object)new Impedance.WBT.WideBandAbsorbanceMeasurement(this);
            if (interfaceType == typeof(IWideBandTympMeasurement))
                return (T)(object)new Impedance.WBT.WideBandTympMeasurement(this);
            if (interfaceType == typeof(IWideBandReflexMeasurement))
                return (T)(object)new Impedance.WBT.WideBandReflexMeasurement(this);
            if (interfaceType == typeof(IABRISMeasurement))
                return (T)(object)new ABRIS.ABRISMeasurement(this);
            if (interfaceType == typeof(IClickMonitorCalibration))
                return (T)(object)new ZALNERO.Titan.Common.TitanHardware.Auxiliary.ClickMonitorCalibration(this);
            if (interfaceType == typeof(ITEOAEMeasurement))
                return (T)(object)new TeoaeMeasurement(this);
            if (interfaceType == typeof(IWideBandCalibration))
                return (T)(object)new WideBandCalibration(this);
            if (interfaceType == typeof(IWideBandCalibration2))
                return (T)(object)new WideBandCalibration2(this);
            if (interfaceType == typeof(IESRTMeasurement))
                return (T)(object)new ESRTMeasurement(this);
            return base.CreateMeasurement<T>();
        }

        /// <summary>
        /// Unlike CreateMeasurement, this returns the shared helper instances made in the
        /// constructor. hardwareSetup serves three interfaces, and IPing and IConnectionState come
        /// from the transport. Anything else is first tried on the transport by GetInterfaceHelper
        /// and then on the base class.
        /// </summary>
        public override T GetInterface<T>()
        {
            if (typeof(T) == typeof(IDeviceSync))
                return (T)(object)deviceSync;
            if (typeof(T) == typeof(IProbeStatusMonitor))
                return (T)(object)probeStatusMonitor;
            if (typeof(T) == typeof(IErrorStatusMonitor))
                return (T)(object)errorStatusMonitor;
            if (typeof(T) == typeof(IShoulderBoxButton))
                return (T)(object)shoulderBoxButton;

            if (typeof(T) == typeof(IMaximalReader))
                return (T)(object)maximalReader;
            if (typeof(T) == typeof(IBluetoothSetup))
                return (T)(object)bluetoothSetup;
            if (typeof(T) == typeof(ITitanButtons))
                return (T)(object)titanButtons;
            if (typeof(T) == typeof(ISetTestEar))
                return (T)(object)setTestEar;
            if (typeof(T) == typeof(ILoggerManager))
                return (T)(object)loggerManager;
            if (typeof(T) == typeof(IDataManagement))
                return (T)(object)dataManager;
            if (typeof(T) == typeof(IHardwareSetup))
                return (T)(object)hardwareSetup;
            if (typeof(T) == typeof(IRealTimeClock))
                return (T)(object)hardwareSetup;
            if (typeof(T) == typeof(IForcedSaving))
                return (T)(object)hardwareSetup;
            if (typeof(T) == typeof(ICalibrationInformation))
                return (T)(object)calibrationInformation;
            if (typeof(T) == typeof(ZALNERO.Common.GeneralHardware.Calibration.ICalibrationData))
                return (T)(object)calibrationData;
            if (typeof(T) == typeof(IBatteryMeter))
                return (T)(object)batteryMeter;
            if (typeof(T) == typeof(IPuretoneTest))
                return (T)(object)pureToneTest;
            if (typeof(T) == typeof(IMicrophoneTest))
                return (T)(object)microphoneTest;
            if (typeof(T) == typeof(IVersionInfo))
                return (T)(object)versionInfo;
            if (typeof(T) == typeof(IProtocolList))
                return (T)(object)protocolList;
            if (typeof(T) == typeof(ILocalSettings))
                return (T)(object)localSettings;
            if (typeof(T) == typeof(IDeviceSpecs))
                return (T)(object)deviceSpecs;
            if (typeof(T) == typeof(IBatteryIndicator))
                return (T)(object)this;
            if (typeof(T) == typeof(IBoot))
                return (T)(object)this;
            if (typeof(T) == typeof(HardwareId))
                return (T)(object)HardwareId.Titan;
            if (typeof(T) == typeof(IPing))
                return (T)(object)comm.GetInterface<IPing>();
            if (typeof(T) == typeof(IConnectionState))
            {
                return (T)(object)comm.GetInterface<IConnectionState>();
            }

            T multicommInterface = CommunicationExtentions.GetInterfaceHelper<T>(comm);

            if (multicommInterface != null)
                return multicommInterface;

            return base.GetInterface<T>();
        }
        
        #region IFileStorage Implementation
        
        /// <summary>
        /// Reports every named feature as unsupported.
        /// </summary>
        public bool GetFeatureSupported(string name)
        {
            return false;
        }
        #region Directory management

        public void DeleteDirectory(int directoryId)
        {
            // Directory id 0 is skipped without sending anything.
            if (directoryId == 0) return;

            var parameters = new Parameters();
            // Request layout: a 16-bit zero followed by the 32-bit directory id.
            parameters.Write((short)0);
            parameters.Write(directoryId);

            SendCommand(Command.DeleteDirectory, ref parameters);
        }

        #endregion

        #region File management

        /// <summary>
        /// File ids 0 and 1 are never deleted, as the comment below gives; a FileNotFound reply is
        /// not an error, so deleting a missing file is silent.
        /// </summary>
        public void DeleteFile(int fileId)
        {
            // Deleting non-existing calibration files may panic the DSP
            if (fileId == 0 || fileId == 1)
                return;

            var parameters = new Parameters();
            parameters.Write((short)0);
            parameters.Write(fileId);

            SendCommand(Command.DeleteFile, ref parameters);
            // The reply overwrites parameters: a 16-bit value is skipped, then the 32-bit file
            // error code is read.
            parameters.ResetPosition();
            parameters.ReadInt16();
            var error = (FileError)parameters.ReadUInt32();
            if (error != FileError.FileNotFound)
                CheckForError(fileId, error);
        }

        /// <summary>
        /// The file is read in blocks of the transport's DataInSize until a reply holds fewer bytes
        /// than asked for. For example, with a block size of 64 and a 150-byte file, the reads
        /// return 64, 64 and 22 bytes, and the 22 ends the loop. When not connected, an empty
        /// stream is returned without sending anything.
        /// </summary>
        public Stream ReadFile(int fileId)
        {
            var resultStream = new MemoryStream();
            var offset = 0;
            var chunkSize = comm.DataInSize;   // How much the device is asked to read at a time.
            var done = !Connected;

            while (!done)
            {
                var parameters = new Parameters();
                parameters.Write((short)0);
                parameters.Write(fileId);
                parameters.Write(offset);
                parameters.Write(chunkSize);

                var currentStreamPosition = resultStream.Position;
                // The device's data is appended to resultStream, so the stream's growth during
                // this call is the byte count of this block.
                SendCommand(Command.ReadFile, ref parameters, resultStream);

                var bytesRead = (int)(resultStream.Position - currentStreamPosition);
                if (bytesRead != chunkSize)
                    done = true;

                offset += bytesRead;

                parameters.ResetPosition();
                parameters.ReadInt16();
                var error = (FileError)parameters.ReadUInt32();
                // Each block's reply is checked, so an error stops the loop with an exception from
                // CheckForError.
                CheckForError(fileId, error);
            }

            // Rewound so the caller reads from the start of the file.
            resultStream.Position = 0;
            return resultStream;
        }

        /// <summary>
        /// Sends the stream in blocks of up to 4096 bytes. The first block creates the file, and
        /// the later blocks overwrite at the running offset. A 10000-byte stream goes as 4096, 4096
        /// and 1808 bytes at offsets 0, 4096 and 8192. The do-while sends one zero-length block for
        /// an empty stream.
        /// </summary>
        public int WriteFile(Stream data, int fileId, FileType type)
        {
            var mode = FileWriteMode.NewFile;
            var bytesLeftToSend = (int)data.Length;
            var streamPosition = 0;
            var sendParameters = new Parameters();

            do
            {
                const int dataLength = 4096;

                var chunkLength = bytesLeftToSend > dataLength ? dataLength : bytesLeftToSend;

                sendParameters.Clear();
                // Request layout: mode, file type and block length as 16-bit values, then file id
                // and byte offset as 32-bit values.
                sendParameters.Write((ushort)mode);
                sendParameters.Write((ushort)type);
                sendParameters.Write((ushort)chunkLength);
                sendParameters.Write(fileId);
                sendParameters.Write(streamPosition);

                SendCommand(Command.WriteFile, ref sendParameters, data, chunkLength);

                sendParameters.ResetPosition();
                sendParameters.ReadInt16();
                var error = (FileError)sendParameters.ReadUInt32();
                CheckForError(fileId, error);
                // The device returns the file id it used, which is sent with the next block and
                // returned at the end, so a new file's id reaches the caller this way.
                fileId = sendParameters.ReadInt32();

                bytesLeftToSend -= chunkLength;
                streamPosition += chunkLength;
                mode = FileWriteMode.OverwriteFile;
            } while (bytesLeftToSend > 0);

            return fileId;
        }

        #endregion

        #endregion

        #region TitanHardware specific

        public DeviceSync Device
        {
            get { return deviceSync; }
        }

        #endregion

        #region IGeneralHardware Members

        #region IBoot Members

        /// <summary>
        /// BootedModuleId is cleared first, so it stays None if the reboot throws. A device with
        /// nothing booted only raises AttemptDspBooted(None).
        /// </summary>
        public void Reset()
        {

            var bootedModuleId = BootedModuleId;
            BootedModuleId = MeasurementGroup.None;
            Boot(bootedModuleId);
        }

        /// <summary>
        /// AttemptDspBooted is raised before the group is checked. It is therefore raised even for
        /// None, which returns without sending, and for unsupported groups, which then throw
        /// NotSupportedException.
        /// </summary>
        public void Boot(MeasurementGroup measurementGroup)
        {
            AttemptDspBooted(measurementGroup);
            var parameters = new Parameters();
            switch (measurementGroup)
            {
                case MeasurementGroup.OAE:
                    parameters.Write((byte)BootProgram.OAE);
                    break;
                case MeasurementGroup.ABRIS:
                    parameters.Write((byte)BootProgram.ABRIS);
                    break;
                case MeasurementGroup.Impedance:
                    parameters.Write((byte)BootProgram.Impedance);
                    break;
                case MeasurementGroup.TEOAE:
                    parameters.Write((byte)BootProgram.TEOAE);
                    break;
                case MeasurementGroup.None:
                    return;
                default:
                    throw new NotSupportedException(
                        "DSP firmware not supported: " + measurementGroup.ToString());
            }
            // Sent through Communication rather than the local SendCommand overloads, so there is
            // no connection check here.
            Communication.SendCommand((ushort)Command.Boot, ref parameters);

            SetModuleParameters(measurementGroup);

            // BootedModuleId is set only after the boot command and the module setup, and the
            // booted actions run after that.
            BootedModuleId = measurementGroup;
            bootedActions.ReportBooted(measurementGroup);
        }

        public MeasurementGroup BootedModuleId { get; private set; }

        public void RegisterDspBooted(MeasurementGroup activeGroup, BootPriority priority, Action action)
        {
            bootedActions.RegisterDspBooted(activeGroup, priority, action);
        }
        #endregion

        bool IGeneralHardware.Connected { get { return Connected; } }
        IMeasurement IGeneralHardware.RunningMeasurement { get { return RunningMeasurement; } }


        // This has to be there or else getInterface is recognized as IGeneralAuxiliary.GetInterface ...
        T IGeneralHardware.GetInterface<T>()
        {
            return GetInterface<T>();
        }
        #endregion

        #region internal methods

        /// <summary>
        /// Static helpers for code that holds its own IStandardCommunication; they map the Events
        /// and Command enums to the raw ushort ids.
        /// </summary>
        internal static void SetEventReceiver(IStandardCommunication comm, Events eventId, NewEventDelegate eventReceiver)
        {
            comm.SetEventReceiver((ushort)eventId, eventReceiver);
        }

        internal static void RemoveEventReceiver(IStandardCommunication comm, Events eventId)
        {
            comm.RemoveEventReceiver((ushort)eventId);
        }

        internal static void SendCommand(IStandardCommunication comm, Command command, ref Parameters parameters)
        {
            if (comm == null || !comm.Connected)
                throw new HardwareNotConnectedException();
            comm.SendCommand((ushort)command, ref parameters);
        }

        /// <summary>
        /// Unpacks the FAT/DOS timestamp layout. The low 16 bits hold the date: year-1980 in 7
        /// bits, month in 4 and day in 5. The high 16 bits hold the time: hour in 5 bits, minute in
        /// 6 and seconds/2 in 5. Date bits of 20591 (year 40, month 3, day 15) with time bits of
        /// 21450 (10, 30, 10) give 2020-03-15 10:30:20. A zero month or day, as in a raw value of
        /// 0, returns DateTime(0).
        /// </summary>
        internal static DateTime ReadRawDate(uint rawDate)
        {
            var datePart = rawDate & 0xffff;
            var timePart = (int)(rawDate >> 16);
            var year = ((int)datePart >> 9) + 1980;
            var month = ((int)datePart >> 5) & 0x0f;
            var day = (int)datePart & 0x1f;
            var hour = timePart >> 11;
            var minute = (timePart >> 5) & 0x3f;
            var second = (timePart & 0x1f) * 2;

            return year == 0 || month == 0 || day == 0
                       ? new DateTime(0)
                       : new DateTime(year, month, day, hour, minute, second);
        }

        /// <summary>
        /// Packs the same layout as ReadRawDate. Seconds are halved, so 10:30:21 is stored as 10
        /// and reads back as 10:30:20.
        /// </summary>
        internal static uint WriteRawDate(DateTime dateTime)
        {
            return (0 + (((uint)(dateTime.Year - 1980) << 9) + ((uint)dateTime.Month << 5) + (uint)dateTime.Day)) +
                    ((uint)dateTime.Hour << (16 + 11)) +
                    ((uint)dateTime.Minute << (16 + 5)) +
                    ((uint)dateTime.Second / 2 << 16);
        }

        internal void SetEventReceiver(Events eventId, NewEventDelegate eventReceiver)
        {
            comm.SetEventReceiver((ushort)eventId, eventReceiver);
        }

        internal void RemoveEventReceiver(Events eventId)
        {
            comm.RemoveEventReceiver((ushort)eventId);
        }

        /// <summary>
        /// For a transport whose HardwareTypeId contains "BT" and has lost its link, the whole
        /// hardware is disconnected and the call returns with no data instead of throwing. Other
        /// transports throw when disconnected.
        /// </summary>
        internal void SendCommand(Command command, ref Parameters parameters, Stream receiveData)
        {
            if (comm == null || (!comm.Connected && !comm.HardwareTypeId.Contains("BT")))
                throw new HardwareNotConnectedException();
            else if (comm.HardwareTypeId.Contains("BT") && !comm.Connected)
            {
                Disconnect();
                return;
            }
            comm.SendCommand((ushort)command, ref parameters, receiveData);
        }

        internal void SendCommand(Command command, ref Parameters parameters, Stream sendData, int dataLength)
        {
            if (comm == null || !comm.Connected)
                throw new HardwareNotConnectedException();
            comm.SendCommand((ushort)command, ref parameters, sendData, dataLength);
        }

        internal static Stream ConvertImage(System.Drawing.Image originalImage, System.Drawing.Point[] points)
        {
            // The target is always a 70x90 16-bit RGB565 bitmap, filled white so areas the picture
            // does not cover stay white.
            var emptyImage = new System.Drawing.Bitmap(70, 90, System.Drawing.Imaging.PixelFormat.Format16bppRgb565);
            using (var g = System.Drawing.Graphics.FromImage(emptyImage))
            {
                var destRect = new System.Drawing.Rectangle(0, 0, emptyImage.Width, emptyImage.Height);
                g.FillRectangle(System.Drawing.Brushes.White, destRect);
                if (originalImage != null)
                {
                    // The picture is scaled to fit while keeping its aspect ratio and is placed at
                    // the top-left. A 140x90 source gives ratios 2 and 1 and a slope of 2, so it
                    // is drawn 70x45; a 70x180 source gives a slope of 0.5 and is drawn 35x90.
                    var widthRatio = (double)originalImage.Width / emptyImage.Width;
                    var heightRatio = (double)originalImage.Height / emptyImage.Height;
                    var slope = widthRatio / heightRatio;

                    if (slope < 1.0)
                        destRect.Width = (int)(destRect.Width * slope);
                    else
                        destRect.Height = (int)(destRect.Height / slope);

                    g.DrawImage(originalImage, destRect);
                }
            }

            // Because... reasons... (It doesn't show up if you send it raw-rotated)
            emptyImage.RotateFlip(System.Drawing.RotateFlipType.RotateNoneFlipX);
            // The bitmap is written as a BMP, and the point bytes are appended right after it.
            var result = new MemoryStream();
            emptyImage.Save(result, System.Drawing.Imaging.ImageFormat.Bmp);

            for (var i = 0; i < points.Length; ++i)
            {
                // Hardware expects coordinates as fractions from 0 - 255
                var pointData = new byte[] { (byte)points[i].X, (byte)points[i].Y };
                // Each point adds two bytes, X then Y, with no count or separator.
                result.Write(pointData, 0, pointData.Length);
            }

            result.Position = 0;
            return result;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Raised by the transport when the device disappears. A DeviceNotFoundException from
        /// stopping the measurement is expected here and ignored before ConnectionLost is raised.
        /// </summary>
        void currentComm_SurpriseRemoved()
        {
            if (runningMeasurement != null)
            {
                try
                {
                    runningMeasurement.Stop();
                }
                catch (DeviceNotFoundException)
                { }
            }
            runningMeasurement = null;
            ConnectionLost();
        }

        /// <summary>
        /// Maps the device's file error code to an exception: OutOfRange becomes
        /// EndOfStreamException, FileNotFound becomes FileNotFoundException, DiskIsFull becomes
        /// OverflowException, and any other non-zero code becomes HardwareErrorException carrying
        /// the raw value.
        /// </summary>
        static void CheckForError(int fileId, FileError error)
        {
            switch (error)
            {
                case FileError.NoError:
                    return;
                case FileError.OutOfRange:
                    throw new EndOfStreamException("End of file reached.");
                case FileError.FileNotFound:
                    throw new FileNotFoundException(string.Format("File {0} not found on hardware.", fileId));
                case FileError.DiskIsFull:
                    throw new OverflowException("Not enough space on hardware.");
                default:
                    throw new HardwareErrorException((int)error);
            }
        }

        void SetConnectionType(PcConnectionType connectionType)
        {
            var parameters = new Parameters();
            parameters.Write((ushort)connectionType);

            // The 2000 ms wait covers the mode change. For PcControlled, the extra-time overload
            // also sets and clears the same wait.
            comm.TimeoutHandler = handle => handle.WaitOne(2000);
            SendCommand(Command.SetPCConnection, ref parameters, connectionType == PcConnectionType.PcControlled);
            comm.TimeoutHandler = null;
        }

        /// <summary>
        /// Catches events nobody registered for. Their parameters are cleared, and the result is
        /// true only when bit 0x1000 of the id is set: 0x1005 gives true, 0x0005 gives false.
        /// </summary>
        static bool UnknownEvent(ushort command, ref Parameters parameters, Stream data, int dataLength)
        {
            parameters.Clear();
            return (command & 4096) != 0;
        }

        /// <summary>
        /// The data holds back-to-back 32-byte event records. A dataLength of 100 gives three
        /// records, and the last 4 bytes are not read.
        /// </summary>
        void MultipleEvents(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            const int eventSize = 32;
            var buffer = new byte[eventSize];
            for(var eventCount = dataLength; eventCount >= eventSize; eventCount -= eventSize)
            {
                data.Read(buffer, 0, eventSize);

                var parametersInner = new Parameters();
                parametersInner.CopyFrom(buffer, sizeof(ushort));
                
                // The first two bytes of each record are the event id, read in machine byte order.
                // The record is then sent to whatever receiver is registered for that id, and ids
                // with no receiver are skipped.
                var eventId = BitConverter.ToUInt16(buffer, 0);
                var eventReceiver = comm.GetEventReicever(eventId);
                eventReceiver?.Invoke(eventId, parametersInner, null, 0);
            }
        }

        /// <summary>
        /// A low-battery event from the device is reported as ExternalRequestedShutdown.
        /// </summary>
        void BatteryLow(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            BatteryStatusChanged(BatteryStatus.ExternalRequestedShutdown);
        }

        /// <summary>
        /// Only the Impedance program needs this step. Any exception while reading the setup or
        /// sending the result is swallowed, so a failure here does not stop Boot.
        /// </summary>
        void SetModuleParameters(MeasurementGroup measurementGroup)
        {
            if (measurementGroup != MeasurementGroup.Impedance)
                return;

            try
            {
                var parameters = new Parameters();

                var stream = new MemoryStream();
                SendCommand(Command.GetSetup, ref parameters, stream);

                stream.Position = 0;
                var reader = new BinaryReader(stream);
                // The reads follow the device's setup record field by field; skipped fields must
                // still be read so later fields land at the right offset.
                reader.ReadByte(); // Stim level
                reader.ReadByte(); // Stim level
                reader.ReadByte(); // Stim level
                reader.ReadByte(); // Stim level
                reader.ReadInt16(); // Init Voltage
                reader.ReadInt16(); // RampRate
                reader.ReadByte(); // Nominal Width
                var externalVOffset = reader.ReadByte(); // Offset
                reader.ReadBytes(6); // Idle
                reader.ReadInt32(); // Frequency
                var toneBurst = reader.ReadInt32(); // Tone burst period (ms)
                var earLeftRight = reader.ReadByte(); // Ear
                var startPhase = reader.ReadByte(); // Start phase

                parameters = new Parameters();
                // Sends (offset − start phase) × 100 as a 16-bit value. Offset 12 and phase 2 give
                // 1000, and offset 1 and phase 3 give −200.
                parameters.Write<short>((short)((externalVOffset - startPhase) * 100));
                Communication.SendCommand((ushort)Command.SetModParameters, ref parameters);
            }
            catch (Exception)
            { }
        }

        void NotifyConnected()
        {
            ConnectionEstablished();
        }

        #endregion

        #region IConnectable Members

        /// <summary>
        /// Each event starts with an empty handler, so raising it never needs a null check.
        /// </summary>
        public event ConnectionLostDelegate ConnectionLost = () => {};

        #endregion

        #region IBoot Members

        public event Action DspReset = () => {};

        public event Action<MeasurementGroup> AttemptDspBooted = (a) => {};

        #endregion

        #region ICommunicationControl Members

        public event CommunicationChangedDelegate CommunicationChangedDelegate = (a) => { };

        public event ConnectionEstablishedDelegate ConnectionEstablished = () => { };

        #endregion



        #region IBatteryIndicator Members

        public event BatteryStatusChangedDelegate BatteryStatusChanged = (a) => {};
        public event BatteryLevelChangedDelegate BatteryLevelChanged = (a) => {};
        /// <summary>
        /// Level and Status throw NotSupportedException; battery changes are only pushed through
        /// BatteryStatusChanged.
        /// </summary>
        public int Level => throw new NotSupportedException();
        public BatteryStatus Status => throw new NotSupportedException();

        #endregion
    }
}
