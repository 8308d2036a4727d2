/*
 * Paints a summary table: a header line naming the right and left ears, then one row per item with
 * the name in the left half and each ear's value in its own quarter. SetTest stores a copy and
 * Clear drops it. Both only invalidate, and every paint rebuilds the rows from the stored test. A
 * value shows "-" when there is no test, the ear is missing or has no response, or the number is
 * NaN. The pressure row appears only while SupportPressure is set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TECommon.Properties;
using ZALNERO.TEOAE.TETestData;

namespace ZALNERO.TEOAE.UI.TETestUI
{
    /// <summary>
    /// The summary of a test for both ears: screening result, test time, accepted and rejected
    /// sweeps, stimulus level and stability, reproducibility, total TE response, probe fit and,
    /// where the instrument has a pump, the target pressure.
    /// </summary>
    public class TestSummaryTable : UserControl
    {
        /// <summary>
        /// Null shows "-" in every value cell of the test rows.
        /// </summary>
        private TETest test;

        private bool supportPressure;

        public TestSummaryTable()
        {
            // Every paint redraws the whole table, so double buffering keeps it from flickering.
            // ResizeRedraw is needed because the column positions are derived from Width.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw
                | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
        }

        /// <summary>
        /// Whether the pressure row is shown.
        /// </summary>
        public bool SupportPressure
        {
            get { return supportPressure; }
            set
            {
                supportPressure = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The pressure (daPa) the tests are measured at.
        /// </summary>
        public int TargetPressure { get; set; }

        /// <summary>
        /// Shows the summary of the test.
        /// </summary>
        public void SetTest(TETest shownTest)
        {
            // A null test stays null and paints as an empty summary.
            test = shownTest?.Copy;
            Invalidate();
        }

        /// <summary>
        /// Shows an empty summary.
        /// </summary>
        public void Clear()
        {
            test = null;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            List<string[]> rows = BuildRows();
            Graphics graphics = e.Graphics;
            // Row i is drawn at (i + 1) * rowHeight, leaving the first row for the ear names. With
            // Width 400 the names get 200 px and each ear 100 px, so the right values start at 204
            // and the left at 304.
            float rowHeight = Font.Height + 6;
            float nameWidth = Width * 0.5f;
            float valueWidth = (Width - nameWidth) / 2;
            using (var lineBrush = new SolidBrush(Color.FromArgb(230, 241, 244)))
            using (var textBrush = new SolidBrush(ForeColor))
            using (var rightBrush = new SolidBrush(Color.FromArgb(174, 27, 27)))
            using (var leftBrush = new SolidBrush(Color.FromArgb(0, 89, 157)))
            using (var border = new Pen(Color.FromArgb(60, 0, 0, 0)))
            using (var bold = new Font(Font, FontStyle.Bold))
            {
                graphics.DrawString(ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.Right, bold, rightBrush, nameWidth + 4, 3);
                graphics.DrawString(ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.Left, bold, leftBrush, nameWidth + valueWidth + 4, 3);
                for (int i = 0; i < rows.Count; i++)
                {
                    float top = (i + 1) * rowHeight;
                    // The row is one pixel shorter and narrower than its slot so its outline stays
                    // inside the control.
                    graphics.FillRectangle(lineBrush, 0, top, Width - 1, rowHeight - 1);
                    graphics.DrawRectangle(border, 0, top, Width - 1, rowHeight - 1);
                    graphics.DrawString(rows[i][0], Font, textBrush, 4, top + 3);
                    graphics.DrawString(rows[i][1], Font, rightBrush, nameWidth + 4, top + 3);
                    graphics.DrawString(rows[i][2], Font, leftBrush, nameWidth + valueWidth + 4, top + 3);
                }
            }
        }

        private List<string[]> BuildRows()
        {
            // For an ear that has Ended, stimulus level, reproducibility and total OAE show final
            // values; otherwise they show the running data. The stimulus level changes format from
            // "0.0" to "0". Time always comes from the running data.
            var rows = new List<string[]>
            {
                Row(Resources.Summary_Result, ear => ResultText(ear)),
                Row(Resources.Summary_Time, ear => Number(ear.RunningData.time, "0")),
                Row(Resources.Summary_AcceptedSweeps, ear => Number(ear.AcceptedSweeps, "0")),
                Row(Resources.Summary_RejectedSweeps, ear => Number(ear.RejectedSweeps, "0")),
                Row(Resources.Summary_StimulusLevel, ear => ear.Ended ? Number(ear.StimulusLevel, "0") : Number(ear.RunningData.stimLevel, "0.0")),
                Row(Resources.Summary_StimulusStability, ear => Number(ear.StimulusStability, "0")),
                Row(Resources.Summary_Reproducibility, ear => Number(ear.Ended ? ear.Reproducibility : ear.RunningData.waverepro, "0")),
                Row(Resources.Summary_TotalOAE, ear => Number(ear.Ended ? ear.TotalOAE : ear.RunningData.totalOAEResponse, "0.0")),
                Row(Resources.Summary_ProbeFit, ear => Number(ear.ProbeCheckCorrelation, "0"))
            };
            if (SupportPressure)
            {
                // This row skips Row, so it shows TargetPressure for both ears even with no test
                // or response.
                rows.Add(new[] { Resources.Summary_Pressure, TargetPressure.ToString(CultureInfo.CurrentCulture), TargetPressure.ToString(CultureInfo.CurrentCulture) });
            }

            return rows;
        }

        private string[] Row(string name, Func<TEEarResult, string> value)
        {
            // The value function runs only for an ear that exists and HasResponse, so the lambdas
            // in BuildRows can use the ear, and the test, without null checks.
            TEEarResult right = test?.GetEar(EarSide.Right);
            TEEarResult left = test?.GetEar(EarSide.Left);
            return new[]
            {
                name,
                right != null && right.HasResponse ? value(right) : "-",
                left != null && left.HasResponse ? value(left) : "-"
            };
        }

        private string ResultText(TEEarResult ear)
        {
            // The side is found by comparing the ear object with what GetEar(EarSide.Left)
            // returns; any other object counts as the right ear.
            ScreenerStatus status = test.GetScreenerResult(ear == test.GetEar(EarSide.Left) ? EarSide.Left : EarSide.Right);
            switch (status)
            {
                case ScreenerStatus.Pass:
                    return ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.PASS;
                case ScreenerStatus.Refer:
                    return ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.REFER;
                // Any status other than Pass or Refer shows "-".
                default:
                    return "-";
            }
        }

        private static string Number(double value, string format)
        {
            // For example, 12.36 with "0.0" gives "12.4", with the current culture's decimal
            // separator.
            return double.IsNaN(value) ? "-" : value.ToString(format, CultureInfo.CurrentCulture);
        }
    }
}
