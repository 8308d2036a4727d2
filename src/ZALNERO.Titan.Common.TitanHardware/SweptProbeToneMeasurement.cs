/*
 * Holds the settings for a swept probe tone measurement, with range checks on the pressure and on
 * each frequency. It also reports a fixed measurement id and interface type, and answers feature
 * queries. Decoding recorded hardware data is not supported: the measurement hook always throws.
 */
using System;
using System.IO;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Impedance;

namespace ZALNERO.Titan.Common.TitanHardware
{
    partial class SweptProbeToneMeasurement : MeasurementBase, ISweptProbeToneMeasurement, IMeasurement
    {
        private System.Random random;
        /// <summary>
        /// The default sweep runs from 200 to 1000, both inside the 125–8000 range enforced by the
        /// setters.
        /// </summary>
        private int startFrequency = 200;
        private int stopFrequency = 1000;
        private double testPressure;
        private ZALNERO.Common.GeneralHardware.Impedance.SweepType sweepType;
        private int measureTime = 10;
        private int linearResolution = 5;
        private int octaveResolution = 12;
        private const double baseImpedance = 2;
        private const double maxDeviation = 0.1;

        public SweptProbeToneMeasurement(TitanHardware hardware)
            : base(hardware)
        {
            // Seeded with the low 32 bits of the current time's binary form, so instances created
            // at different moments get different sequences.
            random = new System.Random((int)System.DateTime.Now.ToBinary());
        }

        #region IMeasurement Members

        public override int MeasurementId
        { get { return 131079; } }

        public override Type GetInterfaceType
        {
            get { return typeof(ISweptProbeToneMeasurement); }
        }

        /// <summary>
        /// Name matching is exact and case-sensitive; only the three pressure and speed names
        /// return true, while "Frequency" and any other name return false.
        /// </summary>
        public override bool GetFeatureSupported(string name)
        {
            switch (name)
            {
                case "StartPressure":
                case "EndPressure":
                case "SweepSpeed":
                    return true;
                case "Frequency": return false;
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Any attempt to decode recorded data for this measurement throws NotSupportedException.
        /// </summary>
        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
            throw new System.NotSupportedException("ProcessHardwareData is not supported for this measurement type.");
        }

        #region ISweptProbeTone Members

        public double Pressure
        {
            get
            {
                return testPressure;
            }
            set
            {
                // Valid range is -600 to 300 inclusive, the same as the reflex test pressure.
                if (value < -600) throw new ArgumentOutOfRangeException();
                if (value > 300) throw new ArgumentOutOfRangeException();
                testPressure = value;
            }
        }

        public int StartFrequency
        {
            get
            {
                return startFrequency;
            }
            set
            {
                // Start and stop are each checked on their own, so nothing here requires the start
                // to be below the stop.
                if (value < 125) throw new ArgumentOutOfRangeException();
                if (value > 8000) throw new ArgumentOutOfRangeException();
                startFrequency = value;
            }
        }

        public int StopFrequency
        {
            get
            {
                return stopFrequency;
            }
            set
            {
                if (value < 125) throw new ArgumentOutOfRangeException();
                if (value > 8000) throw new ArgumentOutOfRangeException();
                stopFrequency = value;
            }
        }

        public int MeasuringTime
        {
            get
            {
                return measureTime;
            }
            set
            {
                // Stored without any validation, so zero or negative times are accepted.
                measureTime = value;
            }
        }

        public ZALNERO.Common.GeneralHardware.Impedance.SweepType SweepType
        {
            get
            {
                return sweepType;
            }
            set
            {
                sweepType = value;
            }
        }

        public int LinearResolution
        {
            get { return linearResolution; }
            set { linearResolution = value; }
        }

        public int OctaveResolution
        {
            get { return octaveResolution; }
            set { octaveResolution = value; }
        }

        public event ZALNERO.Common.GeneralHardware.Impedance.NewSweptProbeToneMeasurementDelegate NewMeasurement;

        public event ZALNERO.Common.GeneralHardware.Impedance.SweptProbeToneResultDelegate SweptProbeToneResult;

        #endregion
    }
}
