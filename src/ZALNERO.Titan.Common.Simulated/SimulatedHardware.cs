using System;
using System.Collections.Generic;
using System.IO;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.Common.GeneralHardware.HardwareCalibration;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralHardware.Impedance.WBT;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Common.StandardCommunication.Tools;
using ZALNERO.Titan.Common.Simulation.WBT;
using ZALNERO.Titan.Common.TitanHardware;
using ZALNERO.Titan.Common.TitanHardware.Calibration;
using ZALNERO.Titan.Common.TitanHardware.Impedance;
using ZALNERO.Titan.Common.TitanHardware.Simulation.Impedance;
using ZALNERO.Titan.Common.TitanHardware.Sync;
using ZALNERO.Common.Logic.Tools.IO;

namespace ZALNERO.Titan.Common.Simulated
{
    using Impedance = ZALNERO.Common.GeneralHardware.Impedance;
    using ABRIS = ZALNERO.Common.GeneralHardware.ABRIS;
    using OAE = ZALNERO.Common.GeneralHardware.OAE;
    using TEOAE = ZALNERO.Common.GeneralHardware.TEOAE;
    using DecayMeasurement = ZALNERO.Titan.Common.TitanHardware.Simulation.Impedance.DecayMeasurement;
    using ManualTympMeasurement = ZALNERO.Titan.Common.TitanHardware.Simulation.Impedance.ManualTympMeasurement;
    using ProbeStatusMonitor = ZALNERO.Titan.Common.TitanHardware.Simulation.Impedance.ProbeStatusMonitor;
    using SweptProbeToneMeasurement = ZALNERO.Titan.Common.TitanHardware.Simulation.Impedance.SweptProbeToneMeasurement;
    using TympMeasurement = ZALNERO.Titan.Common.TitanHardware.Simulation.Impedance.TympMeasurement;
    /// <summary>
    /// Handles simulated hardware that outputs normal data simulating
    /// a patient measured with ideal measurement equipment.
    /// </summary>
    internal class SimulatedHardware : GenericHardware, IGeneralHardware, ICommunicationControl, IFileStorage, IBoot
    {
        /// <summary>
        /// Kept for RegisterDspBooted; Boot here only records the group.
        /// </summary>
        private readonly Seldavex.Common.HardwareTools.Auxillary.BootedActions bootedActions = new Seldavex.Common.HardwareTools.Auxillary.BootedActions();
        public event Action DspReset = () => { };
        public event Action<MeasurementGroup> AttemptDspBooted = module => { };

        private readonly string dataDirectory;

        private readonly CalibrationInformation calibrationInformation;

        private readonly HardwareSetup hardwareSetup;

        private readonly ProbeStatusMonitor probeStatusMonitor;

        private readonly SetTestEar setTestEar;

        private readonly IDeviceSpecs deviceSpecs;

        private bool connected;
        /// <summary>
        /// -1 until the first successful Connect, which always sets it to 1.
        /// </summary>
        private long serial = -1;

        public SimulatedHardware()
        {
            comm = new SimulatedCommunication("Titan");
            dataDirectory = TitanHwCreator.DataPath + @"SimulatedHardwareData\";
            calibrationInformation = new CalibrationInformation(this);
            hardwareSetup = new HardwareSetup(null);
            Device = new DeviceSync(this, new TitanPatientLoadSaveStrategy(this), new TitanProtocolLoadSaveStrategy(this));
            probeStatusMonitor = new ProbeStatusMonitor(this);
            setTestEar = new SetTestEar(this);
            deviceSpecs = new DeviceSpecs(this);
            license = new SimulatedLicense();
        }

        /// <summary>
        /// Reference to device sync interface.
        /// </summary>
        public DeviceSync Device { get; }

        #region Implementation of IGeneralHardware

        /// <summary>
        /// List of serials with a hardware connected.
        /// </summary>
        public IList<long> DetectedHardware
        {
            get
            {
                //Return deterministic result needed when running in Hardware setup simulator
                return new[] { 1L };
            }
        }

