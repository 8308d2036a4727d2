using System.Collections.Generic;
using System.Linq;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// One ear's reflex results as a matrix: a row a sub-reflex (its stimulus and output), a column
    /// a stimulus level, and in each cell the reflex lines measured there (the last one is the
    /// cell's result). It also keeps the settings of the test the results belong to.
    /// </summary>
    public class ReflexMatrixData
    {
        private readonly List<List<TestData>> cells = new List<List<TestData>>();
        private readonly List<int> levels = new List<int>();
        private readonly List<Stimulus> stimuli = new List<Stimulus>();
        private readonly List<Output> outputs = new List<Output>();
        private TestSettings testSettings;
        private TestType testType = TestType.ReflexFixedIntensity;

        public ReflexMatrixData(EarSide earSide)
        {
            EarSide = earSide;
        }

        public EarSide EarSide { get; }

        /// <summary>
        /// After <see cref="CheckForDifferencesprobeToneFrequencyOrPressureLevel"/>: whether the
        /// measured cells were measured at different pressures.
        /// </summary>
        public bool HasDifferencesPressureLevel { get; private set; }

        /// <summary>
        /// After <see cref="CheckForDifferencesprobeToneFrequencyOrPressureLevel"/>: whether the
        /// measured cells were measured at different probe tones.
        /// </summary>
        public bool HasDifferencesprobeToneFrequency { get; private set; }

        /// <summary>
        /// Every reflex line of the matrix, row by row.
        /// </summary>
        public IEnumerable<ReflexTestDataLine> TestDataLines
        {
            get
            {
                return cells.SelectMany(row => row).SelectMany(cell => cell.GetTestDataLineList()).OfType<ReflexTestDataLine>();
            }
        }

        public TestSettings GetTestSettings()
        {
            return testSettings;
        }

        public void SetTestSettings(TestSettings settings)
        {
            testSettings = settings;
        }

        #region shape

        /// <summary>
        /// A new matrix of rows (sub-reflexes with their stimuli and outputs) by columns (levels),
        /// each cell holding one empty reflex line that carries its level, stimulus, output and
        /// probe tone.
        /// </summary>
        public void InitNewMatrix(int numberOfRows, int numberOfColumns, List<int> levelList, List<Stimulus> stimulusList, List<Output> outputList, ProbeToneFrequency probeToneFrequency)
        {
            cells.Clear();
            levels.Clear();
            stimuli.Clear();
            outputs.Clear();
            for (int col = 0; col < numberOfColumns; col++)
            {
                levels.Add(levelList != null && col < levelList.Count ? levelList[col] : 0);
            }
            for (int row = 0; row < numberOfRows; row++)
            {
                stimuli.Add(stimulusList != null && row < stimulusList.Count ? stimulusList[row] : Stimulus.Undefined);
                outputs.Add(outputList != null && row < outputList.Count ? outputList[row] : Output.Undefined);
                var cellRow = new List<TestData>();
                for (int col = 0; col < numberOfColumns; col++)
                {
                    cellRow.Add(CreateCell(row, col, probeToneFrequency));
                }
                cells.Add(cellRow);
            }
        }

        /// <summary>
        /// A new matrix of the test type's reflex lines (decay or latency lines, one column a
        /// sub-reflex row), each cell holding one empty line of the ear.
        /// </summary>
        public void InitNewMatrix(int numberOfRows, int numberOfColumns, TestType type, EarSide side)
        {
            testType = type;
            cells.Clear();
            levels.Clear();
            stimuli.Clear();
            outputs.Clear();
            for (int col = 0; col < numberOfColumns; col++)
            {
                levels.Add(0);
            }
            for (int row = 0; row < numberOfRows; row++)
            {
                stimuli.Add(Stimulus.Undefined);
                outputs.Add(Output.Undefined);
                var cellRow = new List<TestData>();
                for (int col = 0; col < numberOfColumns; col++)
                {
                    var cell = new TestData(type);
                    ReflexTestDataLine line = CreateDataLine();
                    line.earSide = side;
                    line.SetMatrixPosition(row, col);
                    cell.AddTestDataLine(line);
                    cellRow.Add(cell);
                }
                cells.Add(cellRow);
            }
        }

        /// <summary>
        /// An empty reflex line of the matrix's kind.
        /// </summary>
        protected virtual ReflexTestDataLine CreateDataLine()
        {
            switch (testType)
            {
                case TestType.ReflexDecay:
                    return new ReflexDecayTestDataLine();
                case TestType.ReflexLatency:
                    return new ReflexLatencyTestDataLine();
                default:
                    return new ReflexTestDataLine();
            }
        }

        private TestData CreateCell(int row, int col, ProbeToneFrequency probeToneFrequency)
        {
            var cell = new TestData(testType);
            ReflexTestDataLine line = CreateDataLine();
            line.earSide = EarSide;
            line.Level = levels[col];
            line.Stimulus = stimuli[row];
            line.Output = outputs[row];
            line.ProbeToneFrequency = probeToneFrequency;
            line.SetMatrixPosition(row, col);
            cell.AddTestDataLine(line);
            return cell;
        }

        public int GetNumberOfRows()
        {
            return cells.Count;
        }

        public int GetNumberOfColumns()
        {
            return levels.Count;
        }

        /// <summary>
        /// The cell of the row and column; null outside the matrix.
        /// </summary>
        public TestData GetTestData(int row, int col)
        {
            if (row < 0 || row >= cells.Count || col < 0 || col >= cells[row].Count)
            {
                return null;
            }
            return cells[row][col];
        }

        /// <summary>
        /// The output of each row.
        /// </summary>
        public List<Output> GetRowsOutputList()
        {
            return outputs;
        }

        /// <summary>
        /// The stimulus of each row.
        /// </summary>
        public List<Stimulus> GetRowsStimulusList()
        {
            return stimuli;
        }

        /// <summary>
        /// The level of each column.
        /// </summary>
        public List<int> GetColumnsLevelList()
        {
            return levels;
        }

        /// <summary>
        /// Appends a row of the stimulus and output.
        /// </summary>
        public void AddRow(Stimulus stimulus, Output output, ProbeToneFrequency probeToneFrequency)
        {
            InsertRow(cells.Count, stimulus, output, probeToneFrequency);
        }

        /// <summary>
        /// Inserts a row of the stimulus and output before the row at the index.
        /// </summary>
        public void InsertRow(int index, Stimulus stimulus, Output output, ProbeToneFrequency probeToneFrequency)
        {
            if (index < 0 || index > cells.Count)
            {
                return;
            }
            stimuli.Insert(index, stimulus);
            outputs.Insert(index, output);
            var cellRow = new List<TestData>();
            for (int col = 0; col < levels.Count; col++)
            {
                cellRow.Add(CreateCell(index, col, probeToneFrequency));
            }
            cells.Insert(index, cellRow);
            Renumber();
        }

        public void DeleteRow(int index)
        {
            if (index < 0 || index >= cells.Count)
            {
                return;
            }
            cells.RemoveAt(index);
            stimuli.RemoveAt(index);
            outputs.RemoveAt(index);
            Renumber();
        }

        /// <summary>
        /// Appends a column of the level.
        /// </summary>
        public void AddColumn(int level, ProbeToneFrequency probeToneFrequency)
        {
            InsertColumn(levels.Count, level, probeToneFrequency);
        }

        /// <summary>
        /// Inserts a column of the level before the column at the index.
        /// </summary>
        public void InsertColumn(int index, int level, ProbeToneFrequency probeToneFrequency)
        {
            if (index < 0 || index > levels.Count)
            {
                return;
            }
            levels.Insert(index, level);
            for (int row = 0; row < cells.Count; row++)
            {
                cells[row].Insert(index, CreateCell(row, index, probeToneFrequency));
            }
            Renumber();
        }

        public void DeleteColumn(int index)
        {
            if (index < 0 || index >= levels.Count)
            {
                return;
            }
            levels.RemoveAt(index);
            foreach (List<TestData> cellRow in cells)
            {
                cellRow.RemoveAt(index);
            }
            Renumber();
        }

        /// <summary>
        /// Gives every line the row and column of its cell.
        /// </summary>
        public void Renumber()
        {
            for (int row = 0; row < cells.Count; row++)
            {
                for (int col = 0; col < cells[row].Count; col++)
                {
                    foreach (ReflexTestDataLine line in cells[row][col].GetTestDataLineList().OfType<ReflexTestDataLine>())
                    {
                        line.SetMatrixPosition(row, col);
                    }
                }
            }
        }

        /// <summary>
        /// Puts a loaded line into the cell its row and column name, growing the matrix to hold
        /// it; the row takes the line's stimulus and output, the column its level.
        /// </summary>
        public void AddLoadedLine(ReflexTestDataLine line)
        {
            while (cells.Count <= line.Row)
            {
                stimuli.Add(Stimulus.Undefined);
                outputs.Add(Output.Undefined);
                var cellRow = new List<TestData>();
                for (int col = 0; col < levels.Count; col++)
                {
                    cellRow.Add(new TestData(testType));
                }
                cells.Add(cellRow);
            }
            while (levels.Count <= line.Column)
            {
                levels.Add(0);
                foreach (List<TestData> cellRow in cells)
                {
                    cellRow.Add(new TestData(testType));
                }
            }
            stimuli[line.Row] = line.Stimulus;
            outputs[line.Row] = line.Output;
            levels[line.Column] = line.Level;
            cells[line.Row][line.Column].AddTestDataLine(line);
        }

        /// <summary>
        /// Empties the matrix.
        /// </summary>
        public void Clear()
        {
            cells.Clear();
            levels.Clear();
            stimuli.Clear();
            outputs.Clear();
        }

        #endregion

        #region results

        private ReflexTestDataLine GetLine(EarSide side, int row, int col)
        {
            TestData cell = GetTestData(row, col);
            if (cell == null)
            {
                return null;
            }
            ReflexTestDataLine last = null;
            foreach (ReflexTestDataLine line in cell.GetTestDataLineList().OfType<ReflexTestDataLine>())
            {
                if (line.earSide == side)
                {
                    last = line;
                }
            }
            return last;
        }

        /// <summary>
        /// The reflex curve of each cell for the ear (drawn below the axis unless positive), an
        /// empty curve where the cell has none.
        /// </summary>
        public List<List<XYPointList>> GetMatrixDataList(EarSide side, bool positive)
        {
            var result = new List<List<XYPointList>>();
            for (int row = 0; row < cells.Count; row++)
            {
                var resultRow = new List<XYPointList>();
                for (int col = 0; col < cells[row].Count; col++)
                {
                    var points = new XYPointList();
                    ReflexTestDataLine line = GetLine(side, row, col);
                    if (line != null)
                    {
                        points.PointList.AddRange(line.ResultData.GetCopyOfDataList(positive));
                    }
                    resultRow.Add(points);
                }
                result.Add(resultRow);
            }
            return result;
        }

        /// <summary>
        /// The stimulus bar (its start and end) of each cell for the ear.
        /// </summary>
        public List<List<XYPointList>> GetMatrixStimulusDataList(EarSide side)
        {
            var result = new List<List<XYPointList>>();
            for (int row = 0; row < cells.Count; row++)
            {
                var resultRow = new List<XYPointList>();
                for (int col = 0; col < cells[row].Count; col++)
                {
                    var points = new XYPointList();
                    ReflexTestDataLine line = GetLine(side, row, col);
                    if (line != null)
                    {
                        points.PointList.AddRange(line.GetCopyOfStimulusCurve());
                    }
                    resultRow.Add(points);
                }
                result.Add(resultRow);
            }
            return result;
        }

        /// <summary>
        /// The reflex label of each cell for the ear; None where the cell has no line.
        /// </summary>
        public List<List<ReflexLabalMode>> GetReflexDetectedMatrix(EarSide side)
        {
            var result = new List<List<ReflexLabalMode>>();
            for (int row = 0; row < cells.Count; row++)
            {
                var resultRow = new List<ReflexLabalMode>();
                for (int col = 0; col < cells[row].Count; col++)
                {
                    ReflexTestDataLine line = GetLine(side, row, col);
                    resultRow.Add(line?.ReflexDetected ?? ReflexLabalMode.None);
                }
                result.Add(resultRow);
            }
            return result;
        }

        /// <summary>
        /// Marks the cell as the row's reflex threshold.
        /// </summary>
        public void SetReflexDetected(EarSide side, int row, int col)
        {
            ReflexTestDataLine line = GetLine(side, row, col);
            if (line != null)
            {
                line.ReflexDetected = ReflexLabalMode.Pass;
            }
        }

        /// <summary>
        /// Takes the threshold mark off the cell: it drops back to detected, as its label does.
        /// </summary>
        public void RemoveReflexDetected(EarSide side, int row, int col)
        {
            ReflexTestDataLine line = GetLine(side, row, col);
            if (line != null)
            {
                line.ReflexDetected = ReflexLabalMode.Detected;
            }
        }

        /// <summary>
        /// Takes the threshold marks off every cell of the row.
        /// </summary>
        public void ClearAllReflexDetectedFromRow(EarSide side, int row)
        {
            for (int col = 0; col < GetNumberOfColumns(); col++)
            {
                RemoveReflexDetected(side, row, col);
            }
        }

        /// <summary>
        /// Finds whether the measured cells (those with points) were measured at more than one
        /// pressure or probe tone; the two flags then tell.
        /// </summary>
        public void CheckForDifferencesprobeToneFrequencyOrPressureLevel()
        {
            var measured = TestDataLines.Where(line => line.ResultData.GetCount() > 0).ToList();
            HasDifferencesPressureLevel = measured.Select(line => line.Pressure).Distinct().Count() > 1;
            HasDifferencesprobeToneFrequency = measured.Select(line => line.ProbeToneFrequency).Distinct().Count() > 1;
        }

        #endregion
    }
}
