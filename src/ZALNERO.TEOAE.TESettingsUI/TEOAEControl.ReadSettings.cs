/*
 * Loads a stored TEOAE test settings object into this control's UI and checks the result against
 * the license. ReadFromSettings sets slider limits, copies the settings into controls while the
 * shared initializing flag is set, and rebuilds the band lists through ResetBand and
 * GetDefaultCenterBand. It then clears the flag, replays the change handlers with null arguments
 * and calls ValidateLicense. ValidateLicense and ValidateCheckBoxFrequency mark out-of-license
 * controls through errorProviderLicense and disable options that aren't licensed. The duration
 * handlers map slider positions to seconds or sweeps, write testsettings.TestDuration back and
 * raise OnHasChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;
using TESettingsUI;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TETestData;
using ZALNERO.SuiteCommon.SuiteResources;
using ZALNERO.Common.Logic;
using ZALNERO.Common.Logic.Tools;
using CommonDb;
using ZALNERO.TEOAE.TELogic;

namespace ZALNERO.TEOAE.TESettingsUI
{
	public sealed partial class TEOAEControl : UserControl, TestControlInterface
	{
		/// <summary>
		/// Maps a stored line center frequency to the default band for the CenterBand overload,
		/// letting several stored values share one band (1415 gives the 1500 band, 2001 the 2000
		/// band, 2830 the 3000 band, 4002 the 4000 band). Any other value returns null, which
		/// ReadFromSettings reads as "not all lines are standard center bands".
		/// </summary>
		private BandItem GetDefaultCenterBand(int centerFrequency)
		{
			switch (centerFrequency)
			{
				case 1000:
					return GetDefaultCenterBand(CenterBand._1000);
				case 1500:
					return GetDefaultCenterBand(CenterBand._1500);
				case 1415:
					return GetDefaultCenterBand(CenterBand._1500);
				case 2000:
					return GetDefaultCenterBand(CenterBand._2000);
				case 2001:
					return GetDefaultCenterBand(CenterBand._2000);
				case 2830:
					return GetDefaultCenterBand(CenterBand._3000);
				case 3000:
					return GetDefaultCenterBand(CenterBand._3000);
				case 4000:
					return GetDefaultCenterBand(CenterBand._4000);
				case 4002:
					return GetDefaultCenterBand(CenterBand._4000);
				default:
					return null;
			}
		}

		/// <summary>
		/// Rebuilds the default band state: five center bands, six half-octave bands, and empty
		/// custom band and selected frequency lists.
		/// </summary>
		private void ResetBand()
		{
			centerBands.Clear();
			centerBands.Add(GetDefaultCenterBand(CenterBand._1000));
			centerBands.Add(GetDefaultCenterBand(CenterBand._1500));
			centerBands.Add(GetDefaultCenterBand(CenterBand._2000));
			centerBands.Add(GetDefaultCenterBand(CenterBand._3000));
			centerBands.Add(GetDefaultCenterBand(CenterBand._4000));

			// With a null checkbox, ValidateCheckBoxFrequency only reports whether the license
			// range covers the band. For example, with MinFrequency 800 and MaxFrequency 4000, the
			// 840–1189 band is checked, but the 3365–4759 band is not because 4759 exceeds 4000.
			checkBoxCenter1000.Checked = ValidateCheckBoxFrequency(null, 840, 1189);
			checkBoxCenter1500.Checked = ValidateCheckBoxFrequency(null, 1189, 1682);
			checkBoxCenter2000.Checked = ValidateCheckBoxFrequency(null, 1682, 2379);
			checkBoxCenter3000.Checked = ValidateCheckBoxFrequency(null, 2379, 3365);
			checkBoxCenter4000.Checked = ValidateCheckBoxFrequency(null, 3365, 4759);

			halfOctaveBands.Clear();

			// Argument order matches the custom band built in ReadFromSettings: start and end,
			// exact start and exact end, 0, MinSNR 6, not mandatory, half-octave.
			halfOctaveBands.Add(new BandItem(500, 710, 501, 708, 0, 6, false, BandInformation.HalfOctave));
			halfOctaveBands.Add(new BandItem(710, 1000, 708, 1000, 0, 6, false, BandInformation.HalfOctave));
			halfOctaveBands.Add(new BandItem(1000, 1410, 1000, 1413, 0, 6, false, BandInformation.HalfOctave));
			halfOctaveBands.Add(new BandItem(1410, 2000, 1413, 1995, 0, 6, false, BandInformation.HalfOctave));
			halfOctaveBands.Add(new BandItem(2000, 2820, 1995, 2818, 0, 6, false, BandInformation.HalfOctave));
			halfOctaveBands.Add(new BandItem(2820, 4000, 2818, 3981, 0, 6, false, BandInformation.HalfOctave));

			// Half-octave checkboxes are tested against the exact edges, e.g. 501–708 rather than
			// 500–710.
			checkBoxHO500.Checked = ValidateCheckBoxFrequency(null, 501, 708);
			checkBoxHO710.Checked = ValidateCheckBoxFrequency(null, 708, 1000);
			checkBoxHO1000.Checked = ValidateCheckBoxFrequency(null, 1000, 1413);
			checkBoxHO1410.Checked = ValidateCheckBoxFrequency(null, 1413, 1995);
			checkBoxHO2000.Checked = ValidateCheckBoxFrequency(null, 1995, 2818);
			checkBoxHO2820.Checked = ValidateCheckBoxFrequency(null, 2818, 3981);

			costumBands.Clear();
			selectedFrequencyItems.Clear();
		}

		private void ReadFromSettings()
		{
			// The minimums are set before any Value below is assigned, so stored session values
			// down to these lower limits can be shown; new protocols get the stricter limits.
			if (testsettings.IsSessionProtocol) // old sessions might have weird values
			{
				sliderMinSweeps.Minimum = 0;
				sliderMinTE.Minimum = -15;
				sliderNoiseLevel.Minimum = 0;
			}
			else
			{
				sliderMinSweeps.Minimum = 50;
				sliderMinTE.Minimum = -10;
				sliderNoiseLevel.Minimum = 30;
			}

			// While this is true, the handlers that fire from the assignments below don't write
			// back into testsettings; for example, sliderMaxTestTime_ValueChanged returns at once.
			initializing = true;

			//General
			nameOfSelectedTestTextBox.Text = testsettings.Name;

			checkBoxAutorun.Checked = testsettings.AutoRun;
			sliderStimulusLevel.Value = testsettings.StimulusLevel;
			// Tolerance is capped at 3, so a stored 5 is shown as 3.
			numericLevelTolerance.Value = Math.Min(3, testsettings.StimulusTolerance);
			sliderNoiseLevel.Value = testsettings.MaxNoiseLevel;
			if (testsettings.Stimulustype == StimulusType.Click)
			{
				comboxStimulusType.SelectedIndex = 0;
			}
			else if (testsettings.Stimulustype == StimulusType.Linear)
			{
				//Show old custom Linear stimulus as linear even though GUI shows Click as only option
				if (!License.LinearClick)
				{
					// Without the LinearClick license the Linear entry is added here so that index
					// 1 exists, and the combo is flagged as unlicensed.
					comboxStimulusType.Items.Add(new EnumWrapper<StimulusType>(StimulusType.Linear));
					errorProviderLicense.SetError(comboxStimulusType, TECommon.Properties.Resources.String_MissingLicense);
				}
				comboxStimulusType.SelectedIndex = 1;
			}
			else
			{
				comboxStimulusType.SelectedIndex = 0;
			}
			// Both duration sliders get defaults first, so the slider for the unused mode still
			// shows a sensible value.
			sliderMaxDurationTime.Value = TEConstants.DefaultProtocolTime;
			sliderMaxDurationSweep.Value = TEConstants.DefaultProtocolSweeps;

			// The time slider starts with the extended maximum and is narrowed below unless the
			// stored duration is in seconds and exceeds MaxMeasurementSeconds. Only then does the
			// extended range stay reachable.
			sliderMaxDurationTime.Maximum = GetSliderPosFromSeconds(TEConstants.MaxMeasurementSecondsExtended);
			if ((testsettings.TestDuration <= TEConstants.MaxMeasurementSeconds && testsettings.DurationAsSeconds) || (!testsettings.DurationAsSeconds))
			{
				sliderMaxDurationTime.Maximum = MaxSecondsSliderSteps;
			}
			// Same rule for sweeps: the extended maximum is kept only for a sweep-based duration
			// above MaxSweepsSliderSteps.
			sliderMaxDurationSweep.Maximum = TEConstants.MaxMeasurementSweepsExtended;
			if ((testsettings.TestDuration <= MaxSweepsSliderSteps && !testsettings.DurationAsSeconds) || (testsettings.DurationAsSeconds))
			{
				sliderMaxDurationSweep.Maximum = MaxSweepsSliderSteps;
			}

			//License not checked as OFF (-1) is non-default on trial.
			if (testsettings.DurationAsSeconds)
			{
				// OFF maps to the last slider position; otherwise seconds are converted, e.g. 300
				// s gives 300/60 + 118 = 123.
				sliderMaxDurationTime.Value = testsettings.TestDuration == TEConstants.OFF ? MaxSecondsSliderSteps : GetSliderPosFromSeconds(testsettings.TestDuration);
			}
			else
			{
				sliderMaxDurationSweep.Value = testsettings.TestDuration == TEConstants.OFF ? MaxSweepsSliderSteps : testsettings.TestDuration;
			}
			radioButtonSeconds.Checked = testsettings.DurationAsSeconds;
			radioButtonSweeps.Checked = !testsettings.DurationAsSeconds;
			sliderMinSweeps.Value = testsettings.MinSweepCount;
			sliderTotalOAE.Value = testsettings.MinTotalOAE;
			sliderMinTE.Value = testsettings.MinOAE;
			sliderWave.Value = testsettings.WaveReproducability;
			sliderHiPass.Value = testsettings.HiPassCutOff;

			checkBoxEnablePassRefer.Checked = testsettings.PassReferEnable;
			checkBoxStopCriteria.Checked = testsettings.EnableStopCriteria;
			checkBoxEnablePassRefer.Enabled = testsettings.EnableStopCriteria;
			checkBoxMeasureAtAmbientPressure.Visible = hasPressure;
			// The box is checked only when the hardware has pressure, whatever the stored flag
			// says.
			checkBoxMeasureAtAmbientPressure.Checked = testsettings.MeasureAtAmbPressure && hasPressure;

			// A checked ambient-pressure box without a pressure license is left checked but
			// locked.
			if (checkBoxMeasureAtAmbientPressure.Checked && !hasPressureLicense)
			{
				checkBoxMeasureAtAmbientPressure.Enabled = false;
			}
			checkBoxForcedStart.Enabled = true;
			checkBoxForcedStart.Checked = testsettings.ForcedStart;

			//Frequency Bands
			comboBoxBandMethod.Items.Insert(0, TECommon.Properties.Resources.String_Center);
			// Custom is offered when licensed or when the stored settings already use custom
			// bands. ValidateLicense rebuilds these items later.
			if (License.BandConfiguration || testsettings.BandInformation == BandInformation.Custom)
			{
				comboBoxBandMethod.Items.Insert(1, TECommon.Properties.Resources.String_Custom);
			}

			// New settings without the band configuration license are forced to center
			// frequencies.
			if (testsettings.IsNew && !License.BandConfiguration)
			{
				testsettings.BandInformation = BandInformation.CenterFrequency; //custom bands are not allowed to be used
			}

			// Defaults are set first; the center branch below then clears centerBands and refills
			// it only from the stored lines.
			ResetBand();

			bool allIsCenter = true;
			// Explicit if statements required since 3rd party bands can have both center and BandInformation.Center
			if (testsettings.BandInformation == BandInformation.CenterFrequency)  //To recognize old sessions with Center Frequency but only Half oct bands
			{
				comboBoxBandMethod.SelectedIndex = 0;
				centerBands.Clear();
				checkBoxCenter1000.Checked = false;
				checkBoxCenter1500.Checked = false;
				checkBoxCenter2000.Checked = false;
				checkBoxCenter3000.Checked = false;
				checkBoxCenter4000.Checked = false;
				checkBoxCenter5600.Checked = false;
				// Each line's center frequency is mapped to a band, its checkbox is ticked and
				// AddCenter adds the line. At the first line with no standard band, the bands are
				// reset and the mode switches to Custom, and the loop stops. The Custom block
				// below then rebuilds from all lines in this same call.
				foreach (TestLineSetting lineSetting in testsettings.TestLineData)
				{
					//Add settings of center frequency bands and same checkboxes as lines
					if (GetDefaultCenterBand(lineSetting.CenterFrequency)?.center == 1000)
					{
						checkBoxCenter1000.Checked = true;
					}

					if (GetDefaultCenterBand(lineSetting.CenterFrequency)?.center == 1500)
					{
						checkBoxCenter1500.Checked = true;
					}

					if (GetDefaultCenterBand(lineSetting.CenterFrequency)?.center == 2000)
					{
						checkBoxCenter2000.Checked = true;
					}

					if (GetDefaultCenterBand(lineSetting.CenterFrequency)?.center == 3000)
					{
						checkBoxCenter3000.Checked = true;
					}

					if (GetDefaultCenterBand(lineSetting.CenterFrequency)?.center == 4000)
					{
						checkBoxCenter4000.Checked = true;
					}
					if (GetDefaultCenterBand(lineSetting.CenterFrequency)?.center == 5660)
					{
						checkBoxCenter5600.Checked = true;
					}

					if (GetDefaultCenterBand(lineSetting.CenterFrequency) == null)
					{
						allIsCenter = false;
						ResetBand();
						testsettings.BandInformation = BandInformation.Custom;
						break;
					}

					AddCenter(lineSetting);
				}

				if (allIsCenter)  // If not set new and clean. Otherwise keep bands from STD
				{
					// 6730 is the upper edge used for the 5600 band in ValidateLicense. Below it,
					// a checked 5600 band is flagged, and an unchecked one is disabled.
					if (License.MaxFrequency < 6730)
					{
						if (checkBoxCenter5600.Checked)
						{
							errorProviderLicense.SetError(checkBoxCenter5600, TECommon.Properties.Resources.String_UnlicensedFrequency);
						}
						else
						{
							checkBoxCenter5600.Enabled = false;
						}
					}

					// initializing is cleared only for this call and set again afterwards, so the
					// rest of the loading stays in initializing mode.
					initializing = false;
					UpdateUiFromCustomList(centerBands);
					initializing = true;
				}
			}

			// This is also reached when the center branch fell back to Custom above.
			if (testsettings.BandInformation == BandInformation.Custom)
			{
				ClearLineControls();
				costumBands.Clear();
				foreach (TestLineSetting lineSetting in testsettings.TestLineData)
				{
					// Custom bands copy the line's own edges, exact edges, MinSNR and Mandatory
					// flag.
					costumBands.Add(new BandItem(lineSetting.StartFrequency,
					lineSetting.EndFrequency,
					lineSetting.ExactStartFrequency,
					lineSetting.ExactEndFrequency,
					0, lineSetting.MinSNR, lineSetting.Mandatory,
					testsettings.BandInformation));

					AddFrequencyItem(lineSetting, testsettings.BandInformation);
				}
				comboBoxBandMethod.SelectedIndex = 1;
			}

			if (!testsettings.IsNew)
			{
				// For existing settings the pass count cannot exceed the number of lines, and is
				// never below 1. The maximum is set before Value is assigned.
				numericUpDownNumberOfPasses.Maximum = Math.Max(testsettings.TestLineData.Count, 1);
			}
			numericUpDownNumberOfPasses.Value = testsettings.MinNumberBandsToPass;
			numericUpDownNumberOfPasses.Enabled = testsettings.PassReferEnable;

			//advanced
			if (testsettings.ViewBothEar)
			{
				radioButtonBothEar.Checked = true;
			}
			else
			{
				radioButtonSingleEar.Checked = true;
			}

			checkBoxSummaryView.Checked = testsettings.ShowSummaryView;
			if (testsettings.EchoViewType == EchoViewType.Combine)
			{
				radioButtonBasicView.Checked = true;
			}
			else if (testsettings.EchoViewType == EchoViewType.Advanced)
			{
				radioButtonAdvancedView.Checked = true;
			}

			// Both boxes are cleared, then set from ViewType; CombineStimAndTeGraph ticks both.
			checkBoxTEandClick.Checked = false;
			checkBoxWaveform.Checked = false;
			if ((testsettings.ViewType == TECommon.ViewType.OnlyTE) || (testsettings.ViewType == TECommon.ViewType.CombineStimAndTeGraph))
			{
				checkBoxTEandClick.Checked = true;
			}
			if ((testsettings.ViewType == TECommon.ViewType.OnlyWaveform) || (testsettings.ViewType == TECommon.ViewType.CombineStimAndTeGraph))
			{
				checkBoxWaveform.Checked = true;
			}

			checkShowSNRLabels.Checked = testsettings.ShowSnrLabels;
			// Called directly with nulls so the controls that depend on pass/refer match the
			// loaded state.
			checkBoxPassRefer_CheckedChanged(null, null);

			// Cleared before the handler replay so each handler runs its full path, including
			// writes to testsettings.
			initializing = false;
			disregardBandComboChange = false;

			//Call manual call-backs due to GUI not initialised and initialising
			sliderStimulusLevel_ValueChanged(null, null);
			numericLevelTolerance_ValueChanged(null, null);
			sliderRejectionLevel_ValueChanged(null, null);
			comboxStimulusType_SelectedIndexChanged(null, null);
			comboBoxMasking_SelectedIndexChanged(null, null);
			radioButtonDuration_CheckedChanged(null, null);
			sliderMaxTestTime_ValueChanged(null, null);
			sliderMinSweeps_ValueChanged(null, null);
			sliderTotalOAE_ValueChanged(null, null);
			sliderWave_ValueChanged(null, null);
			sliderMinTE_ValueChanged(null, null);
			sliderFMP_ValueChanged(null, null);
			sliderHiPass_ValueChanged(null, null);
			sliderPressureTolerance_ValueChanged(null, null);
			numericUpDownNumberOfPasses_ValueChanged(null, null);
			checkBoxTEandClick_CheckedChanged(null, null);
			radioButtonDefaultEar_CheckedChanged(null, null); //Handles bothear too
			checkBoxStopCriteria_CheckedChanged(null, null);
			radioButtonView_CheckedChanged(null, null);

			// Both-ear view is not available while summary view is checked.
			radioButtonBothEar.Enabled = !checkBoxSummaryView.Checked;

			SetClickRate(); //Force initialisation of settings.ClickRate since controls can be hidden
			ValidateLicense(); //Handle if settings are out of bounds since license is checked before here
			// For session protocols the duration label is set here from the stored value, since
			// the time handler skips session protocols. This also lets OFF show as unlimited.
			if (testsettings.IsSessionProtocol)
			{
				if (testsettings.DurationAsSeconds)
				{
					SetTimeSliderLabel(testsettings.TestDuration);
				}
				else
				{
					SetSweepSliderLabel(testsettings.TestDuration);
				}

				labelOldRecWindow.Text = String.Format(TECommon.Properties.Resources.String_RecordingWindow, testsettings.RecordingWindowStart, testsettings.RecordingWindowEnd);
				labelOldReproWindow.Text = String.Format(TECommon.Properties.Resources.String_RecordingWindow, testsettings.WaveReproducabilityStart, testsettings.WaveReproducabilityEnd);

				// The read-only recording-window panel is moved to the origin; it is shown only
				// for session protocols.
				panelOldRecordingWindow.Location = new Point(0, 0);
				if (testsettings.NoiseRejectionOff)
				{
					labelNoise.Text = TECommon.Properties.Resources.String_Off;
				}
			}
			else
			{
				if (testsettings.RecordingWindowEnd == 23) // Only 19 and 23ms now can be set, but old protocols might have gone with other values
				{
					radioButtonLongWindow.Checked = true;
				}
				else
				{
					radioButtonShortWindow.Checked = true;
				}
			}

			panelOldRecordingWindow.Visible = testsettings.IsSessionProtocol;
		}

		/// <summary>
		/// Marks every setting that exceeds the current license. Each check first clears its error,
		/// then sets it again if the value is out of license. Controls are re-enabled only when the
		/// control is not read-only.
		/// </summary>
		private void ValidateLicense()
		{
			errorProviderLicense.SetError(nameOfSelectedTestTextBox, "");

			if (!License.HasLicense(LicenseType.TEOAE_EXTENDED))
			{
				errorProviderLicense.SetError(nameOfSelectedTestTextBox, TECommon.Properties.Resources.String_UnlicensedTestType);
			}

			errorProviderLicense.SetError(labelSBandFrequency, "");
			// Too many bands in the small band panel flags the band label and blocks adding more.
			if (flowLayoutPanelSmall.Controls.Count > License.MaxBandCount)
			{
				errorProviderLicense.SetError(labelSBandFrequency, TECommon.Properties.Resources.String_UnlicensedBandCount);
				buttonCostumAdd.Enabled = false;
			}
			else if (!isReadOnly)
			{
				buttonCostumAdd.Enabled = true;
			}

			// The flag is raised while the combo items are rebuilt, so the index changes caused by
			// clearing and reselecting can be told apart from user changes. The previous index is
			// kept if it still exists; otherwise 0 is used. For example, index 1 with no band
			// license and a hidden custom panel leaves one item, so index 0 is selected.
			disregardBandComboChange = true;
			int selectedBandCombo = comboBoxBandMethod.SelectedIndex;
			comboBoxBandMethod.Items.Clear();
			comboBoxBandMethod.Items.Insert(0, TECommon.Properties.Resources.String_Center);
			// Custom stays selectable while its panel is visible, even without the band
			// configuration license.
			if (License.BandConfiguration || panelCostum.Visible)
			{
				comboBoxBandMethod.Items.Insert(1, TECommon.Properties.Resources.String_Custom);
			}
			comboBoxBandMethod.SelectedIndex = comboBoxBandMethod.Items.Count > selectedBandCombo ? selectedBandCombo : 0;
			disregardBandComboChange = false;

			errorProviderLicense.SetIconAlignment(comboBoxBandMethod, ErrorIconAlignment.MiddleLeft);
			if (!License.BandConfiguration && panelCostum.Visible)
			{
				errorProviderLicense.SetError(comboBoxBandMethod, TECommon.Properties.Resources.String_UnlicensedCustom);
			}
			else if (!License.BandConfiguration && panelHalfOctave.Visible)
			{
				errorProviderLicense.SetError(comboBoxBandMethod, TECommon.Properties.Resources.String_UnlicencedHalfOctave);
			}
			else
			{
				errorProviderLicense.SetError(comboBoxBandMethod, "");
			}

			errorProviderLicense.SetIconAlignment(textBoxFrequency, ErrorIconAlignment.MiddleLeft);
			// Custom band settings without the band configuration license are flagged on the
			// frequency box, and adding is blocked.
			if (!License.BandConfiguration && testsettings.BandInformation == BandInformation.Custom)
			{
				errorProviderLicense.SetError(textBoxFrequency, TECommon.Properties.Resources.String_UnlicensedCustom);
				buttonCostumAdd.Enabled = false;
			}
			else
			{
				errorProviderLicense.SetError(textBoxFrequency, "");
				if (!isReadOnly)
				{
					buttonCostumAdd.Enabled = true;
				}
			}

			// Only the active duration mode is checked, and the other label's error is cleared.
			// Seconds are checked against the stored TestDuration; sweeps are checked against the
			// slider value.
			if (testsettings.DurationAsSeconds)
			{
				errorProviderLicense.SetError(labelMaxTestSweepValue, "");
				if (!License.HasLicense(LicenseType.TEOAE_MORE_TEST_TIME) && (testsettings.TestDuration > TEConstants.MaxMeasurementSeconds))
				{
					errorProviderLicense.SetError(labelMaxTestTimeValue, TECommon.Properties.Resources.String_MissingExtendedTimeLicense);
				}
				else
				{
					errorProviderLicense.SetError(labelMaxTestTimeValue, "");
				}
			}
			else
			{
				errorProviderLicense.SetError(labelMaxTestTimeValue, "");
				if (!License.HasLicense(LicenseType.TEOAE_MORE_TEST_TIME) && (sliderMaxDurationSweep.Value > TEConstants.MaxMeasurementSweeps))
				{
					errorProviderLicense.SetError(labelMaxTestSweepValue, TECommon.Properties.Resources.String_MissingExtendedTimeLicense);
				}
				else
				{
					errorProviderLicense.SetError(labelMaxTestSweepValue, "");
				}
			}

			// A box outside the license range is flagged and kept enabled if checked, so it can be
			// unchecked; otherwise it is disabled.
			ValidateCheckBoxFrequency(checkBoxCenter1000, 840, 1189);
			ValidateCheckBoxFrequency(checkBoxCenter1500, 1189, 1682);
			ValidateCheckBoxFrequency(checkBoxCenter2000, 1682, 2379);
			ValidateCheckBoxFrequency(checkBoxCenter3000, 2379, 3365);
			ValidateCheckBoxFrequency(checkBoxCenter4000, 3365, 4759);
			// The 5600 band is checked only when its box is visible.
			if (checkBoxCenter5600.Visible)
			{
				ValidateCheckBoxFrequency(checkBoxCenter5600, 4759, 6730);
			}


			ValidateCheckBoxFrequency(checkBoxHO500, 501, 708);
			ValidateCheckBoxFrequency(checkBoxHO710, 708, 1000);
			ValidateCheckBoxFrequency(checkBoxHO1000, 1000, 1413);
			ValidateCheckBoxFrequency(checkBoxHO1410, 1413, 1995);
			ValidateCheckBoxFrequency(checkBoxHO2000, 1995, 2818);
			ValidateCheckBoxFrequency(checkBoxHO2820, 2818, 3981);

			// An out-of-range level is flagged and the slider range is left as is, so the stored
			// value stays representable. An in-range level narrows the slider to the license
			// limits.
			if (sliderStimulusLevel.Value > License.MaxIntensity || sliderStimulusLevel.Value < License.MinIntensity)
			{
				errorProviderLicense.SetError(sliderStimulusLevel, TECommon.Properties.Resources.String_UnlicensedIntensity);
			}
			else
			{
				errorProviderLicense.SetError(sliderStimulusLevel, "");
				sliderStimulusLevel.Minimum = License.MinIntensity;
				sliderStimulusLevel.Maximum = License.MaxIntensity;
			}

			errorProviderLicense.SetError(radioButtonAdvancedView, "");
			if (radioButtonAdvancedView.Checked && !License.AdvancedDisplay)
			{
				errorProviderLicense.SetError(radioButtonAdvancedView, TECommon.Properties.Resources.String_MissingLicense);
			}
			else if (!License.AdvancedDisplay)
			{
				radioButtonAdvancedView.Enabled = false;
			}
			else if (!isReadOnly)
			{
				radioButtonAdvancedView.Enabled = true;
			}

			errorProviderLicense.SetError(checkBoxMeasureAtAmbientPressure, "");
			// Leaving ambient pressure unchecked needs the Pressurized license; without it, an
			// unchecked box is flagged and a checked box is locked.
			if (!checkBoxMeasureAtAmbientPressure.Checked && !License.Pressurized)
			{
				errorProviderLicense.SetError(checkBoxMeasureAtAmbientPressure, TECommon.Properties.Resources.String_MissingLicense);
			}
			else if (!License.Pressurized)
			{
				checkBoxMeasureAtAmbientPressure.Enabled = false;
			}
			else if (!isReadOnly)
			{
				checkBoxMeasureAtAmbientPressure.Enabled = true;
			}

			// The tab labels repeat the advanced-view and pressure problems, so an error on a
			// hidden tab is still visible.
			errorProviderLicense.SetIconAlignment(labelCommonTabError, ErrorIconAlignment.TopLeft);
			errorProviderLicense.SetError(labelCommonTabError, "");
			if (radioButtonAdvancedView.Checked && !License.AdvancedDisplay)
			{
				errorProviderLicense.SetError(labelCommonTabError, TECommon.Properties.Resources.String_UnlicencesTabItems);
			}
			errorProviderLicense.SetError(labelAdvancedTabError, "");
			if (!checkBoxMeasureAtAmbientPressure.Checked && !License.Pressurized && hasPressure)
			{
				errorProviderLicense.SetError(labelAdvancedTabError, TECommon.Properties.Resources.String_UnlicencesTabItems);
			}
		}

		/// <summary>
		/// Returns true only when the license range contains the whole span from min to max. For
		/// example, 2379–3365 with MaxFrequency 3000 returns false. A null box only returns the
		/// result; a given box is flagged or disabled when out of range.
		/// </summary>
		private bool ValidateCheckBoxFrequency(CheckBox cb, int min, int max)
		{
			if (License.MaxFrequency >= max && License.MinFrequency <= min)
			{
				return true;
			}
			if (cb == null)
			{
				return false;
			}
			if (cb.Checked)
			{
				cb.Enabled = true;
				errorProviderLicense.SetError(cb, TECommon.Properties.Resources.String_UnlicensedFrequency);
			}
			else
			{
				errorProviderLicense.SetError(cb, "");
				cb.Enabled = false;
			}

			return false;
		}

		/// <summary>
		/// Positions below 120 are seconds; from 120 on, each step is a minute. So 120 gives (120 −
		/// 118) × 60 = 120 s, and 121 gives 180 s.
		/// </summary>
		private int GetSecondsFromSliderPos(int sliderPos)
		{
			//1 second -> 119 seconds, then increments of 60 seconds
			int seconds;
			if (sliderPos < 120)
			{
				seconds = sliderPos;
			}
			else
			{
				seconds = ((sliderPos - 118) * 60);
			}
			return seconds;
		}

		/// <summary>
		/// This is the inverse of GetSecondsFromSliderPos, using integer division. For example, 150
		/// s gives 150/60 + 118 = 120, which maps back to 120 s, so values at or above 120 round
		/// down to whole minutes.
		/// </summary>
		private int GetSliderPosFromSeconds(int seconds)
		{
			//1 second -> 119 seconds, then increments of 60 seconds
			int pos;
			if (seconds < 120)
			{
				pos = seconds;
			}
			else
			{
				pos = (seconds / 60) + 118;
			}
			return pos;
		}

		private void sliderMaxTestTime_ValueChanged(object sender, EventArgs e)
		{
			// Skipped during loading and for session protocols, whose duration is shown by
			// ReadFromSettings instead.
			if (initializing || testsettings.IsSessionProtocol)
			{
				return;
			}

			int seconds = GetSecondsFromSliderPos(sliderMaxDurationTime.Value);

			// Without extended time, once the value is within the normal limit the slider maximum
			// shrinks to that limit. Any extended range kept from loading is then no longer
			// reachable.
			if (!License.ExtendedTestTime && seconds <= TEConstants.MaxMeasurementSeconds)
			{
				errorProviderLicense.SetError(labelMaxTestTimeValue, "");
				sliderMaxDurationTime.Maximum = GetSliderPosFromSeconds(TEConstants.MaxMeasurementSeconds);
			}
			SetTimeSliderLabel(seconds);
			if (!initializing)
			{
				testsettings.TestDuration = seconds;
			}
			OnHasChanged(new PropertyChangedEventArgs("Duration"));
		}

		private void SetTimeSliderLabel(int sec)
		{
			// 0–119 is shown in seconds and larger values in whole minutes (integer division). OFF
			// is shown as unlimited.
			if (sec < 120 && sec >= 0)
			{
				labelMaxTestTimeValue.Text = sec + " " + SuiteCommon.SuiteResources.Properties.Resources.Seconds;
			}
			else if (sec != TEConstants.OFF)
			{
				labelMaxTestTimeValue.Text = (sec / 60).ToString(CultureInfo.InvariantCulture) + " " + SuiteCommon.SuiteResources.Properties.Resources.Minutes;
			}
			else // Session protocols can have OFF (-1) as value.
			{
				labelMaxTestTimeValue.Text = TECommon.Properties.Resources.String_Unlimited;
			}
		}

		/// <summary>
		/// This handler has no early return, so the label updates during loading; TestDuration is
		/// written only once initializing is false.
		/// </summary>
		private void sliderMaxDurationSweep_ValueChanged(object sender, EventArgs e)
		{
			int value = sliderMaxDurationSweep.Value;

			if (!License.ExtendedTestTime && sliderMaxDurationSweep.Value <= TEConstants.MaxMeasurementSweeps)
			{
				errorProviderLicense.SetError(labelMaxTestSweepValue, "");
				sliderMaxDurationSweep.Maximum = TEConstants.MaxMeasurementSweeps;
			}
			SetSweepSliderLabel(value);
			if (!initializing)
			{
				testsettings.TestDuration = value;
			}

			//Validate that the minsweeps is smaller than max
			if (value < sliderMinSweeps.Value)
			{
				sliderMinSweeps.Value = Math.Max(value, sliderMinSweeps.Minimum);
			}

			OnHasChanged(new PropertyChangedEventArgs("Duration"));
		}

		private void SetSweepSliderLabel(int sweeps)
		{
			// OFF (-1) is shown as unlimited; any other value is shown as a sweep count.
			if (sweeps != TEConstants.OFF)
			{
				labelMaxTestSweepValue.Text = sweeps + " " + TECommon.Properties.Resources.String_Sweeps;
			}
			else
			{
				labelMaxTestSweepValue.Text = TECommon.Properties.Resources.String_Unlimited;
			}
		}
	}
}
