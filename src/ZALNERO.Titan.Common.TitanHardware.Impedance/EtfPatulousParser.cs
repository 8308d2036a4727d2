/*
 * Turns a raw ETF patulous record into XML. The caller's test settings replace the Settings
 * element, then an ETF3 header and its NoOfPoints time/compliance points are read from the byte
 * array and written as XYZData elements under Measured/Measurement. Values are scaled and written
 * with XmlConvert, so the text does not depend on the current culture.
 */
using System;
using System.Xml;
using ZALNERO.Common.CommonTools.MarshalTools;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Common.TitanHardware.Impedance.Structures;
using ZALNERO.Titan.Common.TitanHardware.Sync;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance
{
    public class EtfPatulousParser : IDataParser
    {
        public virtual int Id
        {
            get { return (int)ImpedanceDataId.EtfPatulousRawData; }
        }

        public ModuleId ModuleId
        {
            get { return ModuleId.Impedance; }
        }

        public virtual string TestName
        {
            get { return "ETF Patulous"; }
        }

        /// <summary>
        /// The minimum size is taken from ReflexDataFileStruct, not from the ETF3 structures that
        /// Parse reads.
        /// </summary>
        public bool CheckFormat(int length, byte version)
        {
            if (length  < (System.Runtime.InteropServices.Marshal.SizeOf(typeof(ReflexDataFileStruct))))
                return false;
            return version <= 3;
        }

        public void Parse(Side side, byte[] data, ref int offset, XmlElement recordedElement, int length,
            XmlElement testSettings, byte version)
        {
            XmlElement settingsNode = recordedElement.AutoGetElement("Settings");
            // Without an owner document the settings cannot be imported, and without settings
            // there is nothing to copy, so in either case the existing Settings element is left as
            // it is.
            if (recordedElement.OwnerDocument != null && testSettings != null)
                recordedElement.ReplaceChild(recordedElement.OwnerDocument.ImportNode(testSettings, true),
                    settingsNode);

            XmlElement measurementNode = recordedElement.AutoGetElement("Measured");
            measurementNode.WriteValue("XYDataOrigin", "TestData");

            // Reads the header at offset and advances it past the header; the points follow
            // directly, and each read advances offset again.
            var etf3DataFileStruct = data.ReadStructure<ETF3DataFileStruct>(ref offset);
            measurementNode.WriteValue("EarSide", side);
            var measurementElement = measurementNode.AutoGetElement("Measurement");
            for (var i = 0; i < etf3DataFileStruct.NoOfPoints; i++)
            {
                var etf3Point = data.ReadStructure<ETF3Point>(ref offset);
                ReadLine(measurementElement, etf3Point);
            }
            // Leaves offset at the value of length, whatever the points consumed, so the caller
            // resumes from there.
            offset = length;
        }

        /// <summary>
        /// X is Time divided by 100 and Y is Compliance divided by 1000, each rounded to 4
        /// decimals. For example, Time 250 and Compliance 1234 give X 2.5 and Y 1.234.
        /// </summary>
        private void ReadLine(XmlElement measured, ETF3Point etf3Point)
        {
            XmlElement element = measured.AddElement("XYZData");
            element.WriteValue("X", XmlConvert.ToString(Math.Round(etf3Point.Time / 100d, 4)));
            element.WriteValue("Y", XmlConvert.ToString(Math.Round(etf3Point.Compliance / 1000d, 4)));
        }
    }
}
