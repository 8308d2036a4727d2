/*
 * Base for Titan hardware objects. It owns the communication link, calibration manager, LED
 * control, save-display, serial number and license list, and builds one measurement factory per
 * test family. GetInterface hands out services and CreateMeasurement builds new measurements. Both
 * try exact interface types first, then route by the requested type's namespace to the ABRIS,
 * impedance, TEOAE or OAE factory. RunningMeasurement uses a lock on this object to keep a
 * still-running measurement from being replaced.
 */
using System;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.ABRIS.Calibration;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware.Common.Calibration;
using ZALNERO.Common.GeneralHardware.HardwareCalibration;
using ZALNERO.Common.GeneralHardware.Impedance.Calibration;
using ZALNERO.Common.GeneralHardware.OAE.Calibration;
using ZALNERO.Common.License;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Titan.Common.TitanHardware.Auxiliary;
using ZALNERO.Titan.Common.TitanHardware.Calibration;
using ILicense = ZALNERO.Common.License.ILicense;

namespace ZALNERO.Titan.Common.TitanHardware
{
    internal abstract class GenericHardware : IHardware
    {
        protected IStandardCommunication comm;
        protected IMeasurement runningMeasurement;
        protected readonly CalibrationManager calibrationManager;
        protected readonly LedControl ledControl;
        protected readonly SaveDisplay saveDisplay;
        protected ILicense license;
        private readonly ILicenseList licenseList = new LicenseList();
        private readonly ISerialNumber serialNumber;

        private readonly IMeasurementFactory abrisFactory;
        private readonly IMeasurementFactory impedanceFactory;
        private readonly IMeasurementFactory oaeFactory;
        private readonly IMeasurementFactory teoaeFactory;
        
        public GenericHardware()
        {
            this.abrisFactory = new ABRIS.MeasurementFactory(this);
            this.impedanceFactory = new Impedance.MeasurementFactory(this);
            this.oaeFactory = new Oae.MeasurementFactory(this);
            this.teoaeFactory = new TEOAE.MeasurementFactory(this);

            this.calibrationManager = new CalibrationManager(this);
            this.ledControl = new LedControl(this);
            this.saveDisplay = new SaveDisplay(this);
            this.serialNumber = new SerialNumber(this);            
        }

        public virtual T GetInterface<T>()
        {
            // Exact interface matches are tested before the namespace-prefix routing, so a type
            // listed here is never handed to a factory, even if its full name starts with a
            // factory prefix.
            Type type = typeof(T);

            if (type == typeof(ICalibrationManager))
                return (T)(object)calibrationManager;

            if (type == typeof(ILedControl))
                return (T)(object)ledControl;

            if (type == typeof(ICalibrationSetup))
                return (T)(object)calibrationManager.CalibrationSetup;

            if (type == typeof(IImpedanceSetup))
                return (T)(object)calibrationManager.CalibrationSetup.ImpedanceSetup;

            if (type == typeof(IAbrisSetup))
                return (T)(object)calibrationManager.CalibrationSetup.AbrisSetup;

            if (type == typeof(IDpoaeSetup))
                return (T)(object)calibrationManager.CalibrationSetup.DpoaeSetup;

            // Probe/shoulder-box status is served by the same CalibrationSetup object returned for
            // ICalibrationSetup.
            if (type == typeof (IProbeShoulderBoxStatus))
                return (T)(object)calibrationManager.CalibrationSetup;

            if (type == typeof(ISaveDisplay))
                return (T)(object)saveDisplay;

            // Returns the protected license field, which is null until something assigns it.
            if (type == typeof(ILicense))
                return (T)license;

            if (type == typeof(ILicenseList))
                return (T)licenseList;

            if (typeof(T) == typeof(ISerialNumber))
                return (T)serialNumber;

            string fullName = type.FullName;
            // Full name is null for types such as generic parameters; such requests get default(T)
            // instead of reaching the prefix tests.
            if (fullName == null)
                return default(T);

            // Prefixes are compared against the full name, so nested namespaces below ABRIS also
            // go to the ABRIS factory. The TEOAE and OAE prefixes do not overlap because the
            // segment after GeneralHardware differs.
            if (fullName.StartsWith("ZALNERO.Common.GeneralHardware.ABRIS"))
                return abrisFactory.GetInterface<T>();

            if (fullName.StartsWith("ZALNERO.Common.GeneralHardware.Impedance"))
                return impedanceFactory.GetInterface<T>();

            // TEOAE interfaces are served by the TEOAE factory, as in CreateMeasurement.
            if (fullName.StartsWith("ZALNERO.Common.GeneralHardware.TEOAE"))
                return teoaeFactory.GetInterface<T>();

            if (fullName.StartsWith("ZALNERO.Common.GeneralHardware.OAE"))
                return oaeFactory.GetInterface<T>();

            // Unknown types give default(T), which is null for interface types, rather than an
            // exception.
            return default(T);
        }

        public virtual T CreateMeasurement<T>()
        {
            Type type = typeof(T);


            // Calibration and test objects are built fresh on every call, unlike GetInterface,
            // which hands out shared instances.
            if (type == typeof (IOutputCalibration))
                return (T) (object)new OutputCalibration(this);

            if (type == typeof (IPressureCalibration))
                return (T) (object) new PressureCalibration(this);

            if (type == typeof (IVolumeCalibration))
                return (T) (object) new VolumeCalibration(this);

            if (type == typeof(IVolumeTest))
                return (T)(object)new VolumeTest(this);

            if (type == typeof(IPressureTest))
                return (T)(object)new PressureTest(this);

            // Everything else goes to the factory picked by namespace prefix; with no matching
            // factory the result is default(T).
            IMeasurementFactory factory = GetFactory(type.FullName);

            if(factory != null)
                return factory.CreateMeasurement<T>();

            return default(T);
        }

        public IStandardCommunication Communication
        {
            get { return comm; }
            set { comm = value; }
        }

        public bool Connected
        {
            get
            {
                // With no link assigned, the hardware is reported as disconnected instead of
                // throwing.
                if (comm == null) return false;
                return comm.Connected;
            }
        }        

        public IMeasurement RunningMeasurement
        {
            get
            {
                lock (this)
                {
                    // A finished measurement stays stored but reads as null here, so callers see
                    // only one that is still running.
                    if (runningMeasurement != null && runningMeasurement.Running)
                        return runningMeasurement;

                    return null;
                }
            }
            set
            {
                lock (this)
                {
                    // Replacing is refused only while the stored measurement runs; a finished one
                    // or null may be overwritten, including with null.
                    if (runningMeasurement != null && runningMeasurement.Running)
                        throw new MeasurementRunningException();

                    runningMeasurement = value;
                }
            }
        }

        public IProbeShoulderBoxStatus ProbeShoulderBoxStatus
        {
            get { return calibrationManager.CalibrationSetup; }
        }

        public CalibrationSetup CalibrationSetup
        {
            get { return calibrationManager.CalibrationSetup; }
        }

        private IMeasurementFactory GetFactory(string typeName)
        {
            // Same prefix order as GetInterface, so a type resolves to the same family in both
            // paths.
            if (typeName.StartsWith("ZALNERO.Common.GeneralHardware.ABRIS"))
                return abrisFactory;

            if (typeName.StartsWith("ZALNERO.Common.GeneralHardware.Impedance"))
                return impedanceFactory;

            if (typeName.StartsWith("ZALNERO.Common.GeneralHardware.TEOAE"))
                return teoaeFactory;

            if (typeName.StartsWith("ZALNERO.Common.GeneralHardware.OAE"))
                return oaeFactory;

            return null;
        }
    }
}
