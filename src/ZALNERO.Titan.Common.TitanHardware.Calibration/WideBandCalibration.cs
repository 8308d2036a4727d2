/*
 * Runs a wide-band calibration that pairs a long-tube and a short-tube measurement for either the
 * large- or small-diameter setting. Start reads the diameter, tube and pressure fields and sends
 * them as the tube box setting, then registers for resonance events. The first two event payloads
 * after Start are stitched into one waveform buffer, which is passed to the WbrCalibration
 * calculator. Once both tubes of the selected diameter are in, MakeCalibration computes the result
 * and rejects it if the RMS error is over the diameter's limit. Otherwise it writes the incident
 * and reflectance curves to the hardware as scaled 16-bit buffers.
 */
using ZALNERO.Common.StandardCommunication;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using System;
using System.IO;
using System.Numerics;
using ZALNERO.Common.GeneralHardware.Common;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralHardware.Impedance.Calibration;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    class WideBandCalibration : MeasurementBase, IWideBandCalibration
    {
        /// <summary>
        /// Collects the waveforms per tube and diameter and produces the calibration output and the
        /// raw tube curves.
        /// </summary>
        private readonly WbrCalibration wbrCalibrator = new WbrCalibration();
        private IStandardCommunication comm;
        private double[] waveFormData;
        /// <summary>
        /// Flags for which tube of each diameter has been measured; a pair is cleared once
        /// MakeCalibration has run for it.
        /// </summary>
        private bool longTubeLargeDiameterData;
        private bool shortTubeLargeDiameterData;
        private bool longTubeSmallDiameterData;
        private bool shortTubeSmallDiameterData;
        private bool calculatedCalibration;
        private CalibrationOutput output;
        public event Action<string> NewMeasurement = delegate { };
        /// <summary>
        /// Pressures are sent as shorts by Start, so Convert.ToInt16 throws OverflowException for
        /// values outside the short range.
        /// </summary>
        private int longPressure;
        private int shortPressure;
        /// <summary>
        /// RMS error limits above which a computed calibration is marked not done; the
        /// small-diameter limit is the stricter one.
        /// </summary>
        private const double MaxRmsLargeDiameter = 0.015;
        private const double MaxRmsSmallDiameter = 0.009;
        /// <summary>
        /// Stays true until the first event after Start has filled the lower half of waveFormData.
        /// </summary>
        private bool firstDataSet = true;

        private bool longTube = true;
        private bool largeDiameter = true;
        /// <summary>
        /// Used both as the diameter flag and as the long (1) or short (0) tube flag in hardware
        /// parameters.
        /// </summary>
        private const short LargeDiameterValue = 1;
        private const short SmallDiameterValue = 0;

        public WideBandCalibration(IHardware hardware) : base(hardware)
        {           
        }

        public override int MeasurementId
        {
            get { return 131081; }
        }

        public override bool GetFeatureSupported(string name)
        {
            return false;
        }

        public override Type GetInterfaceType
        {
            get { return typeof(IWideBandCalibration); }
        }

        protected override void Start(IStandardCommunication newCommunication, bool commandLogMode)
        {
            this.comm = newCommunication;
            newCommunication.SetEventReceiver(ZALNERO.Common.GeneralHardware.Common.EventCode.NewResonanceMeasurement, Event_NewMeasurement);

            // Resetting these makes the next event start a fresh buffer and lets
            // CalculatedCalibration report only this run.
            firstDataSet = true;
            calculatedCalibration = false;

            Parameters para = new Parameters();

            // Payload order is diameter flag, tube flag, then the pressure that matches the tube.
            if (largeDiameter)
                para.Write(LargeDiameterValue);
            else
                para.Write(SmallDiameterValue);

            if (longTube)
            {
                para.Write(LargeDiameterValue);
                para.Write(Convert.ToInt16(longPressure));
            }
            else
            {
                para.Write(SmallDiameterValue);
                para.Write(Convert.ToInt16(shortPressure));
            }
            newCommunication.SendCommand(HardwareCommand.WriteTptBoxSetting, ref para);
        }

        protected override void ProcessHardwareMeasurement(System.IO.BinaryReader reader, byte version)
        {
            throw new NotSupportedException();
        }

        private void Event_NewMeasurement(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            // Each sample is 4 bytes, so a dataLength of 4096 gives 1024 samples.
            int numberOfSamples = dataLength/4;

            //fetch data
            if (firstDataSet)
                waveFormData = new double[numberOfSamples*2];

            byte[] value = new byte[4];

            int skipLength = 0;

            // The second payload goes into the upper half; later events keep overwriting that half
            // until Start resets the flag.
            if (!firstDataSet)
                skipLength = numberOfSamples;

            for (int i = 0; i < numberOfSamples; i++)
            {
                data.Read(value, 0, 4);
                // BitConverter reads the 4 bytes in the platform's byte order.
                Int32 intValue = BitConverter.ToInt32(value, 0);
                waveFormData[i + skipLength] = intValue;
            }

            // After only the lower half, the method returns without adding data or ending the
            // measurement.
            if (firstDataSet)
            {
                firstDataSet = false;
                return;
            }

            wbrCalibrator.AddData(waveFormData, longTube, largeDiameter);

            // Sets the flag for the current tube. If the partner tube of the same diameter is
            // already flagged, the calibration runs and both flags clear. For example, large long
            // then large short makes the short tube trigger MakeCalibration.
            if (largeDiameter)
            {
                if (longTube)
                {
                    NewMeasurement("Long - large diameter - Measured");
                    longTubeLargeDiameterData = true;
                    if (shortTubeLargeDiameterData)
                    {
                        MakeCalibration();
                        longTubeLargeDiameterData = false;
                        shortTubeLargeDiameterData = false;
                    }
                }
                else
                {
                    NewMeasurement("Short - large diameter - Measured");
                    shortTubeLargeDiameterData = true;
                    if (longTubeLargeDiameterData)
                    {
                        MakeCalibration();
                        longTubeLargeDiameterData = false;
                        shortTubeLargeDiameterData = false;
                    }
                }
            }
            else
            {
                if (longTube)
                {
                    NewMeasurement("Long - small diameter - Measured");
                    longTubeSmallDiameterData = true;
                    if (shortTubeSmallDiameterData)
                    {
                        MakeCalibration();
                        longTubeSmallDiameterData = false;
                        shortTubeSmallDiameterData = false;
                    }
                }
                else
                {
                    NewMeasurement("Short - small diameter - Measured");
                    shortTubeSmallDiameterData = true;
                    if (longTubeSmallDiameterData)
                    {
                        MakeCalibration();
                        longTubeSmallDiameterData = false;
                        shortTubeSmallDiameterData = false;
                    }
                }
            }

            // Ends the measurement after every completed buffer, whether or not a calibration was
            // made.
            MeasurementEnded(ErrorCode.None);
        }

        private void MakeCalibration()
        {
            int i;
            float scale;
            double bigValue = 0;
            output = wbrCalibrator.MainReflWin(largeDiameter);
            // Set even when the result is later found not done or is rejected for its RMS error.
            calculatedCalibration = true;

            if (!output.CalibrationDone)
                return;

            // The && checks bind before ||. For example, large diameter with an RMS of 0.02 (over
            // 0.015) is rejected, and so is small diameter with 0.01 (over 0.009).
            if (largeDiameter && output.FinalErrorRMS > MaxRmsLargeDiameter || !largeDiameter && output.FinalErrorRMS > MaxRmsSmallDiameter)
            {
                output.CalibrationDone = false;
                return;
            }

            // The largest absolute real or imaginary component decides the scale.
            for (i = 0; i < output.q0_f_dec.Length; i++)
            {
                if (Math.Abs(output.q0_f_dec[i].Real) > bigValue)
                    bigValue = Math.Abs(output.q0_f_dec[i].Real);
                if (Math.Abs(output.q0_f_dec[i].Imaginary) > bigValue)
                    bigValue = Math.Abs(output.q0_f_dec[i].Imaginary);                
            }

            var tempReal = new double[1024];
            var tempImg = new double[1024];

            for (i = 0; i < 1024; i++)
            {
                tempReal[i] = output.q0_f_dec[i].Real;
                tempImg[i] = output.q0_f_dec[i].Imaginary;
            }

            // Maps the largest component to ±32767 so every value fits a short. For example, a
            // bigValue of 6.5534 gives a scale of about 0.0002, and -6.5534 becomes -32767.
            scale = (float)bigValue / 32767.0f;

            Parameters setKOneParameter = new Parameters();
            // The header is 0x800, the diameter flag, selector 0 for this q0_f_dec block, then the
            // scale and the result's tube diameter, chi and RMS as floats.
            setKOneParameter.Write((short)0x800);
            if (largeDiameter)
                setKOneParameter.Write(LargeDiameterValue);
            else
                setKOneParameter.Write(SmallDiameterValue);
            setKOneParameter.Write((short)0x0000);
            setKOneParameter.Write(scale);
            setKOneParameter.Write((float)output.TubeDiameter);
            setKOneParameter.Write((float)output.FinalChi);
            setKOneParameter.Write((float)output.FinalErrorRMS);
            comm.SendCommand(HardwareCommand.CalibWBLayer2, ref setKOneParameter);

            MemoryStream bufferStream = new MemoryStream();
            BinaryWriter bufferWriter = new BinaryWriter(bufferStream);
            // Packs the first half of the entries as real then imaginary shorts, 4 bytes per
            // entry; 1024 entries give 512 pairs, the 2048 bytes declared below.
            for (i = 0; i < output.q0_f_dec.Length / 2; i++)
            {
                bufferWriter.Write((short)(output.q0_f_dec[i].Real / scale));
                bufferWriter.Write((short)(output.q0_f_dec[i].Imaginary / scale));
            }
            bufferWriter.Flush();
            // Rewinds the stream so SetBuffer sends the data from the start.
            bufferStream.Position = 0;

            comm.SendCommand(HardwareCommand.SetBuffer, ref setKOneParameter, bufferStream, 2048);
            // Rescales from r0_dec, so each block uses its own range.
            bigValue = 0;
            for (i = 0; i < output.r0_dec.Length; i++)
            {
                if (Math.Abs(output.r0_dec[i].Real) > bigValue)
                    bigValue = Math.Abs(output.r0_dec[i].Real);
                if (Math.Abs(output.r0_dec[i].Imaginary) > bigValue)
                    bigValue = Math.Abs(output.r0_dec[i].Imaginary);                
            }

            for (i = 0; i < 1024; i++)
            {
                tempReal[i] = output.r0_dec[i].Real;
                tempImg[i] = output.r0_dec[i].Imaginary;
            }
            
            scale = (float)bigValue/32767.0f;
            
            setKOneParameter = new Parameters();
            setKOneParameter.Write((short)0x800);
            if (largeDiameter)
                setKOneParameter.Write(LargeDiameterValue );
            else
                setKOneParameter.Write(SmallDiameterValue );
            // Selector 1 marks the r0_dec block; the rest of the header has the same layout.
            setKOneParameter.Write((short)0x0001);
            setKOneParameter.Write(scale);
            setKOneParameter.Write((float)output.TubeDiameter);
            setKOneParameter.Write((float)output.FinalChi);
            setKOneParameter.Write((float)output.FinalErrorRMS);
            comm.SendCommand(HardwareCommand.CalibWBLayer2, ref setKOneParameter);
            
            bufferStream = new MemoryStream();
            bufferWriter = new BinaryWriter(bufferStream);
            for (i = 0; i < output.r0_dec.Length / 2; i++)
            {
                bufferWriter.Write((short)(output.r0_dec[i].Real / scale));
                bufferWriter.Write((short)(output.r0_dec[i].Imaginary / scale));
            }
            bufferWriter.Flush();
            bufferStream.Position = 0;
            comm.SendCommand(HardwareCommand.SetBuffer, ref setKOneParameter, bufferStream, 2048);

            var tempManager = new CalibrationManager(hardware);
        }

        /// <summary>
        /// Runs the calculation on the data already added, without waiting for a tube pair and
        /// without touching the pair flags.
        /// </summary>
        public void PerformReflWinCalculation()
        {
            MakeCalibration();
        }

        public bool LargeDiameter
        {
            set { largeDiameter = value; }
        }

        public bool CalculatedCalibration
        {
            get { return calculatedCalibration; }
        }

        /// <summary>
        /// Reflectance and Incident give per-point magnitudes of r0_dec and q0_f_dec from the last
        /// result, which exists only after MakeCalibration. Any other type returns the calculator's
        /// raw data for the currently selected tube and diameter.
        /// </summary>
        public double[] CurveData(CurveType curveType)
        {
            switch (curveType)
            {
                case CurveType.Reflectance:
                    int i = 0;
                    var tempReflectance = new double[output.r0_dec.Length];
                    foreach (var complex in output.r0_dec)
                    {
                        tempReflectance[i] = complex.Magnitude;
                        i++;
                    }
                    return tempReflectance;
                case CurveType.Incident:
                    var tempIncident = new double[output.q0_f_dec.Length];
                    for (int f = 0; f < output.q0_f_dec.Length; f++)
                        tempIncident[f] = Math.Sqrt(output.q0_f_dec[f].Real * output.q0_f_dec[f].Real + output.q0_f_dec[f].Imaginary * output.q0_f_dec[f].Imaginary);

                    return tempIncident;

                default:
                    if (largeDiameter && longTube)
                        return wbrCalibrator.LongTubeData(true);
                    else if (largeDiameter && !longTube)
                        return wbrCalibrator.ShortTubeData(true);
                    else if (!largeDiameter && !longTube)
                        return wbrCalibrator.ShortTubeData(false);
                    else return wbrCalibrator.LongTubeData(false);
            }                         
        }

        bool IWideBandCalibration.LongTube
        {
            set { longTube = value; }
        }

        public int PressureLongTube
        {
            set { longPressure = value; }
        }

        public int PressureShortTube
        {
            set { shortPressure = value; }
        }

        /// <summary>
        /// These getters read output, which is null until MakeCalibration has run.
        /// </summary>
        public bool CalibrationDone
        {
            get { return output.CalibrationDone; }

        }

        public double FinalChi
        {
            get { return output.FinalChi; }
        }

        public double FinalErrorRMS
        {
            get { return output.FinalErrorRMS; }
        }
    }
}
