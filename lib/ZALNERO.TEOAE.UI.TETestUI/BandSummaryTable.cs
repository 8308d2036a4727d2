/*
 * Lists one row per band of a test for one ear, below a fixed header. SetTest reads levels and
 * pass states from the test's Copy. It rebuilds the row controls only when the settings instance
 * differs or the band count changed, then fills or clears each row. A null test, like ClearData,
 * blanks the rows but keeps them.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.TEOAE.TECommon.Properties;
using ZALNERO.TEOAE.TETestData;

namespace ZALNERO.TEOAE.UI.TETestUI
{
    /// <summary>
    /// The bands of a test for one ear, one row each: frequencies, TE level, noise, SNR and whether
    /// the band passes (mandatory bands marked).
    /// </summary>
    public class BandSummaryTable : UserControl
    {
        private readonly System.Windows.Forms.Label header;

        /// <summary>
        /// Rows in band order: items[i] belongs to Settings.TestLineData[i], and SetTest uses the
        /// same i for the band levels and IsBandPassed.
        /// </summary>
        private readonly List<BandSummaryItem> items = new List<BandSummaryItem>();

        /// <summary>
        /// The settings the rows were built from, compared by reference, so a different instance
        /// with equal content still rebuilds the rows.
        /// </summary>
        private TestSettings shownSettings;

        public BandSummaryTable()
        {
            BackColor = Color.Transparent;
            header = new System.Windows.Forms.Label
            {
                Dock = DockStyle.Top,
                Height = 22,
                TextAlign = ContentAlignment.MiddleLeft,
                BackColor = Color.Transparent,
                Text = Resources.BandSummaryHeader
            };
            Controls.Add(header);
        }

        /// <summary>
        /// Shows the bands of the test for the ear.
        /// </summary>
        public void SetTest(TETest test, EarSide side)
        {
            if (test == null)
            {
                ClearData();
                return;
            }

            TETest shown = test.Copy;
            // The count check also rebuilds when the copy's band list differs in length from the
            // rows, so the index loop below never runs past the bands.
            if (!ReferenceEquals(shownSettings, test.Settings) || items.Count != shown.Settings.TestLineData.Count)
            {
                BuildItems(shown.Settings);
                shownSettings = test.Settings;
            }

            for (int i = 0; i < items.Count; i++)
            {
                items[i].EarSide = side;
                TEBandResult levels = shown.GetBandLevels(side, shown.Settings.TestLineData[i]);
                // A band with no levels for this ear gets an empty row rather than stale values.
                if (levels == null)
                {
                    items[i].ClearData();
                }
                else
                {
                    items[i].SetData(levels.Signal, levels.Noise, shown.IsBandPassed(side, i));
                }
            }
        }

        /// <summary>
        /// Shows no band values.
        /// </summary>
        public void ClearData()
        {
            foreach (BandSummaryItem item in items)
            {
                item.ClearData();
            }
        }

        private void BuildItems(TestSettings settings)
        {
            // Layout is suspended so removing and adding every row lays out once, at ResumeLayout.
            SuspendLayout();
            foreach (BandSummaryItem item in items)
            {
                Controls.Remove(item);
                // Removed rows are no longer held by Controls, so they are disposed here.
                item.Dispose();
            }

            items.Clear();
            for (int i = 0; i < settings.TestLineData.Count; i++)
            {
                TestLineSetting line = settings.TestLineData[i];
                // A band from 1000 to 2000 is labelled "1000-2000", formatted in the current
                // culture.
                string frequency = line.StartFrequency.ToString(CultureInfo.CurrentCulture) + "-" + line.EndFrequency.ToString(CultureInfo.CurrentCulture);
                var item = new BandSummaryItem(frequency, line.Mandatory) { Dock = DockStyle.Top };
                item.IsLastEntry = i == settings.TestLineData.Count - 1;
                items.Add(item);
            }

            // WinForms docks the last control in the collection first, so adding in reverse stacks
            // the rows top-down in band order; SendToBack then moves the header to the end so it
            // docks above them.
            for (int i = items.Count - 1; i >= 0; i--)
            {
                Controls.Add(items[i]);
            }

            header.SendToBack();
            ResumeLayout();
        }
    }
}
