/*
 * Decodes a device data block, made of a DpDataFileStruct header followed by DpPoint records, into
 * an XML test record. Parse drives the work: it reads the structures in order through the caller's
 * shared offset and writes header values into Measured and Calculated/Pass. For each point,
 * ReadLine writes a Measured/TestLines/TestLine, scaling the values and looking up matching
 * frequency and level GUIDs in the test settings. WriteSpectrum stores the point's spectrum as
 * gzip-compressed, base64 XML under PrivateData/TestLines. CheckFormat is a separate gate on block
 * length and data version. Only Id and TestName are virtual, so a subclass can change only those.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using ZALNERO.Common.CommonTools.BitTools;
using ZALNERO.Common.CommonTools.CollectionTools;
using ZALNERO.Common.CommonTools.MarshalTools;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.Common.GeneralHardware.OAE;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Common.TitanHardware.OAE.Structures;
using ZALNERO.Titan.Common.TitanHardware.Sync;
using MathNet.Numerics;

namespace ZALNERO.Titan.Common.TitanHardware.OAE
{
    /// <summary>
    /// One parser instance holds no per-parse state, since its only fields are the read-only lookup
    /// tables.
    /// </summary>
    public class DpGramParser : IDataParser
    {
        private const double ReliabilityScale = 0.01; // Device data scales reliability values by this factor
        private const double LevelScale = 0.1; // Device data scales level values by this factor

        /// <summary>
        /// CheckFormat accepts only versions below this value, so 0 through 7.
        /// </summary>
        private const int SupportedDataVersion = 8;

        /// <summary>
        /// Each entry pairs a flag in DpPoint.TestPointDone with a criterion name. ReadLine emits
        /// the set ones in this array order, for example "Response NoiseLevel".
        /// </summary>
        private readonly Tuple<sbyte, DPCriteria>[] criteriaMap = new Tuple<sbyte, DPCriteria>[]
        {
            new Tuple<sbyte, DPCriteria>(64, DPCriteria.Response),
            new Tuple<sbyte, DPCriteria>(16, DPCriteria.DpAlignment),
            new Tuple<sbyte, DPCriteria>(8, DPCriteria.NoiseLevel),
            new Tuple<sbyte, DPCriteria>(32, DPCriteria.Repeatable)
        };

        /// <summary>
        /// Parse returns the text of the first entry whose flag is set in the header's PassRefer.
        /// The order Interrupted, Passed, Referred therefore sets the priority when several flags
        /// are set.
        /// </summary>
        private readonly Tuple<ushort, string>[] passReferMap = new Tuple<ushort, string>[]
        {
            new Tuple<ushort, string>((ushort)PassRefer.Interrupted, "CouldNotTest"),
            new Tuple<ushort, string>((ushort)PassRefer.Passed, "Pass"),
            new Tuple<ushort, string>((ushort)PassRefer.Referred, "Refer")
        };

        /// <summary>
        /// Virtual so DpIoParser can report its own feature id while reusing all parsing.
        /// </summary>
        public virtual int Id => (int)Feature.DPGram;

        public ModuleId ModuleId => ModuleId.DPGram;

        public virtual string TestName => "DPGram";

        /// <summary>
        /// Only checks that the block can hold one header. The length of the points after it is not
        /// validated here.
        /// </summary>
        public bool CheckFormat(int length, byte version) =>
            length >= Marshal.SizeOf(typeof(DpDataFileStruct)) && version < SupportedDataVersion;

        public void Parse(Side side, byte[] data, ref int offset, XmlElement recordedElement, int length,
            XmlElement testSettings, byte version)
        {
            // Settings, Measured and PrivateData are fetched with AutoGetElement, but Calculated
            // is always added, so parsing the same element twice gives two Calculated children.
            var settings = XmlHelper.AutoGetElement(recordedElement, "Settings");
            var measuredElement = XmlHelper.AutoGetElement(recordedElement, "Measured");
            var calculatedElement = XmlHelper.AddElement(recordedElement, "Calculated");
            var privateElement = XmlHelper.AutoGetElement(recordedElement, "PrivateData");
            // The Settings child is replaced by a deep copy of testSettings imported into the
            // record's document. This happens before the empty-data check, so even an empty block
            // gets its settings recorded.
            if (recordedElement.OwnerDocument != null)
            {
                recordedElement.ReplaceChild(
                    recordedElement.OwnerDocument.ImportNode(testSettings, true), settings);
            }

            // An empty block leaves Measured and Calculated empty and does not move offset.
            if (data.Length == 0)
            {
                return;
            }

            XmlHelper.WriteValue(measuredElement, "Earside", side);
            XmlHelper.WriteValue(measuredElement, "TestType", TestName);
            var structure = MarshalHelper.ReadStructure<DpDataFileStruct>(data, ref offset);
            XmlHelper.WriteValue(measuredElement, "Readonly", "false");
            XmlHelper.WriteValue(measuredElement, "PeakPressure", structure.Pressure);
            XmlHelper.WriteValue(measuredElement, "TestStatus", structure.PassRefer);
            var numTestPoints = structure.NumberOfTestPoints;
            // For version 0 the point count comes from NumberOfTestPoints, and the points follow
            // the header directly. Later versions take MeasuredPoints and skip 130 bytes first.
            if (version > 0) // Newer data versions hold 130 unused bytes before the test points
            {
                numTestPoints = structure.MeasuredPoints;
                offset += 130;
            }

            // ProbeCheckDeviation is written only from version 2 on.
            if (version > 1)
            {
                XmlHelper.WriteValue(measuredElement, "ProbeCorrelation", structure.ProbeCheckDeviation);
            }

            var testLines = XmlHelper.AddElement(measuredElement, "TestLines");
            for (var i = 0; i < numTestPoints; i++)
            {
                // Each read needs at least one byte left at offset. Once offset reaches the end of
                // data, the remaining iterations write nothing, so fewer TestLines than
                // numTestPoints can appear.
                if (data.Length > offset)
                {
                    var dpPoint = MarshalHelper.ReadStructure<DpPoint>(data, ref offset);
                    ReadLine(testLines, dpPoint, structure, testSettings);
                    WriteSpectrum(privateElement, dpPoint);
                }
            }

            XmlHelper.WriteValue(measuredElement, "TimeStamp", "0001-01-01T00:00:00");
            var duration = TimeSpan.FromSeconds(structure.TestTime);
            XmlHelper.WriteValue(measuredElement, "Duration", duration);
            // First throws InvalidOperationException if none of the three PassRefer flags is set.
            var passElement = XmlHelper.AddElement(calculatedElement, "Pass");
            XmlHelper.WriteValue(passElement, null, passReferMap.First(tuple => 
                BitHelper.IsBitSet((ushort)structure.PassRefer, tuple.Item1)).Item2);
            XmlHelper.WriteAttribute(passElement, "ReferReason", "Undefined");
            // Sets the caller's offset to length whatever the number of bytes actually consumed.
            offset = length;
        }

        private void ReadLine(XmlElement testLines, DpPoint dpPoint, DpDataFileStruct structure,
            XmlElement testSettings)
        {
            var measuredElement = XmlHelper.AddElement(testLines, "TestLine");
            // BinWidth is in Hz. For example, BinWidth 1000 gives 1.0 kHz, so DPBin 1600 becomes a
            // DpFrequency of 1.600.
            var binWidthKhz = dpPoint.BinWidth / 1000.0; // Bin width in kHz

            // Test point result bit map
            var testPointDone = dpPoint.TestPointDone;

            // Write measured data
            XmlHelper.WriteValue(measuredElement, "DPFound", BitHelper.IsBitSet(testPointDone, 1));
            XmlHelper.WriteValue(measuredElement, "DpFrequency", binWidthKhz * dpPoint.DPBin, "0.000");
            // Levels are stored in tenths, so DPLevel 125 is written as 12.5.
            XmlHelper.WriteValue(measuredElement, "DpLevel", dpPoint.DPLevel * LevelScale, "0.0");
            XmlHelper.WriteValue(measuredElement, "F1", binWidthKhz * dpPoint.F1Bin, "0.000");
            XmlHelper.WriteValue(measuredElement, "F2", binWidthKhz * dpPoint.F2Bin, "0.000");
            XmlHelper.WriteValue(measuredElement, "FrequencyGuid", FindFrequencyGuid(testSettings, dpPoint, binWidthKhz));
            XmlHelper.WriteValue(measuredElement, "IsDone", "true");
            XmlHelper.WriteValue(measuredElement, "L1", dpPoint.L1Level);
            XmlHelper.WriteValue(measuredElement, "L2", dpPoint.L2Level);
            XmlHelper.WriteValue(measuredElement, "LevelGuid", FindLevelGuid(testSettings, dpPoint.L1Level));
            // The point's Measurements count is written here and, below, divided by the bin width
            // for RecordTime. For example, 500 with 2 kHz bins gives 250.000.
            XmlHelper.WriteValue(measuredElement, "Measured", dpPoint.Measurements);
            XmlHelper.WriteValue(measuredElement, "Noise", dpPoint.NoiseLevel * LevelScale);
            XmlHelper.WriteValue(measuredElement, "Pressure", structure.Pressure);
            XmlHelper.WriteValue(measuredElement, "TimeElapsed", BitHelper.IsBitSet(testPointDone, 4));
            XmlHelper.WriteValue(measuredElement, "Rejected", dpPoint.Rejected);
            XmlHelper.WriteValue(measuredElement, "ResidualNoiseReached", BitHelper.IsBitSet(testPointDone, 2));
            // SnLevel is the scaled SNR, while SnRelation keeps the raw stored value.
            XmlHelper.WriteValue(measuredElement, "SnLevel", dpPoint.SNR * LevelScale);
            XmlHelper.WriteValue(measuredElement, "SnRelation", dpPoint.SNR);
            XmlHelper.WriteValue(measuredElement, "StableSignal", "false");
            XmlHelper.WriteValue(measuredElement, "RecordTime", dpPoint.Measurements / binWidthKhz, "0.000");
            XmlHelper.WriteValue(measuredElement, "PresentNoise", dpPoint.NoiseLevel * LevelScale);
            XmlHelper.WriteValue(measuredElement, "SimpleViewProgressIndicator", dpPoint.CheckMark);

            var failedCriteria = criteriaMap
                .Where(tuple => BitHelper.IsBitSet(testPointDone, tuple.Item1))
                .Select(tuple => tuple.Item2)
                .StringJoin(" ");

            // An empty join means no criterion flag was set.
            if (string.IsNullOrEmpty(failedCriteria))
            {
                failedCriteria = "None";
            }

            XmlHelper.WriteValue(measuredElement, "FailedCriteria", failedCriteria);

            // Calculate response probability from regular Gaussian, small approximation,
            // erf(reliability * ReliabilityScale / sqrt(2)) = response probability
            XmlHelper.WriteValue(measuredElement, "Reliability", SpecialFunctions.Erf(dpPoint.Reliability * ReliabilityScale / Math.Sqrt(2.0)) * 50 + 50);
        }

        /// <summary>
        /// Each call adds one TestLine under the shared PrivateData/TestLines, so spectra line up
        /// by position with the Measured TestLines.
        /// </summary>
        private static void WriteSpectrum(XmlElement privateElement, DpPoint dpPoint)
        {
            var testLinesElement = XmlHelper.AutoGetElement(privateElement, "TestLines");
            var testLineElement = XmlHelper.AddElement(testLinesElement, "TestLine");
            XmlHelper.WriteValue(testLineElement, "MeasurementData", CompressSpectrum(dpPoint).Trim());
        }

        private static string CompressSpectrum(DpPoint dpPoint)
        {
            // X values are the bin index times the bin width in kHz. For example, bin 3 at
            // BinWidth 500 is at 1.5.
            var binWidth = dpPoint.BinWidth * 0.001; // convert bin width to kHz
            var n = dpPoint.Spectrum.Length;
            var points = new List<XyPoint>();
            for (var i = 0; i < n; i++)
            {
                points.Add(new XyPoint(i * binWidth, Convert.ToDouble(dpPoint.Spectrum[i])));
            }

            // The whole point list is serialized as one XML document into a string and then handed
            // to Compress.
            var serializer = new XmlSerializer(points.GetType());
            var output = new StringWriter();
            using (var xmlWriter = new XmlTextWriter(output))
            {
                serializer.Serialize(xmlWriter, points);
                xmlWriter.Flush();
            }

            return Compress(output.ToString());
        }

        /// <summary>
        /// Compress a string using GZip
        /// </summary>
        private static string Compress(string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            var stream = new MemoryStream();
            // leaveOpen is true so the MemoryStream survives disposal of the gzip stream. Closing
            // the gzip stream writes its final block before ToArray reads the bytes.
            using (var zipStream = new GZipStream(stream, CompressionMode.Compress, true))
            {
                zipStream.Write(bytes, 0, bytes.Length);
                zipStream.Close();
            }

            stream.Position = 0;
            return Convert.ToBase64String(stream.ToArray());
        }

        /// <summary>
        /// Find level guid for a given level
        /// </summary>
        /// <param name="testSettings">The test settings element</param>
        /// <param name="level">The level to check</param>
        /// <returns>The level guid</returns>
        private static string FindLevelGuid(XmlElement testSettings, int level)
        {
            // With no settings the LevelGuid is written as an empty string.
            if (testSettings == null)
            {
                return string.Empty;
            }

            // Only Level elements whose direct parent is Levels are considered.
            var levelElements = testSettings.GetElementsByTagName("Level")
                .Cast<XmlElement>()
                .Where(n => n.ParentNode?.Name == "Levels")
                .ToList();

            foreach (var element in levelElements)
            {
                // Matches by exact text, so a Value of "70" matches level 70 but "70.0" does not.
                // The first match wins, and a matching element without Guid yields null.
                if (element.SelectSingleNode("Value")?.InnerText == level.ToString())
                {
                    return element.SelectSingleNode("Guid")?.InnerText;
                }
            }

            return string.Empty;
        }

        private static string FindFrequencyGuid(XmlElement testSettings, DpPoint dpPoint, double binWidth)
        {
            // Select frequency and sort them by the distance from f2 freq. bin to frequency value
            var frequencyElements = testSettings.GetElementsByTagName("Frequency")
                .Cast<XmlElement>()
                .Where(n => n.ParentNode?.Name == "Frequencies")
                .ToList();

            if (frequencyElements.Count == 0)
            {
                return string.Empty;
            }

            // A Frequency with no Value child converts to 0. A non-integer text makes
            // Convert.ToInt32 throw FormatException.
            var frequencyValues = frequencyElements
                .Select(f => Convert.ToInt32(f.SelectSingleNode("Value")?.InnerText))
                .ToList();

            // Picks the value closest to binWidth times F2Bin. For example, with values 1000, 2000
            // and 4000 and a product of 1900, 2000 is chosen. OrderBy is stable, so ties keep
            // document order.
            var nearest = frequencyValues
                .OrderBy(x => Math.Abs(x - binWidth * dpPoint.F2Bin))
                .First();

            // Lets find the element with value that matches nearest freqId found
            foreach (var frequencyElement in frequencyElements.Where(e =>
                         e.SelectSingleNode("Value")?.InnerText == nearest.ToString()))
            {
                // The first element whose Value text equals the chosen number supplies the Guid.
                // Text such as "02000" would not match, and the method then returns empty.
                return frequencyElement.SelectSingleNode("Guid")?.InnerText;
            }

            return string.Empty;
        }
    }
}
