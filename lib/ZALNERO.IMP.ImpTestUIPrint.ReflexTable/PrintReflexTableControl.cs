/*
 * Draws a reflex test as one table for each ear shown, into a Graphics the caller supplies.
 * DrawTable splits the control's height evenly between the ears and, for each ear in turn, sets
 * the inherited EarSide, because SetPressureLevel, the title and GetRows all read it to pick that
 * ear's matrix; it restores the ear afterwards. Each ear's block is a title line, then a header
 * row and one row for each stimulus, in columns sized 2:1:1. SetTableData has to be called before
 * DrawTable, which draws nothing while no test is set.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Globalization;
using System.Linq;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.UI;
using ZALNERO.IMP.ImpTestUIPrint.ReflexMatrix;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using Resources = ImpCommon.Properties.Resources;

namespace ZALNERO.IMP.ImpTestUIPrint.ReflexTable
{
    /// <summary>
    /// A reflex test printed as a table, one for each ear shown (both ears one above the other):
    /// a row for each stimulus of the matrix, giving the reflex threshold (the lowest level of a
    /// cell marked as a reflex) and the mean change of admittance measured there.
    /// </summary>
    public class PrintReflexTableControl : PrintReflexControl
    {
        /// <summary>
        /// Pixels kept above each ear's table for its title; the rows share what is left of the
        /// block.
        /// </summary>
        private const int TitleHeight = 20;

        /// <summary>
        /// Set by SetTableData; while it is null, DrawTable draws nothing.
        /// </summary>
        private ReflexTestData testData;

        public PrintReflexTableControl()
        {
            BackColor = Color.Transparent;
        }

        /// <summary>The test the table shows.</summary>
        public void SetTableData(ReflexTestData data)
        {
            testData = data;
        }

        /// <summary>
        /// Draws the table(s) into <paramref name="dc"/> within Size, from <paramref name="location"/>.
        /// </summary>
        public void DrawTable(Graphics dc, Point location)
        {
            // Nothing is drawn without a test or when the control has no area.
            if (testData == null || Width <= 0 || Height <= 0)
            {
                return;
            }

            EarSide shown = EarSide;
            // Both ears give two blocks, right above left; any other value gives one block for
            // that ear.
            List<EarSide> sides = shown == EarSide.Both ? new List<EarSide> { EarSide.Right, EarSide.Left } : new List<EarSide> { shown };
            // Each block gets an equal share of the height: with Height 201 and both ears, each
            // gets 100 px and the last pixel stays blank.
            int height = Height / sides.Count;
            for (int i = 0; i < sides.Count; i++)
            {
                EarSide = sides[i];
                DrawEar(dc, new Rectangle(location.X, location.Y + i * height, Width, height));
            }

            // Restores the ear chosen (for example Both), so that a later call splits the height
            // in the same way.
            EarSide = shown;
        }

        protected override string GetReflexControlTitle()
        {
            // Any value other than Left is titled as the right ear.
            string ear = EarSide == EarSide.Left ? Resources.StringLeft : Resources.StringRight;
            return Resources.StringReflexTableName + " " + ear + "  " + Resources.StringProbeToneFreqSmall + ":" + GetFreqProbeToneFrequency()
                   + " " + Resources.StringHz + " " + Resources.StringPressure + ":" + GetPressureLevel() + " " + Resources.StringDapa;
        }

        private void DrawEar(Graphics dc, Rectangle bounds)
        {
            // Must run before the title is built, because GetPressureLevel and
            // GetFreqProbeToneFrequency read the lists it fills for the current ear.
            SetPressureLevel(testData);
            // The ear's color frames the header row only; the other rows are framed in light gray.
            Color earColor = EarSide == EarSide.Left ? Color.Blue : Color.Red;
            Shapes.DrawText(dc, new Rectangle(bounds.X, bounds.Y, bounds.Width, TitleHeight), GetReflexControlTitle(), Fonts.Header5,
                ContentAlignment.MiddleCenter, Color.Black, HotkeyPrefix.None, false);

            // The header goes first, so row 0 is the one drawn with the ear's pen and the header
            // font.
            List<string[]> rows = new List<string[]>
            {
                new[] { Resources.ReflexTableHeader1, Resources.ReflexTableHeader2 + " (" + Resources.dBHL + ")", Resources.ReflexTableHeader4 }
            };
            rows.AddRange(GetRows());

            // Rows share the height under the title, up to 24 px each: a 200 px block with a
            // header and 9 stimuli gives (200 - 20) / 10 = 18 px.
            int rowHeight = System.Math.Min(24, (bounds.Height - TitleHeight) / rows.Count);
            // Below 8 px the table is left out and only the title is drawn.
            if (rowHeight < 8)
            {
                return;
            }

            // Half, a quarter and the rest of the width, so the columns always fill it: 301 px
            // gives 150, 75 and 76.
            int[] widths = { bounds.Width / 2, bounds.Width / 4, bounds.Width - bounds.Width / 2 - bounds.Width / 4 };
            int top = bounds.Y + TitleHeight;
            using (Pen linePen = new Pen(Color.LightGray))
            using (Pen earPen = new Pen(earColor))
            {
                for (int row = 0; row < rows.Count; row++)
                {
                    int left = bounds.X;
                    for (int column = 0; column < widths.Length; column++)
                    {
                        Rectangle cell = new Rectangle(left, top + row * rowHeight, widths[column], rowHeight);
                        dc.DrawRectangle(row == 0 ? earPen : linePen, cell);
                        cell.Inflate(-3, 0);
                        // The stimulus column is left-aligned and the value columns are centred.
                        Shapes.DrawText(dc, cell, rows[row][column], row == 0 ? Fonts.Header5 : Fonts.Normal,
                            column == 0 ? ContentAlignment.MiddleLeft : ContentAlignment.MiddleCenter, Color.Black, HotkeyPrefix.None, false);
                        left += widths[column];
                    }
                }
            }
        }

        /// <summary>
        /// A row for each stimulus of the ear's matrix: its text (with Ipsi or Contra), the
        /// threshold level and the mean change there; "-" where no cell is marked.
        /// </summary>
        private IEnumerable<string[]> GetRows()
        {
            ReflexMatrixData matrixData = testData.GetReflexMatrixData(EarSide);
            if (matrixData == null)
            {
                yield break;
            }

            List<Stimulus> stimuli = matrixData.GetRowsStimulusList();
            List<Output> outputs = matrixData.GetRowsOutputList();
            List<int> levels = matrixData.GetColumnsLevelList();
            for (int row = 0; row < matrixData.GetNumberOfRows(); row++)
            {
                string stimulus = row < stimuli.Count ? StimulusDictionary.GetStimulusText(stimuli[row]) : string.Empty;
                // Any output other than Ipsi, including one missing for the row, prints as Contra.
                string output = row < outputs.Count && outputs[row] == Output.Ipsi ? Resources.Ipsi : Resources.Contra;
                string threshold = "-";
                string change = "-";
                // Columns past the end of the level list are skipped, since each cell needs its
                // column's level.
                for (int column = 0; column < matrixData.GetNumberOfColumns() && column < levels.Count; column++)
                {
                    // Only a cell's last data line counts; a cell without data, or one not marked
                    // as a reflex, is skipped.
                    ReflexTestDataLine line = matrixData.GetTestData(row, column)?.GetLastDataLine() as ReflexTestDataLine;
                    if (line == null || line.ReflexDetected != ReflexLabalMode.Reflex)
                    {
                        continue;
                    }

                    // Keeps the lowest marked level whatever the column order: with reflexes at 95
                    // and 90 dB, the threshold becomes 90 and the change is taken from the 90 dB
                    // cell.
                    if (threshold == "-" || levels[column] < int.Parse(threshold, CultureInfo.InvariantCulture))
                    {
                        threshold = levels[column].ToString(CultureInfo.InvariantCulture);
                        // Prints the absolute mean change with two decimals in the current
                        // culture; NaN or -1 prints as "-".
                        change = double.IsNaN(line.MeanOfArea) || line.MeanOfArea == -1 ? "-" : System.Math.Abs(line.MeanOfArea).ToString("0.00", CultureInfo.CurrentCulture);
                    }
                }

                yield return new[] { stimulus + " " + output, threshold, change };
            }
        }
    }
}
