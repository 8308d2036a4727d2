using System;
using System.Xml;
using ZALNERO.Common.CommonTools.MarshalTools;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Common.TitanHardware.Impedance.Structures;
using ZALNERO.Titan.Common.TitanHardware.Sync;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance
{
    /// <summary>
    /// Turns a stored reflex record into Settings and Measured XML. The records of a session fill
    /// the reflex matrix of their side (rows: stimuli, columns: levels) in order; the matrix layout
    /// comes from the <see cref="Strategy"/>, which the session sets up from the protocol before
    /// the records are read. Each record gives its header values and its time/compliance/phase
    /// points (time in ms, compliance in thousandths of ml, phase in degrees).
    /// </summary>
    public abstract class ReflexParser : IDataParser
    {
        /// <summary>
        /// Creates the parser for a matrix layout.
        /// </summary>
        protected ReflexParser(IReflexMatrixStrategy strategy)
        {
            Strategy = strategy;
        }

        /// <summary>Gets the matrix layout and the positions reached per side.</summary>
        public IReflexMatrixStrategy Strategy { get; }

        /// <summary>Gets the id of the records this parser reads.</summary>
        public abstract int Id { get; }

        /// <summary>Gets the tympanometry module, which the reflex tests belong to.</summary>
        public ModuleId ModuleId => ModuleId.Tymp;

        /// <summary>Gets the name of the test.</summary>
        public abstract string TestName { get; }

        /// <summary>
        /// Accepts records that hold at least a header, of versions up to 3.
        /// </summary>
        public bool CheckFormat(int length, byte version)
        {
            if (length < System.Runtime.InteropServices.Marshal.SizeOf(typeof(ReflexDataFileStruct)))
            {
                return false;
            }

            return version <= 3;
        }

        /// <summary>
        /// Reads a record into <paramref name="recordedElement"/> and moves the side's matrix
        /// position on to the next cell.
        /// </summary>
        public void Parse(Side side, byte[] data, ref int offset, XmlElement recordedElement, int length, XmlElement testSettings, byte version)
        {
            XmlElement settingsNode = recordedElement.AutoGetElement("Settings");
            if (recordedElement.OwnerDocument != null && testSettings != null)
            {
                recordedElement.ReplaceChild(recordedElement.OwnerDocument.ImportNode(testSettings, true), settingsNode);
            }

            var header = data.ReadStructure<ReflexDataFileStruct>(ref offset);
            XmlElement measured = recordedElement.AutoGetElement("Measured");
            measured.WriteValue("XYDataOrigin", "ReflexTestData");
            measured.WriteValue("EarSide", side);
            measured.WriteValue("ProbeFrequency", header.ProbeToneFreq);
            measured.WriteValue("StimulusType", header.StimuliType);
            measured.WriteValue("StimulusFrequency", header.StimuliFreq);
            measured.WriteValue("StartLevel", header.StartLevel);
            measured.WriteValue("StopLevel", header.StopLevel);
            measured.WriteValue("StepLevel", header.StepLevel);
            measured.WriteValue("Pressure", header.Pressure);
            measured.WriteValue("DesiredPressure", header.DesiredPressure);
            measured.WriteValue("ReflexType", header.Type);
            measured.WriteValue("Output", header.Output);
            measured.WriteValue("ExtendedRange", header.ExtendedRange != 0);
            measured.WriteValue("LastReflex", header.LastReflex != 0);
            measured.WriteValue("OnTime", header.OnTime);
            measured.WriteValue("OffTime", header.OffTime);
            measured.WriteValue("LevelAtReflex", header.LevelAtReflex);
            measured.WriteValue("Deflection", XmlConvert.ToString(Math.Round(header.DeflectionValue / 1000.0, 4)));

            int row;
            int column;
            NextCell(side == Side.Left, out row, out column);
            measured.WriteValue("Row", row);
            measured.WriteValue("Column", column);
            Tuple<string, string>[,] matrix = Strategy.ReflexMatrixRef;
            if (matrix != null && row < matrix.GetLength(0) && column < matrix.GetLength(1) && matrix[row, column] != null)
            {
                measured.WriteValue("Stimulus", matrix[row, column].Item1 ?? "");
                measured.WriteValue("Level", matrix[row, column].Item2 ?? "");
            }

            XmlElement points = measured.AutoGetElement("Measurement");
            for (int i = 0; i < header.NoOfPoints; i++)
            {
                var point = data.ReadStructure<Reflexpoint>(ref offset);
                XmlElement line = points.AddElement("XYZData");
                line.WriteValue("X", XmlConvert.ToString((double)point.Time));
                line.WriteValue("Y", XmlConvert.ToString(Math.Round(point.Y / 1000.0, 4)));
                line.WriteValue("Z", XmlConvert.ToString((double)point.Phase));
            }

            // As the other impedance parsers: the record's full length is taken, whatever the
            // points used.
            offset = length;
        }

        /// <summary>
        /// Moves the side's position to the next matrix cell: along the levels of a row, then on
        /// to the next row (with one column, each record is a row).
        /// </summary>
        private void NextCell(bool left, out int row, out int column)
        {
            int columns = Math.Max(1, Strategy.Columns);
            row = left ? Strategy.CurrentRowL : Strategy.CurrentRowR;
            column = left ? Strategy.CurrentColumnL : Strategy.CurrentColumnR;
            if (row < 0)
            {
                row = 0;
                column = 0;
            }
            else if (column + 1 < columns)
            {
                column++;
            }
            else
            {
                row++;
                column = 0;
            }

            if (left)
            {
                Strategy.CurrentRowL = Strategy.LastRowValueL = row;
                Strategy.CurrentColumnL = Strategy.LastColValueL = column;
            }
            else
            {
                Strategy.CurrentRowR = Strategy.LastRowValueR = row;
                Strategy.CurrentColumnR = Strategy.LastColValueR = column;
            }
        }
    }
}
