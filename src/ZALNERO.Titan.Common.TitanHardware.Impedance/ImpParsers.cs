/*
 * Turns one binary tymp record into XML. CheckFormat first checks the buffer length and version.
 * Parse copies the test settings into the record and reads the fixed header at the caller's
 * offset. It then writes the scaled header values under Measured and reads NoOfPoints curve points
 * after the header. Finally it sets the offset to the record length. The three ETF parsers change
 * only Id and TestName, and that name decides whether the Calculated display block is written.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using ZALNERO.Common.CommonTools.MarshalTools;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Common.TitanHardware.Impedance.Structures;
using ZALNERO.Titan.Common.TitanHardware.Sync;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance
{
    public class EtfNonPreforatedParser3 : ImpParser
    {
        /// <summary>
        /// Each test variant combines the tymp module id with its own code, here 0x3001, against 1
        /// for the plain tymp parser.
        /// </summary>
        public override int Id { get { return (int)ModuleId.Tymp | 0x3001; } }

        public override string TestName { get { return "ETF Non Perforated 3"; } }
    }

    public class EtfNonPreforatedParser2 : ImpParser
    {
        public override int Id { get { return (int)ModuleId.Tymp | 0x2001; } }

        public override string TestName { get { return "ETF Non Perforated 2"; } }
    }

    public class EtfNonPreforatedParser1 : ImpParser
    {
        public override int Id { get { return (int)ModuleId.Tymp | 0x1001; } }

        public override string TestName { get { return "ETF Non Perforated 1"; } }
    }

    public class ImpParser : IDataParser
    {
        public virtual int Id { get { return (int)ModuleId.Tymp | 1; } }
        public ModuleId ModuleId { get { return ModuleId.Tymp; } }
        public virtual string TestName { get { return "TYMP"; } }

        public bool CheckFormat(int length, byte version)
        {
            // A buffer shorter than the 30-byte header is rejected before any read.
            if (length < Marshal.SizeOf(typeof(ImpDataFileStruct))) //Basic property sanity check
                return false;
            // Only versions 0 and 1 are accepted.
            return version <= 1;
        }

        public void Parse(Side side, byte[] data, ref int offset, XmlElement recordedElement, int length, XmlElement testSettings, byte version)
        {
            var settingsDst = recordedElement.AutoGetElement("Settings");
            // ImportNode makes a deep copy owned by this document, which ReplaceChild needs when
            // the settings come from another document. If either is null, the Settings element
            // from AutoGetElement stays.
            if (recordedElement.OwnerDocument != null && testSettings != null)
                recordedElement.ReplaceChild(recordedElement.OwnerDocument.ImportNode(testSettings, true), settingsDst);
            
            var measuredDst = recordedElement.AutoGetElement("Measured");
            // The offset is passed by ref, so the point reads in the loop below continue after the
            // header.
            var header = data.ReadStructure<ImpDataFileStruct>(ref offset);
            measuredDst.WriteValue("XYDataOrigin", "TympTestData");
            measuredDst.WriteValue("EarSide", side);
            // Stored in thousandths: 1250 is written as 1.25.
            measuredDst.WriteValue("Volume", XmlConvert.ToString(Math.Round((header.EarCanalVolume / 1000.0), 4)));
            measuredDst.WriteValue("PeakPressure", header.PeakPressure);
            measuredDst.WriteValue("PressureGradient", header.GradientdaPa);

            measuredDst.WriteValue("VolumeGradient", XmlConvert.ToString(Math.Round(header.Gradientmmho / 1000.0, 4)));
            measuredDst.WriteValue("Compliance", Math.Round(header.StaticComp / 1000.0, 4));
            // The choice compares the raw compliance gradient, so it picks "Pressure" when it
            // holds the no-value marker 32700.
            measuredDst.WriteValue("Gradient", header.Gradientmmho != MeasurementBase.NoData ? "Compliance" : "Pressure");

            measuredDst.WriteValue("ProbeFrequency", header.ProbeToneFreq);
            measuredDst.WriteValue("TympType", header.Type);
            measuredDst.WriteValue("ZoomFactor", "1"); // Fixed at 1
            measuredDst.WriteValue("ForcedStart", "false");
            
            // True only when the out-of-range flag byte is 0; any other value marks the volume
            // invalid.
            measuredDst.WriteValue("IsValidVolume", header.EarCanalVolumeOutOfRange == 0);
            
            var measurementDst = measuredDst.AutoGetElement("Measurement");
            // A NoOfPoints of zero or less writes no XYZData elements.
            for (int i = 0; i < header.NoOfPoints; i++)
            {
                ReadLine(measurementDst, data.ReadStructure<TympPoint>(ref offset));
            }

            // Show Calculated curve for TYMP - not for ETF
            if (TestName == "TYMP")
            {
                // Only the base parser's TestName is "TYMP", so the ETF parsers never get this
                // block.
                var calculatedDst = recordedElement.AutoGetElement("Calculated");
                calculatedDst.WriteValue("ShowY", true);
                calculatedDst.WriteValue("ShowG", false);
                calculatedDst.WriteValue("ShowB", false);
                calculatedDst.WriteValue("ShowCompensated", true);
                calculatedDst.WriteValue("MaxY", false);
            }


            // Offset is set to length itself, not advanced by it, so the caller resumes at that
            // position however many bytes the points used.
            offset = length;
        }

        private void ReadLine(XmlElement measured, TympPoint tympPoint)
        {
            var impedanceLine = measured.AddElement("XYZData");

            impedanceLine.WriteValue("X", XmlConvert.ToString(Math.Round((double)tympPoint.Pressure, 4)));
            // Y is stored in thousandths like the header values, while X and Z are only rounded.
            impedanceLine.WriteValue("Y", XmlConvert.ToString(Math.Round(tympPoint.Y / 1000.0, 4)));
            impedanceLine.WriteValue("Z", XmlConvert.ToString(Math.Round((double)tympPoint.Phase, 4)));
        }
    }
}
