/*
 * Lists one ear's DP points as table rows, one row per point. Rows are read only from the record
 * set with SetData, so with only a test attached the table stays empty. Setting the ear, the test
 * or the record refills the table at once, and each DataReady event of an attached test refills it
 * again on the control's thread.
 */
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
    /// A table of one ear's DP points: F2, L1 and L2, the DP level, the noise floor, the signal to
    /// noise ratio, and whether the DP was found.
    /// </summary>
    public class PointSummaryTable : UserControl
    {
        private readonly ListView table;
        private IDpTest test;
        private TestRecord record;
        private EarSide earSide;

        public PointSummaryTable()
        {
            table = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.Nonclickable, BorderStyle = BorderStyle.None };
            foreach (string header in new[] { "F2 (Hz)", "L1", "L2", "DP", "Noise", "SNR", "DP found" })
            {
                // Every column starts 50 pixels wide.
                table.Columns.Add(header, 50);
            }

            Controls.Add(table);
            BackColor = Color.White;
        }

        /// <summary>
        /// The test whose points are listed as they arrive.
        /// </summary>
        public IDpTest Test
        {
            get => test;
            set => SetTest(value);
        }

        /// <summary>
        /// The ear whose points are listed.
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

        public void SetTest(IDpTest testLogic)
        {
            if (test != null)
            {
                // Detaching from the previous test keeps its events from refilling this table
                // after the test is switched.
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
        public void ClearData()
        {
            record = null;
            table.Items.Clear();
        }

        /// <summary>
        /// The event's arguments are unused, since the whole table is rebuilt from the record.
        /// BeginInvoke moves Fill to the control's thread and needs a window handle, so the event
        /// is ignored before the handle exists or once the control is disposed.
        /// </summary>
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
            // BeginUpdate and EndUpdate stop the list repainting after each added row.
            table.BeginUpdate();
            table.Items.Clear();
            RecordedData data = record?.GetData(earSide);
            if (data != null)
            {
                // I/O tests sort by L1, others by F2; I/O points at L1 65, 55 and 60 are listed as
                // 55, 60, 65. A found DP gets a check mark, otherwise the cell stays empty.
                foreach (DPTestLine line in data.Measured.TestLines.OrderBy(line => data.Settings.TestType == TestType.DpIo ? line.L1 : line.F2))
                {
                    table.Items.Add(new ListViewItem(new[]
                    {
                        line.F2.ToString("0", CultureInfo.CurrentCulture),
                        line.L1.ToString("0", CultureInfo.CurrentCulture),
                        line.L2.ToString("0", CultureInfo.CurrentCulture),
                        line.DpLevel.ToString("0.0", CultureInfo.CurrentCulture),
                        line.Noise.ToString("0.0", CultureInfo.CurrentCulture),
                        line.SnLevel.ToString("0.0", CultureInfo.CurrentCulture),
                        line.DPFound ? "\u2713" : string.Empty
                    }));
                }
            }

            table.EndUpdate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && test != null)
            {
                // Unsubscribing keeps the test from calling back into a disposed control.
                test.DataReady -= OnDataReady;
            }

            base.Dispose(disposing);
        }
    }
}
