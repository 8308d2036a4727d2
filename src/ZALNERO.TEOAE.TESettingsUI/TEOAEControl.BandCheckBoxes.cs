/*
 * Handles the band-selection checkboxes, frequency text boxes and recording-window radio buttons
 * of the settings control. Center and half-octave bands are kept in the centerBands and
 * halfOctaveBands lists, sorted after each addition and then shown through UpdateUiFromCustomList.
 * A cleared checkbox marks the matching FrequencyItemSmall entries in flowLayoutPanelSmall by tag
 * and then calls RemoveFrequencyItems. The handlers skip work while the initializing flag is set,
 * except the window radio handler, and most report the change through OnHasChanged.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

using ZALNERO.Common.CommonTools;
using ZALNERO.SuiteCommon.SuiteResources.Properties;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TETestData;

using TESettingsUI;

namespace ZALNERO.TEOAE.TESettingsUI
{
    public sealed partial class TEOAEControl : UserControl, TestControlInterface
    {
        /// <summary>
        /// Pressing Enter in the second frequency box acts like the Add button, then returns focus
        /// to the box so another value can be typed straight away.
        /// </summary>
        private void textBoxFrequency2_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyValue == (char)Keys.Enter)
            {
                buttonAdd_Click(null, null);
                textBoxFrequency2.Focus();
            }
        }

        /// <summary>
        /// Same Enter handling as for the second box, returning focus to this box.
        /// </summary>
        private void textBoxFrequency_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyValue == (char)Keys.Enter)
            {
                buttonAdd_Click(null, null);
                textBoxFrequency.Focus();
            }
        }

        /// <summary>
        /// Copies the center, range, exact range, minimum SNR and mandatory flag of a saved line
        /// setting into a BandItem and adds it through the overload below.
        /// </summary>
        private void AddCenter(TestLineSetting lineSetting)
        {
            BandItem band = new BandItem
            {
                center = lineSetting.CenterFrequency,
                start = lineSetting.StartFrequency,
                exactstart = lineSetting.ExactStartFrequency,
                end = lineSetting.EndFrequency,
                exactend = lineSetting.ExactEndFrequency,
                snr = lineSetting.MinSNR,
                mandatory = lineSetting.Mandatory
            };

            AddCenter(band);
        }

        private void AddCenter(BandItem band)
        {
            // Sorting happens before the UI refresh so the list is shown in the order BandItem
            // defines.
            centerBands.Add(band);
            centerBands.Sort();
            UpdateUiFromCustomList(centerBands);
        }

        /// <summary>
        /// Adds a half-octave band unless GetMaxOverlap reports that the range already reaches
        /// TEConstants.MaxBandOverlap. In that case a warning naming the range, such as "(1000Hz -
        /// 1410Hz)", is shown and nothing is added. The update flag lets callers add several bands
        /// and refresh the UI once.
        /// </summary>
        private void AddHalfOctave(int start, int end, int exactstart, int exactend, int snr, bool mandatory, bool update)
        {
            if(GetMaxOverlap(halfOctaveBands, start, end) >= TEConstants.MaxBandOverlap)
            {
                string frequencyString = "(" + start.ToString() + Resources.Hz + " - " + end.ToString() + Resources.Hz + ")";
                string warning = string.Format(CultureInfo.InvariantCulture, ZALNERO.TEOAE.TECommon.Properties.Resources.String_OverlapWarning, frequencyString);

                TEMessageBox.Show(this, warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
            }
            // The fifth argument, the center, is 0 for half-octave bands. The band has no
            // BandInformation flags.
            BandItem band = new BandItem(start, end, exactstart, exactend, 0, snr, mandatory, BandInformation.None);
            halfOctaveBands.Add(band);
            halfOctaveBands.Sort();
            if(update)
            {
                UpdateUiFromCustomList(halfOctaveBands);
            }
        }

        /// <summary>
        /// Each center checkbox forwards its fixed frequency to the shared handler.
        /// </summary>
        private void checkBoxCenter1000_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxCenter_CheckedChanged(sender, 1000);
        }

        private void checkBoxCenter1500_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxCenter_CheckedChanged(sender, 1500);
        }

        private void checkBoxCenter2000_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxCenter_CheckedChanged(sender, 2000);
        }

        private void checkBoxCenter3000_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxCenter_CheckedChanged(sender, 3000);
        }

        private void checkBoxCenter4000_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxCenter_CheckedChanged(sender, 4000);
        }

        private void checkBoxCenter5600_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxCenter_CheckedChanged(sender, 5660);
        }

        /// <summary>
        /// Checking adds the default band for the frequency. Unchecking selects every small item
        /// tagged "Center" plus the frequency, for example "Center2000", and then calls
        /// RemoveFrequencyItems to drop the selected items.
        /// </summary>
        private void checkBoxCenter_CheckedChanged(object sender, int frequency)
        {
            if(initializing)
            {
                return;
            }

            if(((CheckBox)sender).Checked)
            {
                AddCenter(GetDefaultCenterBand(frequency));
            }
            else
            {
                foreach(FrequencyItemSmall item in this.flowLayoutPanelSmall.Controls)
                {
                    string tag = "Center" + frequency.ToString();
                    if(item.Tag.Equals(tag))
                    {
                        item.Checked = true;
                        // For frequency 5660, when the license maximum is below 6730 and the box
                        // is visible, the box is disabled once unchecked and its license error
                        // text is set to empty.
                        if(frequency == 5660 && License.MaxFrequency < 6730 && checkBoxCenter5600.Visible)
                        {
                            checkBoxCenter5600.Enabled = false;
                            errorProviderLicense.SetError(checkBoxCenter5600, "");
                        }
                    }
                }
                RemoveFrequencyItems(null, null);
            }

            OnHasChanged(new PropertyChangedEventArgs("CenterFrequencyChange"));
        }

        /// <summary>
        /// Each half-octave checkbox passes its nominal start and end plus the exact edges. For
        /// example, the 1000 box passes 1000-1410 nominal and 1000-1413 exact.
        /// </summary>
        private void checkBoxHO500_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxHalfOctave_CheckedChanged(sender, 500, 710, 501, 708);
        }

        private void checkBoxHO710_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxHalfOctave_CheckedChanged(sender, 710, 1000, 708, 1000);
        }

        private void checkBoxHO1000_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxHalfOctave_CheckedChanged(sender, 1000, 1410, 1000, 1413);
        }

        private void checkBoxHO1410_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxHalfOctave_CheckedChanged(sender, 1410, 2000, 1413, 1995);
        }

        private void checkBoxHO2000_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxHalfOctave_CheckedChanged(sender, 2000, 2820, 1995, 2818);
        }

        private void checkBoxHO2820_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxHalfOctave_CheckedChanged(sender, 2820, 4000, 2818, 3981);
        }

        /// <summary>
        /// Checking adds the band with minimum SNR 6, not mandatory, and refreshes the UI.
        /// Unchecking selects the items tagged "HalfOctave" plus the nominal start, such as
        /// "HalfOctave1410", and then calls RemoveFrequencyItems.
        /// </summary>
        private void checkBoxHalfOctave_CheckedChanged(object sender, int start, int end, int exactstart, int exactend)
        {
            if(initializing)
            {
                return;
            }

            if(((CheckBox)sender).Checked)
            {
                AddHalfOctave(start, end, exactstart, exactend, 6, false, true);
            }
            else
            {
                foreach(FrequencyItemSmall item in this.flowLayoutPanelSmall.Controls)
                {
                    string tag = "HalfOctave" + start.ToString();
                    if(item.Tag.Equals(tag))
                    {
                        item.Checked = true;
                    }
                }
                RemoveFrequencyItems(null, null);
            }

            OnHasChanged(new PropertyChangedEventArgs("HalfOctaveFrequencyChange"));
        }

        /// <summary>
        /// Stores the autorun choice directly in testsettings.
        /// </summary>
        private void checkBoxAutorun_CheckedChanged(object sender, EventArgs e)
        {
            if(initializing)
            {
                return;
            }

            CheckBox checkbox = (CheckBox)sender;

            testsettings.AutoRun = checkbox.Checked;

            OnHasChanged(new PropertyChangedEventArgs("AutoRunChange"));
        }

        /// <summary>
        /// The rate is 1000 divided by the recording window end, shown with one decimal. An end of
        /// 12.5 gives 80.0, and an end of 23.0 gives about 43.5.
        /// </summary>
        private void SetClickRate()
        {
            double clickRate = 1000.0 / testsettings.RecordingWindowEnd;
            labelClickrate.Text = clickRate.ToFixedDecimalString(1) + " " + ZALNERO.TEOAE.TECommon.Properties.Resources.String_ClickRateUnit;
        }

        /// <summary>
        /// Both windows start at 4.0. The short window ends at 12.5 and the long one at 23.0, and
        /// the reproducibility window is set to match. The click rate label is recomputed from the
        /// new end.
        /// </summary>
        private void radioButtonWindow_CheckedChanged(object sender, EventArgs e)
        {
            testsettings.RecordingWindowStart = 4.0;
            testsettings.WaveReproducabilityStart = 4.0;
            if(radioButtonShortWindow.Checked)
            {
                testsettings.RecordingWindowEnd = 12.5;
                testsettings.WaveReproducabilityEnd = 12.5;
            }
            else
            {
                testsettings.RecordingWindowEnd = 23.0;
                testsettings.WaveReproducabilityEnd = 23.0;
            }
            SetClickRate();
            OnHasChanged(new PropertyChangedEventArgs("RecordingWindow"));
        }

        /// <summary>
        /// Disposes the designer components container only when called from Dispose rather than a
        /// finalizer, then lets the base control release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
