using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;

namespace ZALNERO.DPOAE.UI.DPTestUI
{
    /// <summary>
    /// A table summing up one ear's result of a test: the result (pass, refer or incomplete), the
    /// points at which the DP was found, the test time and, where the instrument measures
    /// pressure, the pressure the test was measured at.
    /// </summary>
    public class TestSummaryTable : UserControl
    {
        private readonly ListView table;
        private IDpTest test;
        private TestRecord record;
        private EarSide earSide;

        public TestSummaryTable()
        {
            table = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.Nonclickable, BorderStyle = BorderStyle.None };
            table.Columns.Add(string.Empty, 150);
            table.Columns.Add(string.Empty, 180);
            Controls.Add(table);
            BackColor = Color.White;
        }

        /// <summary>
        /// The test whose results are summed up as they arrive.
        /// </summary>
        public IDpTest Test
        {
            get => test;
            set => SetTest(value);
        }

        /// <summary>
        /// The ear whose result is summed up.
        /// </summary>
        public EarSide EarSide
        {
            get => earSide;
            set
            {
                earSide = value;
                Fill();
            }
        }

        /// <summary>
        /// Whether the instrument measures pressure (the pressure row is shown).
        /// </summary>
        public bool SupportPressure { get; set; }

        /// <summary>
        /// The pressure the test is to be measured at (daPa).
        /// </summary>
        public int TargetPressure { get; set; }

        /// <summary>
        /// Whether the test is measured at the peak pressure.
        /// </summary>
        public bool UsePressure { get; set; }

        public void SetTest(IDpTest testLogic)
        {
            if (test != null)
            {
                test.DataReady -= OnDataReady;
            }

            test = testLogic;
            if (test != null)
            {
                test.DataReady += OnDataReady;
            }

            Fill();
        }

        public void SetData(TestRecord testRecord)
        {
            record = testRecord;
            Fill();
        }

        /// <summary>
        /// Empties the table.
        /// </summary>
        public void Clear()
        {
            record = null;
            table.Items.Clear();
        }

        private void OnDataReady(TestData data, int totalPassedCount)
        {
            if (IsDisposed || !IsHandleCreated)
            {
                return;
            }

            BeginInvoke(new MethodInvoker(Fill));
        }

        private void Fill()
        {
            table.BeginUpdate();
            table.Items.Clear();
            RecordedData data = record?.GetData(earSide);
            if (data != null)
            {
                AddRow("Test", record.TestName);
                AddRow("Ear", earSide.ToString());
                AddRow("Result", ResultText(data));
                int points = data.Settings.TestType == TestType.DpIo ? data.Settings.Levels.Count : data.Settings.Frequencies.Count;
                AddRow("DP found", string.Format(CultureInfo.CurrentCulture, "{0} / {1}", data.PassedCount, Math.Max(points, data.Measured.TestLines.Count)));
                if (data.Settings.EnablePassRefer)
                {
                    AddRow("Required for pass", data.Settings.MinPasses.ToString(CultureInfo.CurrentCulture));
                }

                AddRow("Test time", TimeSpan.FromSeconds(Math.Round(data.Measured.Duration.TotalSeconds)).ToString());
                if (SupportPressure)
                {
                    int pressure = data.HasData ? data.Measured.TargetPressure : TargetPressure;
                    AddRow("Pressure", UsePressure ? pressure + " daPa" : "Ambient");
                }
            }

            table.EndUpdate();
        }

        private static string ResultText(RecordedData data)
        {
            if (!data.HasData)
            {
                return "-";
            }

            var status = (TestStatus)data.Measured.TestStatus;
            if ((status & TestStatus.ResultPass) != 0)
            {
                return "Pass";
            }

            if ((status & TestStatus.ResultRefer) != 0)
            {
                return "Refer";
            }

            if ((status & TestStatus.Abort) != 0)
            {
                return "Incomplete";
            }

            return data.Measured.TestLines.All(line => line.IsDone) ? "Complete" : "-";
        }

        private void AddRow(string name, string value)
        {
            table.Items.Add(new ListViewItem(new[] { name, value }));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && test != null)
            {
                test.DataReady -= OnDataReady;
            }

            base.Dispose(disposing);
        }
    }
}
