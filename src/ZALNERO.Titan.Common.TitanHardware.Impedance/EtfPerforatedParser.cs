/*
 * Turns a raw ETF perforated record into XML. After the caller's settings replace Settings, the
 * ETF2 header is read and its NoOfPoints time/pressure curve points go under Measured/Measurement
 * as XYData. Up to three open events and three close events from the header go into separate
 * Measurement elements holding an OpenList and a CloseList. Curve times and event times use
 * different scales, chosen by ReadLine's isCurvePoint flag.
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
    public class EtfPerforatedParser : IDataParser
    {
        public virtual int Id
        {
            get { return (int)ImpedanceDataId.EtfPerforatedRawData; }
        }

        public ModuleId ModuleId
        {
            get { return ModuleId.Impedance; }
        }

        public virtual string TestName
        {
            get { return "ETF Perforated "; }
        }

        public bool CheckFormat(int length, byte version)
        {
            if (length < (System.Runtime.InteropServices.Marshal.SizeOf(typeof(ReflexDataFileStruct))))
                return false;
            return version <= 3;
        }

        public void Parse(Side side, byte[] data, ref int offset, XmlElement recordedElement, int length,
            XmlElement testSettings, byte version)
        {
            // Time value that marks an unused event slot; the event loops stop at the first slot
            // that carries it.
            short unusedSlotTime = MeasurementBase.NoData;

            XmlElement settingsNode = recordedElement.AutoGetElement("Settings");
            if (recordedElement.OwnerDocument != null && testSettings != null)
                recordedElement.ReplaceChild(recordedElement.OwnerDocument.ImportNode(testSettings, true),
                    settingsNode);

            XmlElement recordOutputElement = recordedElement.AutoGetElement("Measured");
            recordOutputElement.WriteValue("XYDataOrigin", "ETF2TestData");

            var etf2DataFileStruct = data.ReadStructure<ETF2DataFileStruct>(ref offset);
            recordOutputElement.WriteValue("EarSide", side);
            var measurementElement = recordOutputElement.AutoGetElement("Measurement");
            // Each ReadStructure call advances offset past one point.
            for (var i = 0; i < etf2DataFileStruct.NoOfPoints; i++)
            {
                var etf2Point = data.ReadStructure<ETF2Point>(ref offset);
                ReadLine(measurementElement, etf2Point, true);
            }

            //Required to handle empty lists
            XmlElement openList = null;
            XmlElement closeList = null;
            // The header has three open slots, and any slots after the first unused one are
            // ignored. The list element is created only when slot 0 is used. An unused slot breaks
            // the loop before openList is touched, so openList is never used while null.
            for (var count = 0; count < 3; count++)
            {
                var openTime = etf2DataFileStruct.OpenTime[count];
                var openPressure = etf2DataFileStruct.OpenPressure[count];
                var eventPoint = new ETF2Point();
                eventPoint.Time = openTime;
                eventPoint.Pressure = openPressure;
                if (openTime == unusedSlotTime)
                    break;
                if (count == 0)
                {
                    // The open events get their own Measurement element via AddElement, separate
                    // from the Measurement element holding the curve points.
                    openList = recordOutputElement.AddElement("Measurement").AddElement("OpenList");
                }
                ReadLine(openList, eventPoint, false);
            }

            // Close events follow the same slot rules as the open events and go into their own
            // CloseList.
            for (var count = 0; count < 3; count++)
            {
                var closeTime = etf2DataFileStruct.CloseTime[count];
                var closePressure = etf2DataFileStruct.ClosePressure[count];
                var eventPoint = new ETF2Point();
                eventPoint.Time = closeTime;
                eventPoint.Pressure = closePressure;
                if (closeTime == unusedSlotTime)
                    break;
                if (count == 0)
                {
                    closeList = recordOutputElement.AddElement("Measurement").AddElement("CloseList");
                }
                ReadLine(closeList, eventPoint, false);
            }
            // offset is set to length regardless of the bytes consumed.
            offset = length;
        }

        /// <summary>
        /// Curve point times are divided by 100 while event times are multiplied by 10, so Time 250
        /// gives X 2.5 on the curve but 2500 as an event. Y is the stored pressure, written with
        /// XmlConvert for culture-independent text.
        /// </summary>
        private void ReadLine(XmlElement measured, ETF2Point etf2Point, bool isCurvePoint)
        {
            XmlElement element = measured.AddElement("XYData");

            element.WriteValue("X", isCurvePoint
                                        ? XmlConvert.ToString(Math.Round(etf2Point.Time / 100d, 4))
                                        : XmlConvert.ToString(Math.Round(etf2Point.Time*10d, 4)));
            element.WriteValue("Y", XmlConvert.ToString(Math.Round((double)etf2Point.Pressure, 4)));
        }
    }
}