        /// <summary>
        /// Serial of Connceted hardware.
        /// </summary>
        public long Serial
        {
            get
            {
                if (!connected)
                {
                    throw new HardwareNotConnectedException();
                }
                return serial;
            }
        }

        /// <summary>
        /// To connect to one of the hardwares in <see cref="IGeneralHardware.DetectedHardware"/>.
        /// When connecting to a hardware that is not on of the detected the address must equal
        /// the product id.
        /// </summary>
        /// <param name="serialNumber">Serial of the hardware.
        /// If set to '0', the device will connect to the first serial that is found.</param>
        /// <returns>True if successfull.</returns>
        public bool Connect(long serialNumber)
        {
            // When already connected, a repeat connect succeeds only for 0 or the current serial;
            // any other serial returns false without disconnecting.
            if (connected)
            {
                if (serialNumber == 0 || serial == serialNumber)
                {
                    comm.Connect(serialNumber);
                    connected = true;
                    return true;
                }

                return false;
            }

            // 0 and -1 are taken as "any device" and both connect to serial 1.
            if (serialNumber == 1 || serialNumber == 0 || serialNumber == -1)
            {
                serial = 1;
                comm.Connect(serial);
                connected = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Disconnects from the connected hardware.
        /// </summary>
        public void Disconnect()
        {
            probeStatusMonitor.Stop();
            connected = false;
            comm.Disconnect();
        }


        /// <summary>
        /// Connection type.
        /// </summary>
        public ConnectionType ConnectionType
        {
            get
            {
                return ConnectionType.USB;
            }
        }

        /// <summary>
        /// Get product Name.
        /// </summary>
        public string ProductName
        {
            get
            {
                return "Simulation";
            }
        }

        /// <summary>
        /// Get product id.
        /// </summary>
        public int ProductId
        {
            get;
        }

        /// <summary>
        /// To create a new object that implements one of the measurement <see cref="GetInterface{T}"/>.
        /// </summary>
        /// <typeparam name="T">The interface of the measurement.</typeparam>
        /// <returns>The created object.</returns>
        public override T CreateMeasurement<T>()
        {
            // Non-interface types return null; interfaces not listed here fall through to the base
            // implementation.
            if (!typeof(T).IsInterface)
            {
                return default;
            }

            if (typeof(T) == typeof(IDecayMeasurement))
            {
                return (T)(object)new DecayMeasurement(this);
            }
            else if (typeof(T) == typeof(IEtfPatulousMeasurement))
            {
                return (T)(object)new EtfPatulousMeasurement(this);
            }
            else if (typeof(T) == typeof(IEtfPerforatedMeasurement))
            {
                return (T)(object)new EtfPerforatedMeasurement(this);
            }
            else if (typeof(T) == typeof(ILatencyMeasurement))
            {
                return (T)(object)new LatencyMeasurement(this);
            }
            else if (typeof(T) == typeof(IReflexMeasurement))
            {
                return (T)(object)new ReflexMeasurement(this);
            }
            else if (typeof(T) == typeof(ISweptProbeToneMeasurement))
            {
                return (T)(object)new SweptProbeToneMeasurement(this);
            }
            else if (typeof(T) == typeof(ITympMeasurement))
            {
                return (T)(object)new TympMeasurement(this);
            }
            else if (typeof(T) == typeof(Impedance.IManualTympMeasurement))
            {
                return (T)(object)new ManualTympMeasurement(this);
            }
            else if (typeof(T) == typeof(IWideBandAbsorbanceMeasurement))
            {
                return (T)(object)new WideBandAbsorbanceMeasurement(this);
            }
            else if (typeof(T) == typeof(IWideBandTympMeasurement))
            {
                return (T)(object)new WideBandTympMeasurement(this);
            }
            else if (typeof(T) == typeof(IWideBandReflexMeasurement))
            {
                return (T)(object)new WideBandReflexMeasurement(this);
            }
            else if (typeof(T) == typeof(IESRTMeasurement))
            {
                return (T)(object)new ESRTMeasurement(this);
            }
            else if (typeof(T) == typeof(ABRIS.IABRISMeasurement))
            {
                return (T)(object)new ABRISMeasurement(this);
            }
            else if (typeof(T) == typeof(OAE.IDpGramMeasurement))
            {
                return (T)(object)new TitanHardware.Simulation.DPOAE.DpGramMeasurement(this);
            }
            else if (typeof(T) == typeof(OAE.IDpIoMeasurement))
            {
                return (T)(object)new TitanHardware.Simulation.DPOAE.DpIoMeasurement(this);
            }
            else if (typeof(T) == typeof(TEOAE.ITEOAEMeasurement))
            {
                return (T)(object)new TitanHardware.Simulation.TEOAE.TeoaeMeasurement(this);
            }

            return base.CreateMeasurement<T>();
        }

        /// <summary>
        /// The instrument's own measurement of the interface (MeasurementBase writes and reads the
        /// setups kept on the instrument with it).
        /// </summary>
        public T CreateRealMeasurement<T>()
        {
            return TitanHwCreator.CreateHardware().CreateMeasurement<T>();
        }

        /// <summary>
        /// To get a interface pointer to a feature object.
        /// </summary>
        /// <typeparam name="T">Feature interface.</typeparam>
        /// <returns>Feature pointer.</returns>
        public override T GetInterface<T>()
        {
            if (typeof(T) == typeof(IDeviceSync))
            {
                return (T)(object)Device;
            }
            else if (typeof(T) == typeof(IProbeStatusMonitor))
            {
                return (T)(object)probeStatusMonitor;
            }
            else if (typeof(T) == typeof(IDeviceSpecs))
            {
                return (T)(object)this.deviceSpecs;
            }
            else if (typeof(T) == typeof(ISetTestEar))
            {
                return (T)(object)setTestEar;
            }
            else if (typeof(T) == typeof(ICalibrationInformation))
            {
                return (T)(object)this.calibrationInformation;
            }
            else if (typeof(T) == typeof(IHardwareSetup))
            {
                return (T)(object)this.hardwareSetup;
            }
            else if (typeof(T) == typeof(IBoot))
            {
                return (T)(object)this;
            }
            else if (typeof(T) == typeof(HardwareId))
            {
                return (T)(object)HardwareId.HardwareIdFull;
            }

            return base.GetInterface<T>();
        }

        /// <summary>
        /// Is a feature supported.
        /// </summary>
        public bool GetFeatureSupported(string name)
        {
            // Every feature is reported as supported.
            return true;
        }

        /// <summary>
        /// Connection has been lost.
        /// </summary>
        public event ConnectionLostDelegate ConnectionLost;

        /// <summary>
        /// Delete a directory i SD-card.
        /// </summary>
        /// <param name="directoryId">Directory id received when creating directory.</param>
        public void DeleteDirectory(int directoryId)
        {
            // The upper 16 bits of an id select the folder; e.g. 0x00030000 is folder 3, which is
            // CLI00001.
            int folderId = directoryId >> 16;

            string directoryName = GetDirectoryName(folderId);

            if (Directory.Exists(directoryName))
            {
                Directory.Delete(directoryName, true);
            }
        }

        /// <summary>
        /// Delete a file i SD-card.
        /// </summary>
        /// <param name="fileId">File id received when creating file.</param>
        public void DeleteFile(int fileId)
        {
            // Id 0 means no file, so nothing is deleted.
            if (fileId == 0)
            {
                return;
            }

            int fileIdLow = fileId & 0xffff;
            int folderId = fileId >> 16;

            string fullFileName = GetFileName(folderId, fileIdLow);

            if (File.Exists(fullFileName))
            {
                File.Delete(fullFileName);
            }
        }

        /// <summary>
        /// Read a file from SD-card.
        /// </summary>
        /// <param name="fileId">File id received when writind file.</param>
        /// <returns>Stream containg see-card data.</returns>
        public Stream ReadFile(int fileId)
        {
            // A missing file yields an empty stream, not an exception; the caller owns and
            // disposes the returned stream.
            int fileIdLow = fileId & 0xffff;
            int folderId = fileId >> 16;

            var fullFileName = GetFileName(folderId, fileIdLow);

            var outputStream = new MemoryStream();
            if (File.Exists(fullFileName))
            {
                var inputStream = new FileStream(fullFileName, FileMode.Open, FileAccess.Read);
                StreamTools.Copy(inputStream, outputStream);
                inputStream.Close();
                outputStream.Position = 0;
            }

            return outputStream;
        }

        /// <summary>
        /// Write data to a file in SD-card.
        /// </summary>
        /// <param name="data">Data to write.</param>
        /// <param name="fileId">Old file id to overwrite. 0 for new file.</param>
        /// <param name="type">If <see cref="FileType.Patient"/>
        /// the file will be written to a new patient folder (that must not exist). 
        /// if <see cref="FileType.Protocol"/> then the
        /// file will be written to the protocol folder.
        /// if <see cref="FileType.Image"/> then the
        /// file will be written to the protocol folder.</param>
        /// <returns>The file id (used to patch-up pointers and for reading).</returns>
        public int WriteFile(Stream data, int fileId, FileType type)
        {
            string fullFileName;
            int fileIdLow;
            int folderId;

            // Id 0 creates a new file whose id is chosen here; otherwise the file at the given id
            // is overwritten.
            if (fileId == 0)
            {
                switch (type)
                {
                    case FileType.Patient:
                        // Folder ids 0 and 1 are the root and protocol folders, so patient folders
                        // start at 2; the loop takes the first free one.
                        folderId = 1;
                        string directoryName;
                        do
                        {
                            directoryName = GetDirectoryName(++folderId);
                        }
                        while (Directory.Exists(directoryName));

                        Directory.CreateDirectory(directoryName);
                        // An empty SESSION.BIN is created next to the client file written below.
                        fullFileName = directoryName + GetFileNameClient(1);
                        var sessionFile = new FileStream(fullFileName, FileMode.OpenOrCreate, FileAccess.Write);
                        sessionFile.Close();

                        // The data itself goes to CLIENT.BIN, file id 0 in the new folder; e.g.
                        // folder 2 gives id 0x20000.
                        fullFileName = GetFileName(folderId, 0);
                        fileId = folderId << 16;
                        break;
                    case FileType.Protocol:
                        // Protocols go in folder 1 with the high bit of the low word clear; the
                        // first free PRO file from 1 upwards is taken, e.g. id 0x10001 is
                        // PRO00001.BIN.
                        fileId = 0x10000;
                        directoryName = GetDirectoryName(1);
                        if (!Directory.Exists(directoryName))
                        {
                            Directory.CreateDirectory(directoryName);
                        }

                        do
                        {
                            fullFileName = GetFileName(1, ++fileId & 0xffff);
                        }
                        while (File.Exists(fullFileName));

                        break;
                    case FileType.Image:
                        // Images use folder 1 with bit 0x8000 set, so GetFileName maps them to IMG
                        // files; e.g. 0x18001 becomes IMG00001.BMP.
                        fileId = 0x18000;
                        directoryName = GetDirectoryName(1);
                        if (!Directory.Exists(directoryName))
                        {
                            Directory.CreateDirectory(directoryName);
                        }

                        do
                        {
                            fullFileName = GetFileName(1, ++fileId);
                        }
                        while (File.Exists(fullFileName));

                        break;
                    default:
                        throw new ArgumentException("Cannot create new data files");
                }
            }
            else
            {
                fileIdLow = fileId & 0xffff;
                folderId = fileId >> 16;
                fullFileName = GetFileName(folderId, fileIdLow);
                // Only the root folder is created here; an existing id pointing into a missing
                // patient or protocol folder makes the FileStream below throw.
                string directoryName = GetDirectoryName(0);
                if (!Directory.Exists(directoryName))
                {
                    Directory.CreateDirectory(directoryName);
                }
            }

            // FileMode.Create truncates any existing file.
            var outputStream = new FileStream(fullFileName, FileMode.Create, FileAccess.Write);
            StreamTools.Copy(data, outputStream);
            outputStream.Close();

            return fileId;
        }

        /// <summary>
        /// Reset current application. The connection will be lost.
        /// </summary>
        public void Reset()
        {
        }

        /// <summary>
        /// Boot DSP with specific application.
        /// </summary>
        public void Boot(MeasurementGroup measurementGroup)
        {
            BootedModuleId = measurementGroup;
        }
        public MeasurementGroup BootedModuleId
        {
            get;
            private set;
        }                                                                                     

        /// <summary>
        /// For initializing the dsp out of the measurement module.
        /// </summary>
        /// <param name="activeGroup">The measurement module for which the dsp should be booted.</param>
        /// <param name="priority">Priority of the registration.</param>
        /// <param name="action">Functionality to execute when the dsp is booted.</param>
        public void RegisterDspBooted(MeasurementGroup activeGroup, BootPriority priority, Action action)
        {
            bootedActions.RegisterDspBooted(activeGroup, priority, action);
        }

        #endregion

        #region Implementation of IGeneralHardware

        bool IGeneralHardware.Connected
        {
            get { return this.Connected; }
        }

        IMeasurement IGeneralHardware.RunningMeasurement
        {
            get { return this.RunningMeasurement; }
        }

        T IGeneralHardware.GetInterface<T>()
        {
            return GetInterface<T>();
        }

        #endregion

        #region Utility

        /// <summary>
        /// Names inside a patient folder: 0 is the client file, 1 the session file, others are
        /// numbered, e.g. 7 is FIL00007.BIN.
        /// </summary>
        private static string GetFileNameClient(int fileId)
        {
            switch (fileId)
            {
                case 0:
                    return "CLIENT.BIN";
                case 1:
                    return "SESSION.BIN";
                default:
                    return String.Format("FIL{0:00000}.BIN", fileId);
            }
        }

        /// <summary>
        /// Root-folder ids outside this table throw ArgumentException.
        /// </summary>
        private static string GetFileNameRoot(int fileId)
        {
            switch (fileId)
            {
                case 1:
                    return "INDEX.BIN";
                case 2:
                    return "PROTOCOL.BIN";
                case 3:
                    return "NOTUSED.BIN";
                case 4:
                    return "R.BIN";
                case 5:
                    return "L.BIN";
                case 8:
                    return "IMAGE.BIN";
                default:
                    throw new ArgumentException("Invalid file id: " + fileId);
            }
        }

        private string GetDirectoryName(int directoryId)
        {
            switch (directoryId)
            {
                case 0:
                    return dataDirectory;
                case 1:
                    return dataDirectory + @"Protocol\";
                default:
                    // Patient folder numbers are offset by 2, so folder id 2 maps to CLI00000.
                    return String.Format(@"{0}CLI{1:00000}\", dataDirectory, directoryId - 2);
            }
        }

        private string GetFileName(int directoryId, int lowerFileId)
        {
            var directoryName = GetDirectoryName(directoryId);
            switch (directoryId)
            {
                case 0:
                    return directoryName + GetFileNameRoot(lowerFileId);
                case 1:
                    // Bit 0x8000 of the low id separates images from protocols in the shared
                    // protocol folder.
                    if ((lowerFileId & 0x8000) == 0)
                    {
                        return String.Format(@"{0}PRO{1:00000}.BIN", directoryName, lowerFileId);
                    }
                    else
                    {
                        return String.Format(@"{0}IMG{1:00000}.BMP", directoryName, lowerFileId & 0x7fff);
                    }
                default:
                    return directoryName + GetFileNameClient(lowerFileId);
            }
        }

        /// <summary>
        /// Get/Set the current communication for the device.
        /// </summary>
        IStandardCommunication ZALNERO.Common.StandardCommunication.ICommunicationControl.Communication
        {
            get
            {
                return null;
            }

            set
            {
                throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// Event handler called whenever the communication is changed.
        /// </summary>
        new public event CommunicationChangedDelegate CommunicationChangedDelegate = aside => { };

        /// <summary>
        /// Handle connection establishment.
        /// </summary>
        new public event ZALNERO.Common.StandardCommunication.ConnectionEstablishedDelegate ConnectionEstablished = () => { };

        #endregion
    }
}
