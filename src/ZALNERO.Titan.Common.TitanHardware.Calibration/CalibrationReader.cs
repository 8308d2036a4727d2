using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Numerics;    //v18
using System.Resources;
using ZALNERO.Common.XmlTools;

using float64 = System.Double;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    /// <summary>
    /// Reads and writes the fixed-layout binary calibration file, and fills the calibration
    /// structures from the shared XML settings. Every field's byte offset depends on the exact
    /// order and size of the writes, so WriteCalibrationFile and ReadCalibrationFile must change
    /// together, step for step.
    /// </summary>
    public class CalibrationReader
    {
        /// <summary>
        /// The reader and writer are kept as fields because DummyRead and DummyWrite use them. A
        /// second call on the same instance replaces the previous stream.
        /// </summary>
        BinaryReader rFile;
        BinaryWriter wFile;
        /// <summary>
        /// earTip is filled by LoadSettings and by ReadCalibrationFile, and WriteCalibrationFile
        /// writes from it. It is not returned through any parameter, so its values only move
        /// between calls on the same instance.
        /// </summary>
        EarTip earTip;

        string localSettingsDirectory;
        XmlDocument localSettingsXml = new XmlDocument();

        public CalibrationReader()
        {

            // The working directory is captured once, at construction.
            localSettingsDirectory = Environment.CurrentDirectory;
        }

        /// <summary>
        /// Sets the fixed starting values first, then overlays them with values from the XML
        /// settings. A setting that is missing in the XML keeps the default passed to ReadValue.
        /// </summary>
        public void LoadSettings(bool useLargeDiameter, 
            ref CalibrationConfig config, ref TubeData tubeData, ref AirVec airVec, ref CalibrationOutput output)
        {
            //***************************
            //These values are originally read in from file
            //Set values here to prevent them being uninentionally used
            config.SiteId = "Titan Calib";
            config.OperatorId = "WBT";
            config.ProbeId = "No. 0";
            config.ProbeFilename = "a.a";
            config.FilterFile = "b.b";

            config.StartTime = 4096;       //v18 [s]
            config.ActualLongTubeSPL = 71.5;//v18 [dB SPL]
            config.ActualShortTubeSPL = 79.6;//v18 [dB SPL]
            config.Ampmult1 = 0.28;         //v18
            config.DoAR = 1;                //v18
            config.FixedW2 = 0.95;
            config.StoppingCondition = 4;   //v18 options are 1-4  1 - iterate each point, 2 - iterate one and adjust others, 3 - best of 5 standard, 4 2 point iteration (where each iteration balancesthe Zshort responses) 
            config.swCalib = 1;             //v18 options are 1-3  1 - normal, 2 - scale probe response, 3 - wide band spectrum of noise floor limit
            config.swDiameter = 3;          //v18  options are 1 or 3  1 - Finds the optimum tube length using the d=0.5" tube, 3 - the large diameter tube if exists
            config.swWeights = 1;           //v18
            config.swLinearSmoother = 2;    //v18

            // A settings file in the shared application-data folder takes precedence over the copy
            // embedded in the resources.
            string settingsFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Evrovex\\Titan Suite\\WbtCalibrationSettings.xml";

            if (File.Exists(settingsFilePath))
            {
                try
                {
                    // A file that exists but does not parse is treated as an error. It is wrapped
                    // and rethrown rather than falling back to the embedded defaults.
                    localSettingsXml.Load(settingsFilePath);
                }
                catch (Exception exp)
                {
                    throw new Exception("Error when trying to load WbtCalibrationSettings.xml", exp);
                }
            }
            else
            {
                // Fallback: the same XML layout embedded as a string resource, so the section
                // lookups below work in both cases.
                localSettingsXml.LoadXml(ZALNERO.Titan.Common.TitanHardware.Properties.Resources.WbtCalibrationSettings);
            }

            XmlElement localElement;
            localElement = XmlHelper.SelectSingleNode(localSettingsXml.DocumentElement, "Configuration");
            config.DataDirectory = localElement.ReadValue("DataDirectory", "");    //v18 directory for calibration infomation and data           
            config.Temperature = localElement.ReadValue("Temperature", 22.0); //v18           temperature used in calibration [deg C]
            config.Tolerence = localElement.ReadValue("ftol", 1e-10);         //v18 eta = 1e-10/Psiltacos == convergence tolerence             
            config.SampleRate = localElement.ReadValue("SampleRate", 22050);  //v18       sample rate in Hz
            config.AdMaxVolts = localElement.ReadValue("ADMaxVolts", 9.9);    //v18      full scale AD input in volts
            config.AdMaxBinary = localElement.ReadValue("ADMaxBinary", 8000000);     //v18     full scale AD input in binary (AD was +/-10V)
            config.DaMaxVolts = localElement.ReadValue("DAMaxVolts", 5.0);    //v18
            config.DaMaxBinary = localElement.ReadValue("DAMaxBinary", 8000000);    //v18
            config.DriverType = localElement.ReadValue("MME","");
            //***************************
            localElement = XmlHelper.SelectSingleNode(localSettingsXml.DocumentElement, "ConfigurationLargeDiameter");
            // The large-diameter and small-diameter sections write to the same config fields.
            // The small-diameter section is read afterwards and replaces the values in
            // BufferSize, BufferSizeEval, BufferNumber, the analysis frequencies and
            // FilterFile only when useLargeDiameter is false.
            config.BufferSize = localElement.ReadValue("LargeBufferSize", 2048);    //v18    buffer size in samples
            config.BufferSizeEval = localElement.ReadValue("LargeEvalBufferSize", 1024); //v18 1024 using L0001 filter, 2048 using L0002 filter
            config.BufferNumber = localElement.ReadValue("LargeBufferNumber", 16);    //v18 total buffers in acquisition
            config.AnalysisFreqLow = localElement.ReadValue("LargeAnalysisFrequencyLow", 226);      // v18 minimum analysis frequency
            config.AnalysisFreqHi = localElement.ReadValue("LargeAnalysisFrequencyHigh", 226);      // v18   maximum analysis frequency
            config.LargeStimFile1Name = localElement.ReadValue("LargeChannel1StimulusFile", ""); //v18  stimulus files names       
            config.LargeStimFile2Name = localElement.ReadValue("LargeChannel2StimulusFile", "");
            config.FilterFile = localElement.ReadValue("LargeDigitalFilter", ""); //v18   filter name    
            //***************************
            localElement = XmlHelper.SelectSingleNode(localSettingsXml.DocumentElement, "ConfigurationSmallDiameter");
            if (!useLargeDiameter)
            {
                config.BufferSize = localElement.ReadValue("SmallBufferSize", 2048);   
                config.BufferSizeEval = localElement.ReadValue("SmallEvalBufferSize", 1024);
                config.BufferNumber = localElement.ReadValue("SmallBufferNumber", 16);
                config.AnalysisFreqLow = localElement.ReadValue("SmallAnalysisFrequencyLow", 226);
                config.AnalysisFreqHi = localElement.ReadValue("SmallAnalysisFrequencyHigh", 226);
            }
            config.SmallStimFile1Name = localElement.ReadValue("SmallChannel1StimulusFile",""); //v18                              
            config.SmallStimFile2Name = localElement.ReadValue("SmallChannel2StimulusFile", "");    //v18
            if (!useLargeDiameter)
                config.FilterFile = localElement.ReadValue("SmallDigitalFilter", "");     //v18   filter name       
            config.ixloLow = localElement.ReadValue("SmallAnalysisIndexLow", 21);       //v18    lowest index used in calibration function                 
            config.ixloHi = localElement.ReadValue("SmallAnalysisIndexHigh", 743);        //v18    highest index used in calibration function            
            //***************************
            localElement = XmlHelper.SelectSingleNode(localSettingsXml.DocumentElement, "ProbeEartip");
            earTip.manufacturer = localElement.ReadValue("EartipManufacturer", "Evrovex");    //v18
            // The stored value is an index into the ear-tip table. It is written unchanged by
            // WriteCalibrationFile.
            earTip.MaxSmallDiamSize = localElement.ReadValue("MaximumSmallDiamTipSize", 1);     //v18   index of largest ear tip compatible with calibration tubes (0,1 or 2), since the large tip has been removed - the active range is 1 to 2
                                                                                                            //***************************
            localElement = XmlHelper.SelectSingleNode(localSettingsXml.DocumentElement, "DataAcquisition");

            config.CircShift = localElement.ReadValue("CircularShift", 0);

            //***************************
            localElement = XmlHelper.SelectSingleNode(localSettingsXml.DocumentElement, "CalibrationTubes");
            config.FracOctLog = localElement.ReadValue("FractionalOctaveLog", 24);     //v18  rate of fractional octave smoother
            // This overrides the swCalib value set at the top of the method. When the element is
            // absent, the result is still 1.
            config.swCalib = localElement.ReadValue("swCalib", 1);       //v18 options are 1-3  1 - normal, 2 - scale probe response, 3 - wide band spectrum of noise floor limit            
            //***************************
            localElement = XmlHelper.SelectSingleNode(localSettingsXml.DocumentElement, "MicrophoneGain");
            config.MicrophoneSensitivity = localElement.ReadValue("Sensitivity", 153.0);    //153mV/Pa  microphone sensitivity Knowles FG-3329 Rev.E is 83, LVM05 P6002530 is 20
            // NumberOfSamples sizes all three arrays. GainData elements fill them in document
            // order, so each index holds one frequency/gain/phase triple. With fewer elements, the
            // remaining entries stay 0.0. With more, the indexer throws IndexOutOfRangeException.
            // When NumberOfSamples is absent, the arrays are empty and any GainData element
            // throws.
            int gainSampleCount = localElement.ReadValue("NumberOfSamples",0);
            config.MicrophoneCalibration1 = new double[gainSampleCount];
            config.MicrophoneCalibration2 = new double[gainSampleCount];
            config.MicrophoneCalibration3 = new double[gainSampleCount];

            int gainIndex = 0;
            foreach(XmlElement gainElement in XmlHelper.SelectNodes(localElement, "GainData"))
            {
                //***************************
                config.MicrophoneCalibration1[gainIndex] = gainElement.ReadValue("Frequency", 0.0);
                config.MicrophoneCalibration2[gainIndex] = gainElement.ReadValue("Gain", 0.0);
                config.MicrophoneCalibration3[gainIndex] = gainElement.ReadValue("Phase", 0.0);
                gainIndex++;
            }
            //***************************
            localElement = XmlHelper.SelectSingleNode(localSettingsXml.DocumentElement, "SmallDiameterData");
            tubeData.SmallTubeDiameter = localElement.ReadValue("SmallDiameterTubeDiameter", 0.5);     //v18 The Tubes ID in [in]
            tubeData.SmallLongTubeLength = localElement.ReadValue("SmallDiameterLongTubeLength", 1.00);   //v18 Long Tube adjusted length in [in],includes tip and 2-port measurement, not chosen as the best output length
            tubeData.SmallShortTubeLength = localElement.ReadValue("SmallDiameterShortTubeLength", 1.00);  //v18 Short Tube Length. Probe and measurements include the lengths of tips and 2-port microphone-cavit ~1/16" to 1/8"
            tubeData.SmallShortTubeLength = localElement.ReadValue("SmallDiameterShortTubeLength", 1.00);  //v18 Short Tube Length. Probe and measurements include the lengths of tips and 2-port microphone-cavit ~1/16" to 1/8"
            tubeData.SmallStartAmp = localElement.ReadValue("SmallDiameterStartAmplitude", 0.35);  //v18 The fraction of max amplitude used to locate the reflection onset time. Noise-based conditions may also be used.
            tubeData.SmallEndIncident = localElement.ReadValue("SmallDiameterEndIncident", 0.80);  //v18
            config.nm1logSmall = localElement.ReadValue("SmallDiameterLogMedianFilterLength1", 7);    //v18  median filter length - 1
            config.nm2logSmall = localElement.ReadValue("SmallDiameterLogMedianFilterLength2", 7);    // v18  median filter length - 2
            config.nhlogSmall = localElement.ReadValue("SmallDiameterLogHammingFilterLength", 7);    //v18  hamming filter length
            tubeData.nhSmall = localElement.ReadValue("SmallDiameterHammingFilterLength", 14);  //v18 for Linear Smoother Hamming filter length nh = (1 + 2 * H / 3) * (1 + 2 * L / 3);        
            tubeData.nm1Small = localElement.ReadValue("SmallDiameterMedianFilterLength1", 14);   //v18 for Linear Smoother Median filter length #1 nm1 = (1 + 2 * D / 3) * (1 + 2 * T / 3);        
            tubeData.nm2Small = localElement.ReadValue("SmallDiameterMedianFilterLength2", 14);   //v18 for Linear Smoother Median filter length #2        
            //***************************
            localElement = XmlHelper.SelectSingleNode(localSettingsXml.DocumentElement, "LargeDiameterData");
            tubeData.LargeTubeDiameter = localElement.ReadValue("LargeDiameterTubeDiameter", 0.50);     //The Tubes ID in [in]
            tubeData.LargeLongTubeLength = localElement.ReadValue("LargeDiameterLongTubLength", 1.00);   //Long Tube adjusted length in [in],includes tip and 2-port measurement, not chosen as the best output length
            tubeData.LargeShortTubeLength = localElement.ReadValue("LargeDiameterShortTubeLength", 1.00);  //Short Tube Length. Probe and measurements include the lengths of tips and 2-port microphone-cavit ~1/16" to 1/8"
            tubeData.LargeStartAmp = localElement.ReadValue("LargeDiameterStartAmplitude", 0.35);  // The fraction of max amplitude used to locate the reflection onset time. Noise-based conditions may also be used.
            tubeData.LargeEndIncident = localElement.ReadValue("LargeDiameterEndIncident", 0.80);
            tubeData.EndAmp = localElement.ReadValue("LargeDiameterEndAmplitude", 0.05);
            config.nm1logLarge = localElement.ReadValue("LargeDiameterLogMedianFilterLength1", 7);   //median filter length - 1
            config.nm2logLarge = localElement.ReadValue("LargeDiameterLogMedianFilterLength2", 7);   // median filter length - 2
            config.nhlogLarge = localElement.ReadValue("LargeDiameterLogHammingFilterLength", 7);        // hamming filter length
            tubeData.nhLarge = localElement.ReadValue("LargeDiameterHammingFilterLength", 14);            //for Linear Smoother Hamming filter length nh = (1 + 2 * H / 3) * (1 + 2 * L / 3);
            tubeData.nm1Large = localElement.ReadValue("LargeDiameterMedianFilterLength1", 14);            // for Linear Smoother Median filter length #1 nm1 = (1 + 2 * D / 3) * (1 + 2 * T / 3);
            tubeData.nm2Large = localElement.ReadValue("LargeDiameterMedianFilterLength2", 14);            // for Linear Smoother Median filter length #2

            localElement = XmlHelper.SelectSingleNode(localSettingsXml.DocumentElement, "Chi");
            config.LargeInitialChi = localElement.ReadValue("LargeDiameterChi", 1.06);
            config.SmallInitialChi = localElement.ReadValue("SmallDiameterChi", 1.03);

            //***************************
            tubeData.Chi = 1;   //v18  initial guess of Cylindrical-Duct Input-Impedance Irregularity Factor  e^(-2j*k*eta*chi*L) = sqrt(omega*chi*s*rho/Zeta), where tan(psiLTAcoust) = k*deltaLTAcoust
                                //***************************
            airVec.c = 1;       //v18  speed of sound
                                //***************************
            output.PhaseVelocity = new float64[1];       //v18
        }

        /// <summary>
        /// Writes every structure in a fixed binary order with BinaryWriter, which is
        /// little-endian: int is 4 bytes, double is 8 bytes, byte is 1 byte. The dummy byte runs
        /// reproduce the padding of a packed record layout, so the reader can find each field at
        /// the same offset. New fields may only be appended at the end, after the existing arrays.
        /// </summary>
        public void WriteCalibrationFile(string fileName,
            CalibrationConfig config, TubeData tubeData, AirVec airVec, CalibrationOutput output)
        {
            // The ear-tip and output arrays are reallocated on every call, so any contents left
            // from an earlier load are discarded before writing.
            earTip.names = new string[20];
            earTip.number = new int[20];
            earTip.ManuDiam = new float64[20];
            earTip.TableDiam = new float64[20];

            // These arrays are allocated with 2048 entries. The loops below index them up to
            // output.r0.Length, so r0 must not be longer than 2048 (1024 for the half-size
            // PhaseVelocity_dec).
            output.PhaseVelocity = new float64[2048];     //v18
            output.shortTubeSPLsig = new float64[2048];      //v18
            output.shortTubeSPLn = new float64[2048];      //v18
            output.longTubeSPLn = new float64[2048];      //v18
            output.longTubeSPLsig = new float64[2048];      //v18

            output.PhaseVelocity_dec = new float64[1024];    //v18

            // The writer always emits exactly 128 values per microphone array. These fresh arrays
            // are all zero, so the file carries zeros here.
            config.MicFreqArray = new float64[128];     //v18  based on 128 freq, phase and gain definitions  
            config.MicSenseArray = new float64[128];
            config.MicPhaseArray = new float64[128];

            tubeData.LongTubeId = "Long";       //v18  text label for long and short tube description as gathered from the tube comment tag, not yet established for this application
            tubeData.ShortTubeId = "Short";     //  v18

            // FileMode.Create truncates an existing file. Nothing below is wrapped in try/finally,
            // so an exception part-way leaves a partial file and an open handle.
            wFile = new BinaryWriter(File.Open(fileName, FileMode.Create));
            int n;
            byte nullByte = 0;
            byte oneByte = 1;

            //Write entire structure to file
            DummyWrite(4); //4 bytes for byte alignment
            DummyWrite(4); //AdResolutionBits read in but not necessary		
            wFile.Write(config.AdMaxVolts);
            wFile.Write(config.DaMaxVolts);
            wFile.Write(config.AdMaxBinary);
            wFile.Write(config.DaMaxBinary);
            wFile.Write(config.SampleRate);
            wFile.Write(config.BufferSize);
            wFile.Write(config.BufferSizeEval);     //v18
            // Each fixed string field is 21 bytes: one leading zero byte followed by 20
            // characters, padded with zeros. The reader skips byte 0 and drops every zero byte. A
            // name longer than 20 characters is cut to 20, and each char is cast to byte, which
            // keeps only its low 8 bits. Example: "Titan Calib" is written as 1 zero byte, 11
            // character bytes, then 9 zero bytes.
            wFile.Write(nullByte);
            //Write config.SiteId            
            for (n = 0; n < 20; n++)
            {
                if (n < config.SiteId.Length)
                {
                    wFile.Write((byte)config.SiteId[n]);
                }
                else
                {
                    wFile.Write(nullByte);//write null chars for remaining letters
                }
            }            
            wFile.Write(nullByte);  // dummy byte            
            //Write config.OperatorId            
            for (n = 0; n < 20; n++)
            {
                if (n < config.OperatorId.Length)
                {
                    wFile.Write((byte)config.OperatorId[n]);
                }
                else
                {
                    wFile.Write(nullByte);//write null chars for remaining letters                    
                }
            }
            wFile.Write(nullByte);
            //Write config.ProbeId            
            for (n = 0; n < 20; n++)
            {
                if (n < config.ProbeId.Length)
                {
                    wFile.Write((byte)config.ProbeId[n]);
                }
                else
                {
                    wFile.Write(nullByte); //write null chars for remaining letters         
                }
            }
            // Padding so that the following double, StartTime, lands where the reader expects it.
            DummyWrite(5); //5 dummy bytes for byte alignment    
            wFile.Write(config.StartTime);
            wFile.Write(nullByte);
            //Write FilterFile          
            for (n = 0; n < 20; n++)
            {
                if (n < config.FilterFile.Length)
                {
                    wFile.Write((byte)config.FilterFile[n]);
                }
                else
                {
                    wFile.Write(nullByte);  //write null chars for remaining letters
                }
            }
            // 27 padding bytes in total, matched by DummyRead(21) and DummyRead(6) on the read
            // side.
            DummyWrite(21);   //21 dummy bytes for byte alignment
            DummyWrite(6);    //6 dummy bytes for byte alignment
            for (n = 0; n < 128; n++)
            {
                wFile.Write(config.MicFreqArray[n]);
            }
            for (n = 0; n < 128; n++)
            {
                wFile.Write(config.MicSenseArray[n]);
            }
            for (n = 0; n < 128; n++)
            {
                wFile.Write(config.MicPhaseArray[n]);
            }
            // The leading zero byte of the 21-byte SmallStimFile1Name field.
            wFile.Write(nullByte);
            //Write SmallStim1d5SquaredFileName            
            for (n = 0; n < 20; n++)
            {
                if (n < config.SmallStimFile1Name.Length)
                {
                    wFile.Write((byte)config.SmallStimFile1Name[n]);
                }
                else
                {
                    wFile.Write(nullByte); //write null chars for remaining letters                
                }
            }
            wFile.Write(nullByte);
            //Write SmallStim2d5SquaredFileName            
            for (n = 0; n < 20; n++)
            {
                if (n < config.SmallStimFile2Name.Length)
                {
                    wFile.Write((byte)config.SmallStimFile2Name[n]);
                }
                else
                {
                    wFile.Write(nullByte); //write null chars for remaining letters             
                }
            }
            wFile.Write(nullByte);
            //Write LargeStim1d5SquaredFileName         
            for (n = 0; n < 20; n++)
            {
                if (n < config.LargeStimFile1Name.Length)
                {
                    wFile.Write((byte)config.LargeStimFile1Name[n]);
                }
                else
                {
                    wFile.Write(nullByte); //write null chars for remaining letters         
                }
            }
            wFile.Write(nullByte);
            //Write LargeStim2d5SquaredFileName         
            for (n = 0; n < 20; n++)
            {
                if (n < config.LargeStimFile2Name.Length)
                {
                    wFile.Write((byte)config.LargeStimFile2Name[n]);
                }
                else
                {
                    wFile.Write(nullByte); //write null chars for remaining letters                
                }
            }
            // ProbeFilename is the last of the 21-byte name fields. Its leading zero byte is
            // written here.
            wFile.Write(nullByte);
            for (n = 0; n < 20; n++)
            {
                if (n < config.ProbeFilename.Length)
                {
                    wFile.Write((byte)config.ProbeFilename[n]);
                }
                else
                {
                    wFile.Write(nullByte); //write null chars for remaining letters     
                }
            }


            DummyWrite(7); //7 dummy bytes for byte alignment

            // InitialChi is written here, not LargeInitialChi or SmallInitialChi, so it must be
            // set before this call for the file to carry a value.
            wFile.Write(config.InitialChi);
            // 504 reserved bytes. The reader skips the same count, so this block size is fixed in
            // the layout.
            DummyWrite(504); //504 dummy bytes for byte alignment
            wFile.Write(config.BufferNumber);
            wFile.Write(config.CircShift);      //v18

            wFile.Write(config.Temperature);
            wFile.Write(config.StoppingCondition);      //v18

            // The thresholds are stored as integer thousandths, and the cast truncates toward
            // zero. Example: 0.0127 is written as 12 and reads back as 0.012. Values beyond about
            // ±2,147,483 produce an unspecified int result.
            wFile.Write((int)(config.TCARThreshold * 1000));
            wFile.Write((int)(config.EARThreshold * 1000));

            DummyWrite(21); //21 dummy bytes for byte alignment

            DummyWrite(7); //7 dummy bytes for byte alignment
            wFile.Write(nullByte);
            //Write LongTubeId                   
            for (n = 0; n < 10; n++)
            {
                if (n < tubeData.LongTubeId.Length)
                {
                    wFile.Write((byte)tubeData.LongTubeId[n]);
                }
                else
                {
                    wFile.Write(nullByte); //write null chars for remaining letters      
                }
            }
            wFile.Write(nullByte);
            //Write ShortTubeId   
            for (n = 0; n < 10; n++)
            {
                if (n < tubeData.ShortTubeId.Length)
                {
                    wFile.Write((byte)tubeData.ShortTubeId[n]);
                }
                else
                {
                    wFile.Write(nullByte); //write null chars for remaining letters        
                }
            }
            // Two bytes bring the 22 bytes of tube labels up to the alignment of the doubles that
            // follow.
            DummyWrite(2); //2 dummy bytes for byte alignment
            wFile.Write(tubeData.LongTubeLength);
            wFile.Write(tubeData.ShortTubeLength);
            wFile.Write(tubeData.TubeDiam);
            wFile.Write(tubeData.StartAmp);
            wFile.Write(tubeData.EndIncident);
            wFile.Write(tubeData.ThresholdEndSample);
            DummyWrite(4); //4 dummy bytes for byte alignment
            wFile.Write(tubeData.EndAmp);       //v18
            wFile.Write(tubeData.Mult1);
            wFile.Write(tubeData.Mult2);
            wFile.Write(tubeData.Mult3);
            wFile.Write(tubeData.nm1);
            wFile.Write(tubeData.nm2);
            wFile.Write(tubeData.nh);
            DummyWrite(4); //4 dummy bytes for byte alignment

            wFile.Write(tubeData.SPLDesired);
            wFile.Write(tubeData.Chi);
            // Any nonzero chiSW is stored as 1. The reader gets back the byte, either 0 or 1, not
            // the original value.
            if (tubeData.chiSW == 0)      //v18     chiSW is adjusted to an integer value 1 or 0 prior to writing file, this allows chiSW to be in1it instead of bool for vb6 compatability
            {
                wFile.Write(nullByte);
            }
            else
            {
                wFile.Write(oneByte);
            }
            DummyWrite(7); //7 dummy bytes for byte alignment
            wFile.Write(tubeData.ChiMin);
            wFile.Write(tubeData.ChiMax);
            wFile.Write(tubeData.ErrRefl);

            // Only the low byte of DoAR is kept. A value of 256 or more does not round-trip.
            wFile.Write((byte)config.DoAR);     //v18

            DummyWrite(7); //7 dummy bytes for byte alignment
            wFile.Write(nullByte);

            //Write Eartip.manufacturer                   
            for (n = 0; n < 20; n++)
            {
                if (n < earTip.manufacturer.Length)
                {
                    wFile.Write((byte)earTip.manufacturer[n]);
                }
                else
                {
                    wFile.Write(nullByte); //write null chars for remaining letters        
                }
            }
            DummyWrite(3); //3 dummy bytes for byte alignment
            wFile.Write(earTip.MaxSmallDiamSize);     //v18 all adjustments were made considering this value, so is not updated within this function.    
            // Every ear-tip name record starts with a 1 byte rather than 0. The reader skips
            // position 0 of each 21-byte record either way.
            for (n = 0; n < 20; n++)
            {
                wFile.Write(oneByte);       //v18 needs to be 1, since 0 (1st position has no name when loaded using csv structure2excel macro)
                // The stored names, numbers and diameters are overwritten with fixed filler values
                // here, so whatever earTip held before this call is not what gets written.
                // Example: number[3] is 23 and ManuDiam[3] is 3.0.
                earTip.names[n] = "abcd1234abcd1234abcd";
             
                for (int j = 0;j<20;j++)
                    if (j < earTip.names[n].Length)
                    {
                        wFile.Write((byte)earTip.names[n][j]);
                    }
                    else
                    {
                        wFile.Write(nullByte); //write null chars for remaining letters      
                    }
            }
            for (n = 0; n<20; n++)
            {
                earTip.number[n] = n + 20;      //v18 again 1st position is empty in memory but not written to file
            wFile.Write(earTip.number[n]);
            }
            for (n = 0; n < 20; n++)
            {
                earTip.ManuDiam[n] = n;         //v18
                wFile.Write(earTip.ManuDiam[n]);
            }
            for (n = 0; n< 20; n++)
            {
                earTip.TableDiam[n] = n;        //v18
                wFile.Write(earTip.TableDiam[n]);
            }
            wFile.Write(earTip.SelectedEartip);
            // The bool is stored as a single byte, 1 or 0, and the reader treats any nonzero byte
            // as true.
            if (earTip.UseLargeDiam) wFile.Write(oneByte);
            else wFile.Write(nullByte);
            // config.UseLargeDiam is updated from earTip as a side effect of writing. Because
            // config is a struct passed by value, the caller does not see this change.
            config.UseLargeDiam = earTip.UseLargeDiam;      //v18  if the probe is connect and its response is within theEartipThresholdForSmallDiameter then the tip type used in this calibration run is written to the binary file  MicSelectedSmallEartipNumber
            DummyWrite(3); //3 dummy bytes for byte alignment
            wFile.Write(config.TotalBuffersAcquired);
            wFile.Write(config.ValidBuffers);
            wFile.Write(config.TimeCompleted);
            wFile.Write(config.Version);
            wFile.Write(config.ixloLow);    //out
            wFile.Write(config.ixloHi);     //out
            wFile.Write(config.Ampmult1);   //out   
            wFile.Write(config.Ampmult2);   //out
            wFile.Write(config.ActualLongTubeSPL);
            wFile.Write(config.swDiameter);
            wFile.Write(config.swWeights);
            wFile.Write(config.swCalib);

            wFile.Write(config.swThreshold);

            wFile.Write(config.AnalysisFreqLow);
            wFile.Write(config.AnalysisFreqHi);
            wFile.Write(config.ixloLowDec);         //out
            wFile.Write(config.ixloHiDec);     //out      
            wFile.Write(config.FinalLen1);
            wFile.Write(config.FinalLen2);
            wFile.Write(config.FinalChi);
            wFile.Write(config.FinalErrorRMS);
            wFile.Write(config.iterations);
            DummyWrite(4);  //4 dummy bytes for byte alignment
            wFile.Write(config.FixedW2);
            wFile.Write(config.dllversion);
            // 340 reserved bytes before the channel counts, matched by DummyRead(336) and
            // DummyRead(4).
            DummyWrite(336);
            DummyWrite(4); //4 dummy bytes for byte alignment
            wFile.Write(config.OutputChannels);
            wFile.Write(config.InputChannels);
            // The leading zero byte of the 5-byte DriverType field: one zero byte followed by up
            // to 4 characters.
            wFile.Write(nullByte);    //dummy byte for byte alignment
            for (n = 0; n < 4; n++)
            {
                if (n < config.DriverType.Length)
                {
                    // This overload writes a char, not a byte. BinaryWriter encodes chars as
                    // UTF-8, so a character above 0x7F takes more than one byte and shifts every
                    // later field.
                    wFile.Write(config.DriverType[n]);
                }
                else
                {
                    wFile.Write(nullByte);   //write null chars for remaining letters   
                }
            }
            DummyWrite(21); //21 dummy bytes for byte alignment
            DummyWrite(2);           //diffonsetind               
            wFile.Write(config.ActualShortTubeSPL);
            wFile.Write(config.nm1logLarge);
            wFile.Write(config.nm2logLarge);
            wFile.Write(config.nhlogLarge);
            wFile.Write(config.nm1logSmall);
            wFile.Write(config.nm2logSmall);
            wFile.Write(config.nhlogSmall);
            wFile.Write(config.swLinearSmoother);
            wFile.Write(config.FracOctLog);
            wFile.Write(config.NumberOfTests);  //out - number of best attempts for standard mode calibrations where setting.Std=3
            wFile.Write(config.BestTest);       //out - the best test out of setting.Std attempts
            //useless or unknown variables
            wFile.Write(airVec.c);
            wFile.Write(airVec.rho);
            wFile.Write(airVec.eta);
            wFile.Write(airVec.nu);
            wFile.Write(airVec.gamma1);
            wFile.Write(config.nd2);
            // r0's length is the record count for every array that follows. q0_f, zcTube,
            // PhaseVelocity, both waveforms and the four SPL arrays must each hold at least that
            // many entries, and the _dec arrays at least half as many, or an index exception is
            // thrown after part of the file is written.
            int variableSize = output.r0.Length;//v18
            wFile.Write(variableSize);          //v18    database size
            n = 0;
            // Complex values are stored as two doubles: real part first, then imaginary part.
            for (; n < variableSize; n++)
            {
                wFile.Write(output.r0[n].Real);
                wFile.Write(output.r0[n].Imaginary);
            }
            n = 0;
            for (; n < variableSize; n++)
            {
                wFile.Write(output.q0_f[n].Real);
                wFile.Write(output.q0_f[n].Imaginary);
            }
            n = 0;
            for (; n < variableSize; n++)
            {
                wFile.Write(output.zcTube[n].Real);
                wFile.Write(output.zcTube[n].Imaginary);
            }


            n = 0;      //v18
            for (; n < variableSize; n++)
            {
                wFile.Write(output.PhaseVelocity[n]);
            }
            n = 0;      //v18  used in vb6 applications for postprocessing the waveforms into an impulse response
            for (; n < variableSize; n++)
            {
                wFile.Write(output.waveformTube1[n]);
            }
            n = 0;
            for (; n < variableSize; n++)
            {
                wFile.Write(output.waveformTube2[n]);
            }

            n = 0;      //v18  not used in vb6 applications 
            for (; n < variableSize; n++)
            {
                wFile.Write(output.shortTubeSPLsig[n]);
            }
            n = 0;
            for (; n < variableSize; n++)
            {
                wFile.Write(output.shortTubeSPLn[n]);
            }
            n = 0;      //same output used for both long and short tubes, this tube has no SPL calibrated value, just the magnitude
            for (; n < variableSize; n++)
            {
                wFile.Write(output.longTubeSPLsig[n]);
            }
            n = 0;
            for (; n < variableSize; n++)
            {
                wFile.Write(output.longTubeSPLn[n]);
            }

            //*******************************************************************************
            //Fractional Octaved Equivalents for smaller phase veloc ware that is less altered by acausal noise effects as with the standard open circuit response
            n = 0;      //In order to preserve backward compatibility - additional variables must be added at the end of the structure
            // The half-size arrays use integer division, so an odd size rounds down. Example: 2049
            // entries give 1024 _dec entries.
            for (; n < variableSize / 2; n++)   //v18
            {
                wFile.Write(output.r0_dec[n].Real);
                wFile.Write(output.r0_dec[n].Imaginary);
            }
            n = 0;
            for (; n < variableSize / 2; n++)
            {
                wFile.Write(output.q0_f_dec[n].Real);
                wFile.Write(output.q0_f_dec[n].Imaginary);
            }
            n = 0;
            for (; n < variableSize / 2; n++)
            {
                wFile.Write(output.zcTube_dec[n].Real);
                wFile.Write(output.zcTube_dec[n].Imaginary);
            }
            n = 0;
            for (; n < variableSize / 2; n++)
            {
                wFile.Write(output.PhaseVelocity_dec[n]);
            }
            //*******************************************************************************

            wFile.Close();
        }

        /// <summary>
        /// Writes the given number of zero bytes as layout padding. A count of zero or less writes
        /// nothing.
        /// </summary>
        private void DummyWrite(int bytes)
        {
            byte zero = 0;
            for (int n = 0; n < bytes; n++)
            {
                wFile.Write(zero);
            }
        }    //  write dummy bytes	


        /// <summary>
        /// Reads the layout produced by WriteCalibrationFile in the same order. A file that is
        /// shorter than the header throws EndOfStreamException. Nothing below is wrapped in
        /// try/finally, so an exception leaves the file handle open.
        /// </summary>
        public void ReadCalibrationFile(string fileName,
            out CalibrationConfig config, out TubeData tubeData, out AirVec airVec, out CalibrationOutput output)
        {
            //Read entire structure from file
            rFile = new BinaryReader(File.Open(fileName, FileMode.Open));

            //Initialize all calibration structures            
            config = new CalibrationConfig();
            airVec = new AirVec();
            output = new CalibrationOutput();
            tubeData = new TubeData();


            // The leading 4 bytes are read and discarded.
            rFile.ReadInt32();
            DummyRead(4);	/*DummyByte4, AdResolutionBits read in but not necessary			*/
            config.AdMaxVolts = rFile.ReadDouble();
            config.DaMaxVolts = rFile.ReadDouble();
            config.AdMaxBinary = rFile.ReadInt32();
            config.DaMaxBinary = rFile.ReadInt32();

            //*******************
            config.SampleRate = rFile.ReadInt32();
            config.BufferSize = rFile.ReadInt32();
            config.BufferSizeEval = rFile.ReadInt32();
            //*******************

            //Read config.SiteId
            int n;
            // Each 21-byte name field is decoded from index 1, skipping the leading byte. Every
            // byte becomes the char with the same code, and zero bytes are dropped wherever they
            // occur, so a name with an embedded zero comes back joined together. ReadBytes returns
            // fewer bytes at end of file, and indexing such a short array throws.
            byte[] nameBytes = new byte[21];
            nameBytes = rFile.ReadBytes(21);
            config.SiteId = "";
            for (n = 1; n < 21; n++)
            {
                if (nameBytes[n] != 0x0)
                {
                    config.SiteId += ((char)nameBytes[n]).ToString();
                }
            }

            //Read config.OperatorId  
            nameBytes = rFile.ReadBytes(21);
            config.OperatorId = "";
            for (n = 1; n < 21; n++)
            {
                if (nameBytes[n] != 0x0)
                {
                    config.OperatorId += ((char)nameBytes[n]).ToString();
                }
            }
            //Read config.ProbeId    
            nameBytes = rFile.ReadBytes(21);
            config.ProbeId = "";
            for (n = 1; n < 21; n++)
            {
                if (nameBytes[n] != 0x0)
                {
                    config.ProbeId += ((char)nameBytes[n]).ToString();
                }
            }
            DummyRead(5);

            config.StartTime = rFile.ReadDouble();
            //Read FilterFile     
            nameBytes = rFile.ReadBytes(21);
            config.FilterFile = "";
            for (n = 1; n < 21; n++)
            {
                if (nameBytes[n] != 0x0)
                {
                    config.FilterFile += ((char)nameBytes[n]).ToString();
                }
            }

            DummyRead(21);
            DummyRead(6);	/*DummyByte21476,DummyByteArray_2 NPlus1 for byte alignment*/


            // Each block of 128 doubles is read in one piece, 1024 bytes, and converted with
            // BitConverter, which uses the machine's byte order. This matches the little-endian
            // writer on x86 and x64.
            byte[] micArrayBytes = new byte[(128 * 8)];
            config.MicFreqArray = new double[128];
            config.MicSenseArray = new double[128];
            config.MicPhaseArray = new double[128];
            micArrayBytes = rFile.ReadBytes(128 * 8);
            for (n = 0; n < 128; n++)
            {
                config.MicFreqArray[n] = BitConverter.ToDouble(micArrayBytes, n * 8);
            }

            micArrayBytes = rFile.ReadBytes(128 * 8);
            for (n = 0; n < 128; n++)
            {
                config.MicSenseArray[n] = BitConverter.ToDouble(micArrayBytes, n * 8);
            }

            micArrayBytes = rFile.ReadBytes(128 * 8);
            for (n = 0; n < 128; n++)
            {
                config.MicPhaseArray[n] = BitConverter.ToDouble(micArrayBytes, n * 8);
            }
            //Read small ST file
            nameBytes = rFile.ReadBytes(21);
            config.SmallStimFile1Name = "";
            for (n = 1; n < 21; n++)
            {
                if (nameBytes[n] != 0x0)
                {
                    config.SmallStimFile1Name += ((char)nameBytes[n]).ToString();
                }
            }
            nameBytes = rFile.ReadBytes(21);
            config.SmallStimFile2Name = "";
            for (n = 1; n < 21; n++)
            {
                if (nameBytes[n] != 0x0)
                {
                    config.SmallStimFile2Name += ((char)nameBytes[n]).ToString();
                }
            }
            //Read large ST file
            nameBytes = rFile.ReadBytes(21);
            config.LargeStimFile1Name = "";
            for (n = 1; n < 21; n++)
            {
                if (nameBytes[n] != 0x0)
                {
                    config.LargeStimFile1Name += ((char)nameBytes[n]).ToString();
                }
            }
            nameBytes = rFile.ReadBytes(21);
            config.LargeStimFile2Name = "";
            for (n = 1; n < 21; n++)
            {
                if (nameBytes[n] != 0x0)
                {
                    config.LargeStimFile2Name += ((char)nameBytes[n]).ToString();
                }
            }

            //Read config.ProbeFilename    
            nameBytes = rFile.ReadBytes(21);
            config.ProbeFilename = "";
            for (n = 1; n < 21; n++)
            {
                if (nameBytes[n] != 0x0)
                {
                    config.ProbeFilename += ((char)nameBytes[n]).ToString();
                }
            }

            DummyRead(7);	/*7 dummy bytes for byte alignment		*/
            config.InitialChi = rFile.ReadDouble();
            DummyRead(504);	/*DummyByte3, Reserves room for added variables in future*/

            config.BufferNumber = rFile.ReadInt32();
            config.CircShift = rFile.ReadInt32();   //v18

            //*******************
            config.Temperature = rFile.ReadDouble();
            //*******************

            config.StoppingCondition = rFile.ReadInt32(); //v18  out

            // The integer thousandths are turned back into fractions. Example: 12 becomes 0.012.
            config.TCARThreshold = (rFile.ReadInt32() / 1000.0);
            config.EARThreshold = (rFile.ReadInt32() / 1000.0);

            DummyRead(21);				/*21 dummy bytes for byte alignment*/

            DummyRead(7);						/*DummyByteHeader_2*/
            //Read LongTubeId    
            byte[] tubeIdBytes = new byte[11];
            tubeIdBytes = rFile.ReadBytes(11);
            tubeData.LongTubeId = "";
            for (n = 1; n < 11; n++)
            {
                if (tubeIdBytes[n] != 0x0)
                {
                    tubeData.LongTubeId += ((char)tubeIdBytes[n]).ToString();
                }
            }
            //Read tubeData.ShortTubeId    
            tubeIdBytes = rFile.ReadBytes(11);
            tubeData.ShortTubeId = "";
            for (n = 1; n < 11; n++)
            {
                if (tubeIdBytes[n] != 0x0)
                {
                    tubeData.ShortTubeId += ((char)tubeIdBytes[n]).ToString();
                }
            }
            DummyRead(2); //DummyByte5 2 dummy bytes for byte alignment

            tubeData.LongTubeLength = rFile.ReadDouble();
            tubeData.ShortTubeLength = rFile.ReadDouble();
            tubeData.TubeDiam = rFile.ReadDouble();
            tubeData.StartAmp = rFile.ReadDouble();
            tubeData.EndIncident = rFile.ReadDouble();
            tubeData.ThresholdEndSample = rFile.ReadInt32();

            DummyRead(4); //4 dummy bytes for byte alignment
            tubeData.EndAmp = rFile.ReadDouble();
            tubeData.Mult1 = rFile.ReadDouble();
            tubeData.Mult2 = rFile.ReadDouble();
            tubeData.Mult3 = rFile.ReadDouble();
            tubeData.nm1 = rFile.ReadInt32();
            tubeData.nm2 = rFile.ReadInt32();
            tubeData.nh = rFile.ReadInt32();
            DummyRead(4); //4 dummy bytes for byte alignment
            tubeData.SPLDesired = rFile.ReadDouble();
            tubeData.Chi = rFile.ReadDouble();
            // The raw byte, 0 or 1 as written, is stored directly into chiSW.
            tubeData.chiSW = rFile.ReadByte();
            DummyRead(7);/*DummyByte74, 7 dummy bytes for byte alignment*/
            tubeData.ChiMin = rFile.ReadDouble();
            tubeData.ChiMax = rFile.ReadDouble();
            tubeData.ErrRefl = rFile.ReadDouble();

            config.DoAR = rFile.ReadByte();   //out
            /*DummyByte78, 7 dummy bytes for byte alignment*/
            DummyRead(7);
            //Read earTip.manufacturer    
            nameBytes = rFile.ReadBytes(21);
            earTip.manufacturer = "";
            for (n = 1; n < 21; n++)
            {
                if (nameBytes[n] != 0x0)
                {
                    earTip.manufacturer += ((char)nameBytes[n]).ToString();
                }
            }
            /*DummyByte9, 3 dummy bytes for byte alignment*/
            DummyRead(3);

            earTip.MaxSmallDiamSize = rFile.ReadInt32();
            earTip.names = new string[20];
            earTip.number = new int[20];
            earTip.ManuDiam = new float64[20];
            earTip.TableDiam = new float64[20];

            for (n = 0; n < 20; n++)
            {
                //Read Eartip traits  
                nameBytes = rFile.ReadBytes(21);
                earTip.names[n] = "";
                for (int j = 1; j < 21; j++)
                {
                    if (nameBytes[j] != 0x0)
                    {
                        earTip.names[n] += ((char)nameBytes[j]).ToString();
                    }
                }
            }
            for (n = 0; n < 20; n++)
            {
                earTip.number[n] = rFile.ReadInt32();
            }
            for (n = 0; n < 20; n++)
            {
                earTip.ManuDiam[n] = rFile.ReadDouble();
            }
            for (n = 0; n < 20; n++)
            {
                earTip.TableDiam[n] = rFile.ReadDouble();
            }
            earTip.SelectedEartip = rFile.ReadInt32();
            // Any nonzero byte counts as true.
            earTip.UseLargeDiam = rFile.ReadByte() == 0 ? false : true;

            // config.UseLargeDiam is kept equal to the flag stored in the ear-tip record.
            config.UseLargeDiam = earTip.UseLargeDiam;
            /*DummyByte10, 3 dummy bytes for byte alignment                             */
            DummyRead(3);
            config.TotalBuffersAcquired = rFile.ReadInt32();    //ok
            config.ValidBuffers = rFile.ReadInt32();            //ok
            config.TimeCompleted = rFile.ReadDouble();          //ok
            config.Version = rFile.ReadDouble();            //ok
            config.ixloLow = rFile.ReadInt32();
            config.ixloHi = rFile.ReadInt32();
            config.Ampmult1 = rFile.ReadDouble();
            config.Ampmult2 = rFile.ReadDouble();
            config.ActualLongTubeSPL = rFile.ReadDouble();
            config.swDiameter = rFile.ReadInt32();          //ok
            config.swWeights = rFile.ReadInt32();           //ok
            config.swCalib = rFile.ReadInt32();            //ok
            config.swThreshold = rFile.ReadInt32();             //ok
            config.AnalysisFreqLow = rFile.ReadInt32();           //ok
            config.AnalysisFreqHi = rFile.ReadInt32();           //ok
            config.ixloLowDec = rFile.ReadInt32();
            config.ixloHiDec = rFile.ReadInt32();
            config.FinalLen1 = rFile.ReadDouble();          //ok
            config.FinalLen2 = rFile.ReadDouble();           //ok
            config.FinalChi = rFile.ReadDouble();           //ok
            config.FinalErrorRMS = rFile.ReadDouble();           //ok
            config.iterations = rFile.ReadInt32();          //ok
            DummyRead(4);	/*dummy alignment with next 64 bit variable(v18)*/
            config.FixedW2 = rFile.ReadDouble();              //ok
            config.dllversion = rFile.ReadDouble();           //ok
            DummyRead(336);
            DummyRead(4);
            config.OutputChannels = rFile.ReadInt32();
            config.InputChannels = rFile.ReadInt32();

            //Read Driver   
            byte[] driverTypeBytes = new byte[5];
            driverTypeBytes = rFile.ReadBytes(5);
            config.DriverType = "";
            for (n = 1; n < 5; n++)
            {
                if (driverTypeBytes[n] != 0x0)
                {
                    config.DriverType += ((char)driverTypeBytes[n]).ToString();
                }
            }

            DummyRead(21);  /*DummyByteHeader_3*/
            DummyRead(2);
            config.ActualShortTubeSPL = rFile.ReadDouble();
            config.nm1logLarge = rFile.ReadInt32();
            config.nm2logLarge = rFile.ReadInt32();
            config.nhlogLarge = rFile.ReadInt32();
            config.nm1logSmall = rFile.ReadInt32();
            config.nm2logSmall = rFile.ReadInt32();
            config.nhlogSmall = rFile.ReadInt32();
            config.swLinearSmoother = rFile.ReadInt32();
            config.FracOctLog = rFile.ReadInt32();

            //***************************
            config.NumberOfTests = rFile.ReadInt32();
            config.BestTest = rFile.ReadInt32();         //*************
                                                         //***************************

            airVec.c = rFile.ReadDouble();
            airVec.rho = rFile.ReadDouble();
            airVec.eta = rFile.ReadDouble();
            airVec.nu = rFile.ReadDouble();
            airVec.gamma1 = rFile.ReadDouble();

            config.nd2 = rFile.ReadInt32();

            //***************************
            int variableSize = rFile.ReadInt32();
            //***************************
            //each entry holds 3 complex and 7 real values, each half-size entry 3 complex and 1 real value
            long requiredBytes = (long)variableSize * (3 * 16 + 7 * 8) + (long)(variableSize / 2) * (3 * 16 + 8);
            // A negative count, or one that needs more bytes than remain in the stream, is
            // rejected before any array is allocated. Extra trailing bytes are allowed and
            // ignored.
            if (variableSize < 0 || requiredBytes > rFile.BaseStream.Length - rFile.BaseStream.Position)
            {
                throw new InvalidDataException("Calibration file has an invalid data size: " + variableSize);
            }
            //v18
            output.r0 = new Complex[variableSize];
            output.q0_f = new Complex[variableSize];
            output.zcTube = new Complex[variableSize];

            // The half-size arrays use integer division, which matches the writer. A count of 0
            // gives empty arrays throughout.
            output.r0_dec = new Complex[variableSize / 2];
            output.q0_f_dec = new Complex[variableSize / 2];
            output.zcTube_dec = new Complex[variableSize / 2];

            output.PhaseVelocity = new float64[variableSize];
            output.waveformTube1 = new float64[variableSize];
            output.waveformTube2 = new float64[variableSize];
            output.shortTubeSPLn = new float64[variableSize];
            output.shortTubeSPLsig = new float64[variableSize];
            output.longTubeSPLn = new float64[variableSize];
            output.longTubeSPLsig = new float64[variableSize];
            output.PhaseVelocity_dec = new float64[variableSize / 2];

            n = 0;
            for (; n < (variableSize); n++)
            {
                // C# evaluates arguments left to right, so the first double read is the real part,
                // matching the writer's order.
                output.r0[n] = new Complex(rFile.ReadDouble(), rFile.ReadDouble());
            }
            n = 0;
            for (; n < (variableSize); n++)
            {
                output.q0_f[n] = new Complex(rFile.ReadDouble(), rFile.ReadDouble());
            }
            n = 0;
            for (; n < (variableSize); n++)
            {
                output.zcTube[n] = new Complex(rFile.ReadDouble(), rFile.ReadDouble());
            }

            n = 0;
            for (; n < (variableSize); n++)
            {
                output.PhaseVelocity[n] = rFile.ReadDouble();
            }
            n = 0;
            for (; n < (variableSize); n++)
            {
                output.waveformTube1[n] = rFile.ReadDouble();
            }
            n = 0;
            for (; n < (variableSize); n++)
            {
                output.waveformTube2[n] = rFile.ReadDouble();
            }

            n = 0;
            for (; n < (variableSize); n++)
            {
                output.shortTubeSPLsig[n] = rFile.ReadDouble();
            }
            n = 0;
            for (; n < (variableSize); n++)
            {
                output.shortTubeSPLn[n] = rFile.ReadDouble();
            }
            n = 0;
            for (; n < (variableSize); n++)
            {
                output.longTubeSPLsig[n] = rFile.ReadDouble();
            }
            n = 0;
            for (; n < (variableSize); n++)
            {
                output.longTubeSPLn[n] = rFile.ReadDouble();
            }
            //Fractional Octaved Equivalents for smaller phase veloc are
            n = 0;
            for (; n < (variableSize / 2); n++)     //ok
            {
                output.r0_dec[n] = new Complex(rFile.ReadDouble(), rFile.ReadDouble());
            }
            n = 0;
            for (; n < (variableSize / 2); n++)
            {
                output.q0_f_dec[n] = new Complex(rFile.ReadDouble(), rFile.ReadDouble());
            }
            n = 0;
            for (; n < (variableSize / 2); n++)
            {
                output.zcTube_dec[n] = new Complex(rFile.ReadDouble(), rFile.ReadDouble());
            }

            n = 0;
            for (; n < (variableSize / 2); n++)     //ok
            {
                output.PhaseVelocity_dec[n] = rFile.ReadDouble();
            }

            rFile.Close();
        }


        /// <summary>
        /// Consumes and discards the given number of padding bytes. Reading past the end of the
        /// stream throws EndOfStreamException.
        /// </summary>
        private void DummyRead(int bytes)
        {
            for (int n = 0; n < bytes; n++)
            {
                rFile.ReadByte();
            }
        }   //  read dummy bytes	
    }
}
