namespace ZALNERO.TEOAE.TESettingsUI
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing.Imaging;
	using System.Globalization;
	using System.Windows.Forms;

	using ZALNERO.Common.Logic.Tools;

	using TEOAE.TECommon;
	using TEOAE.TETestData;

	using global::TESettingsUI;

	using Tools = TEOAE.TECommon.Tools;
	using TERes = TEOAE.TECommon.Properties.Resources;
    using ZALNERO.SuiteCommon.SuiteResources.Properties;
    using ZALNERO.SuiteCommon.SuiteUi;

#if DEVICELOG
	using ZALNERO.TEOAE.TECommon.DeviceMocking;
#endif //DEVICELOG

	public sealed partial class TEOAEControl : System.Windows.Forms.UserControl, TestControlInterface
	{
		#region UI Events

		/// <summary>
		/// updates the user values
		/// </summary>
		/// <param name="sender">the sender</param>
		/// <param name="e">the event args</param>
		private void radioButtonDuration_CheckedChanged(object sender, EventArgs e)
		{
			if (radioButtonSeconds.Checked)
			{
				sliderMaxDurationTime.Enabled = true;
				sliderMaxDurationSweep.Enabled = false;
			}
			else
			{
				sliderMaxDurationTime.Enabled = false;
				sliderMaxDurationSweep.Enabled = true;
			}

			if (this.initializing || this.testsettings.IsSessionProtocol)
			{
				return;
			}

			if (radioButtonSeconds.Checked)
			{
				this.testsettings.DurationAsSeconds = true;
				this.testsettings.TestDuration = GetSecondsFromSliderPos(this.sliderMaxDurationTime.Value);
				sliderMaxTestTime_ValueChanged(sender, e);
			}
			else
			{
				this.testsettings.DurationAsSeconds = false;
				this.testsettings.TestDuration = sliderMaxDurationSweep.Value;
				sliderMaxDurationSweep_ValueChanged(sender, e);
			}

			this.ValidateLicense();
			this.OnHasChanged(new PropertyChangedEventArgs("DurationInSeconds"));


		}


		/// <summary>
		/// updates the uservalues
		/// </summary>
		/// <param name="sender">the sender</param>
		/// <param name="e">the event</param>
		private void sliderStimulusLevel_ValueChanged(object sender, EventArgs e)
		{
			this.testsettings.StimulusLevel = sliderStimulusLevel.Value;
			this.labelStimulus.Text = sliderStimulusLevel.Value.ToString(CultureInfo.InvariantCulture) + " " + Resources.dBpeSPL;
			this.labelProbeWarning.Visible = (testsettings.StimulusLevel <= TEConstants.MinLevelWithProbeCheck);
			if (sliderStimulusLevel.Value > License.MaxIntensity || sliderStimulusLevel.Value < License.MinIntensity)
			{
				this.errorProviderLicense.SetError(sliderStimulusLevel, TEOAE.TECommon.Properties.Resources.String_UnlicensedIntensity);
			}
			else
			{
				errorProviderLicense.SetError(sliderStimulusLevel, "");
				sliderStimulusLevel.Minimum = (int)License.MinIntensity;
				sliderStimulusLevel.Maximum = (int)License.MaxIntensity;
			}

			this.OnHasChanged(new PropertyChangedEventArgs("StimulusLevel"));
		}


		/// <summary>
		/// updates the uservalues
		/// </summary>
		/// <param name="sender">the sender</param>
		/// <param name="e">the event</param>
		private void numericLevelTolerance_ValueChanged(object sender, EventArgs e)
		{
			this.testsettings.StimulusTolerance = (int)this.numericLevelTolerance.Value;
			this.OnHasChanged(new PropertyChangedEventArgs("Tolerence"));
		}


		/// <summary>
		/// updates the uservalues
		/// </summary>
		/// <param name="sender">the sender</param>
		/// <param name="e">the event</param>
		private void sliderRejectionLevel_ValueChanged(object sender, EventArgs e)
		{
			this.testsettings.MaxNoiseLevel = sliderNoiseLevel.Value;
			this.labelNoise.Text = sliderNoiseLevel.Value.ToString(CultureInfo.InvariantCulture) + " " + Resources.dBSPL;
			this.OnHasChanged(new PropertyChangedEventArgs("RejectionLevel"));
		}


		/// <summary>
		/// updates the uservalues
		/// </summary>
		/// <param name="sender">the sender</param>
		/// <param name="e">the event</param>
		private void sliderHiPass_ValueChanged(object sender, EventArgs e)
		{
			int remainder = sliderHiPass.Value % 50;
			int newValue = (int)(1.0 * sliderHiPass.Value / 50.0) * 50;
			if (remainder > 25) 
				newValue += 50;

			this.testsettings.HiPassCutOff = newValue;
			this.labelHiPass.Text = newValue.ToString(CultureInfo.InvariantCulture) + " " + Resources.Hz;
			OnHasChanged(new PropertyChangedEventArgs("HiPassCutOff"));
		}


		/// <summary>
		/// updates the uservalues
		/// </summary>
		/// <param name="sender">the sender</param>
		/// <param name="e">the event</param>
		private void sliderPressureTolerance_ValueChanged(object sender, EventArgs e)
		{
			this.OnHasChanged(new PropertyChangedEventArgs("PressureTolerance"));
		}


		/// <summary>
		/// Clears all bands
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonClear_Click(object sender, EventArgs e)
		{
			if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
			{
				return;
			}

			errorProviderLicense.SetError(nameOfSelectedTestTextBox, "");
			errorProviderLicense.SetError(checkBoxMeasureAtAmbientPressure, "");
			errorProviderLicense.SetError(this.labelSBandFrequency, "");
			errorProviderLicense.SetError(this.textBoxFrequency, "");
			errorProviderLicense.SetError(this.radioButtonAdvancedView, "");
			errorProviderLicense.SetError(this.checkBoxMeasureAtAmbientPressure, "");
			

			costumBands.Clear();
			this.ClearLineControls();
			UpdateUiFromCustomList(costumBands);
			selectedFrequencyItems.Clear();
			this.buttonCustomClear.Enabled = false;
			ValidateLicense();
		}


		/// <summary>
		/// Adds a band to the testsettings
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonAdd_Click(object sender, EventArgs e)
		{
			if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
			{
				return;
			}

			if (!ValidateFrequency(this.textBoxFrequency.Text, License.MinFrequency, License.MaxFrequency))
			{
				return;
			}
			if (!this.ValidateFrequency(this.textBoxFrequency2.Text, License.MinFrequency, License.MaxFrequency))
			{
				return;
			}
			int lower = Convert.ToInt16(this.textBoxFrequency.Text);
			int upper = Convert.ToInt16(this.textBoxFrequency2.Text);
			int width = upper - lower;

			if (lower >= upper)
			{
				TEOAE.TECommon.TEMessageBox.Show(this, TERes.String_FirstFrequencyLowest, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			if (this.GetMaxOverlap(this.costumBands, lower, upper) >= TEConstants.MaxBandOverlap)
			{
				string ft = "(" + lower.ToString() + Resources.Hz + " - " + upper.ToString() + Resources.Hz + ")";
				string message = string.Format(CultureInfo.InvariantCulture,TERes.String_OverlapWarning, ft);
				TEOAE.TECommon.TEMessageBox.Show(this, message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			this.costumBands.Add(new BandItem(lower, upper, lower, upper, 0, 6, false, BandInformation.COSTUM));
			costumBands.Sort();
			textBoxFrequency.Text = upper.ToString(CultureInfo.InvariantCulture);
			textBoxFrequency2.Text = (upper + width).ToString(CultureInfo.InvariantCulture);

			UpdateUiFromCustomList(costumBands);

			textBoxFrequency.Text = upper.ToString(CultureInfo.InvariantCulture);
			textBoxFrequency2.Text = "";
			ValidateLicense();
		}


		/// <summary>
		/// Updates the ui according to the list of bands given
		/// </summary>
		/// <param name="freqs">the bands to use</param>
		private void UpdateUiFromCustomList(List<BandItem> freqs)
		{
			if (initializing) { return; }
			ClearLineControls();

			testsettings.TestLineData.Clear();
			foreach (BandItem item in freqs)
			{
				TestLineSetting line = new TestLineSetting
				{
					StartFrequency = item.start,
					EndFrequency = item.end,
					CenterFrequency = item.center,
					MinSNR = item.snr,
					Mandatory = item.mandatory,
				};
				this.testsettings.TestLineData.Add(line);
				if (item.exactstart > 0 && item.exactend > 0)
				{
					line.ExactStartFrequency = item.exactstart;
					line.ExactEndFrequency = item.exactend;
				}
				else
				{
					line.ExactStartFrequency = item.start;
					line.ExactEndFrequency = item.end;
				}
				this.AddFrequencyItem(line, this.testsettings.BandInformation);
			}
			if (freqs.Count > 3)
			{
				this.flowLayoutPanelFrequency.VerticalScroll.Enabled = true;
				this.flowLayoutPanelFrequency.VerticalScroll.Visible = true;
			}
			else
			{
				this.flowLayoutPanelFrequency.VerticalScroll.Enabled = false;
				this.flowLayoutPanelFrequency.VerticalScroll.Visible = false;
			}
			this.flowLayoutPanelFrequency.Enabled = true;

			if (this.flowLayoutPanelFrequency.Controls.Count > 0)
			{
				this.numericUpDownNumberOfPasses.Maximum = Math.Max(this.flowLayoutPanelFrequency.Controls.Count, 1);
			}
		}


		/// <summary>
		/// Updates the UI according to the testsettings
		/// </summary>
		/// <param name="line">the preset to check</param>
		/// <param name="method">the way the bands are measured</param>
		private void AddFrequencyItem(TestLineSetting line, BandInformation method)
		{
			FrequencyItem big = new FrequencyItem(this.flowLayoutPanelSmall.Controls.Count, line);
			big.onMandatoryChanged += new FrequencyItem.OnMandatoryChanged(this.item_onMandatoryChanged);
			big.onSNRChanged += new FrequencyItem.OnSNRChanged(this.item_onSNRChanged);
			big.onCheckedChanged += new FrequencyItem.OnCheckedChanged(this.item_onCheckedChanged);
			FrequencyItemSmall small = new FrequencyItemSmall(this.flowLayoutPanelSmall.Controls.Count, line, method);
			if (line.StartFrequency < License.MinFrequency || line.EndFrequency > License.MaxFrequency) 
			{
				big.Licensed = false;
                small.Licensed = false;
			}
			if (this.flowLayoutPanelSmall.Controls.Count == 0)
			{
                this.toolTip1.SetToolTip(this.comboBoxBandMethod, "");
				this.buttonCustomClear.Enabled = true;
				this.buttonCostumDel.Enabled = true;
			}
			this.flowLayoutPanelSmall.Controls.Add(small);
			this.flowLayoutPanelFrequency.Controls.Add(big);

			this.OnHasChanged(new PropertyChangedEventArgs("Band added"));
		}


		/// <summary>
		/// Removes any frequencies that are marked on the user interface
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void RemoveFrequencyItems(object sender, EventArgs e)
		{
			if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
			{
				return;
			}
			int uncheckedCount = 0;
			int index = 0;
			foreach (FrequencyItemSmall item in this.flowLayoutPanelSmall.Controls)
			{
				if (item.Checked)
				{
					if (this.testsettings.BandInformation == BandInformation.COSTUM)
					{
						this.costumBands.RemoveAt(index--);
					}
					if (this.testsettings.BandInformation == BandInformation.CENTER)
					{
						this.centerBands.RemoveAt(index--);
					}
					if (testsettings.BandInformation == BandInformation.HALF_OCTAVE)
					{
						halfOctaveBands.RemoveAt(index--);
					}
				}
				else
				{
					uncheckedCount++;
				}
				index++;
			}
			if (this.testsettings.BandInformation == BandInformation.COSTUM)
			{
				this.UpdateUiFromCustomList(this.costumBands);
			}
			if (this.testsettings.BandInformation == BandInformation.CENTER)
			{
				this.UpdateUiFromCustomList(this.centerBands);
			}
			if (testsettings.BandInformation == BandInformation.HALF_OCTAVE)
			{
				UpdateUiFromCustomList(halfOctaveBands);
			}
			if (uncheckedCount == 0)
			{
				errorProviderLicense.SetError(nameOfSelectedTestTextBox, "");
				errorProviderLicense.SetError(checkBoxMeasureAtAmbientPressure, "");
				errorProviderLicense.SetError(this.labelSBandFrequency, "");
				errorProviderLicense.SetError(this.textBoxFrequency, "");
				errorProviderLicense.SetError(this.radioButtonAdvancedView, "");
				errorProviderLicense.SetError(this.checkBoxMeasureAtAmbientPressure, "");
				
				selectedFrequencyItems.Clear();
				this.buttonCustomClear.Enabled = false;
			}

			this.ValidateLicense();
		}

		/// <summary>
		/// frequencyItem event to update the buttonCostumClear clickable state
		/// </summary>
		private void item_onCheckedChanged()
		{
			this.buttonCustomClear.Enabled = false;
			selectedFrequencyItems.Clear();
			int index = 0;
			foreach (FrequencyItem item in this.flowLayoutPanelFrequency.Controls)
			{
				if (item.Checked)
				{
					selectedFrequencyItems.Add(index);
				}
				index++;
			}
			if (selectedFrequencyItems.Count > 0)
			{
				this.buttonCustomClear.Enabled = true;
			}
		}


		/// <summary>
		/// frequencyitem event to set all visible items
		/// </summary>
		/// <param name="snr">the snr value to change selected bands</param>
		private void item_onSNRChanged(int snr)
		{
			foreach (FrequencyItem item in this.flowLayoutPanelFrequency.Controls)
			{
				if (item.Checked)
				{
					item.MinSNR = snr;
				}
			}
			this.OnHasChanged(new PropertyChangedEventArgs("itemSNR"));
		}


		/// <summary>
		/// frequencyitem event to set all mandatory items
		/// </summary>
		/// <param name="mandatory">the value to change selected bands</param>
		private void item_onMandatoryChanged(bool mandatory)
		{
			foreach (FrequencyItem item in this.flowLayoutPanelFrequency.Controls)
			{
				if (item.Checked)
				{
					item.Mandatory = mandatory;
				}
			}
			this.OnHasChanged(new PropertyChangedEventArgs("itemMandatory"));
		}


		/// <summary>
		/// clears the UI
		/// </summary>
		private void ClearLineControls()
		{
			foreach (FrequencyItem item in this.flowLayoutPanelFrequency.Controls)
			{
				item.onMandatoryChanged -= new FrequencyItem.OnMandatoryChanged(this.item_onMandatoryChanged);
				item.onSNRChanged -= new FrequencyItem.OnSNRChanged(this.item_onSNRChanged);
				item.onCheckedChanged -= this.item_onCheckedChanged;
			}
			this.flowLayoutPanelFrequency.VerticalScroll.Value = 0;
			this.flowLayoutPanelFrequency.Controls.Clear();
			this.flowLayoutPanelSmall.VerticalScroll.Value = 0;
			this.flowLayoutPanelSmall.Controls.Clear();
			this.OnHasChanged(new PropertyChangedEventArgs("Bands cleared"));
			this.buttonCustomClear.Enabled = false;
			this.buttonCostumDel.Enabled = false;		
		}


		/// <summary>
		/// Marks all frequencyitems on the ui
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void checkBoxSelected_Click(object sender, EventArgs e)
		{
			Checked = !Checked;
			this.checkBoxSelected.Checked = Checked;
			foreach (FrequencyItem item in this.flowLayoutPanelFrequency.Controls)
			{
				item.Checked = Checked;
			}
		}


		/// <summary>
		/// updates the testsettings according to the textbox
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void nameOfSelectedTestTextBox_TextChanged(object sender, EventArgs e)
		{
			this.testsettings.Name = this.nameOfSelectedTestTextBox.Text;
			if (this.onProtocolNameChanged != null)
			{
				this.onProtocolNameChanged(this.testsettings.Name);
			}
			this.OnHasChanged(new PropertyChangedEventArgs("Name"));
		}


		/// <summary>
		/// updates the testsettings according to the slider
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void sliderFMP_ValueChanged(object sender, EventArgs e)
		{
			this.OnHasChanged(new PropertyChangedEventArgs("FMP"));
		}


		/// <summary>
		/// updates the testsettings according to the slider
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void sliderWave_ValueChanged(object sender, EventArgs e)
		{
			if (this.sliderWave.Value < 50)
			{
				this.testsettings.WaveReproducability = 0;
				this.labelWave.Text = TERes.String_Off;
			}
			else
			{
				this.testsettings.WaveReproducability = this.sliderWave.Value;
				this.labelWave.Text = this.sliderWave.Value.ToString() + "%";
			}
			this.OnHasChanged(new PropertyChangedEventArgs("Reproducability"));
		}


		/// <summary>
		/// updates the testsettings according to the slider
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void sliderMinSweeps_ValueChanged(object sender, EventArgs e)
		{
			if (this.sliderMinSweeps.Value > MaxSweepsSliderSteps)
			{
				this.sliderMinSweeps.Value = MaxSweepsSliderSteps;
				return;
			}

			this.sliderMinSweeps.Value = this.sliderMinSweeps.Value / 10 * 10;

			this.labelMinSweeps.Text = this.sliderMinSweeps.Value.ToString();
			this.testsettings.MinSweepCount = this.sliderMinSweeps.Value;
			this.OnHasChanged(new PropertyChangedEventArgs("MinSweeps"));
		}


		/// <summary>
		/// updates the testsettings according to the slider
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void sliderTotalOAE_ValueChanged(object sender, EventArgs e)
		{
			if (this.sliderTotalOAE.Value < 0)
			{
				this.labelTotalOAE.Text = TERes.String_Off;
				this.testsettings.MinTotalOAE = TEConstants.OFF;
			}
			else
			{
				this.labelTotalOAE.Text = this.sliderTotalOAE.Value.ToString() + " " + Resources.dB;
				this.testsettings.MinTotalOAE = this.sliderTotalOAE.Value;
			}
			this.OnHasChanged(new PropertyChangedEventArgs("MinTotalOAE"));
		}


		/// <summary>
		/// updates the testsettings according to the slider
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void sliderMinTE_ValueChanged(object sender, EventArgs e)
		{
			this.labelMinTE.Text = this.sliderMinTE.Value.ToString() + " " + Resources.dBSPL;
			this.testsettings.MinOAE = this.sliderMinTE.Value;
			this.OnHasChanged(new PropertyChangedEventArgs("MinOAE"));
		}


		/// <summary>
		/// updates the testsettings according to the checkbox
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void checkBoxPassRefer_CheckedChanged(object sender, EventArgs e)
		{
			//Open the disclaimer dialog if this was checked by the user
			Disclaimer disclaim = new Disclaimer(Resources.PassReferDisclaimer);
			if (!initializing && checkBoxEnablePassRefer.Checked && disclaim.ShowDialog(this) != DialogResult.OK)
			{
				//The user did not accept the disclaimer
				this.checkBoxEnablePassRefer.Checked = false;
				return;
			}
			
			testsettings.PassReferEnable = checkBoxEnablePassRefer.Checked;
			numericUpDownNumberOfPasses.Enabled = checkBoxEnablePassRefer.Checked;
			this.OnHasChanged(new PropertyChangedEventArgs("EnablePassRefer"));
		}


		/// <summary>
		/// updates the testsettings according to the checkbox
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void checkBoxStopCriteria_CheckedChanged(object sender, EventArgs e)
		{
			if (!initializing)
			{
				this.testsettings.EnableStopCriteria = this.checkBoxStopCriteria.Checked;
			}
			else
			{
				this.checkBoxStopCriteria.Checked = this.testsettings.EnableStopCriteria;
				return;
			}
			if (this.checkBoxStopCriteria.Checked)
			{
				this.checkBoxEnablePassRefer.Enabled = true;
			}
			else
			{
				this.checkBoxEnablePassRefer.Checked = false;

				this.checkBoxEnablePassRefer.Enabled = false;
			}
			this.OnHasChanged(new PropertyChangedEventArgs("EnableStopCriteria"));
		}


		/// <summary>
		/// updates the testsettings according to the checkbox
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void checkBoxMeasureAtAmbientPressure_CheckedChanged(object sender, EventArgs e)
		{
			this.testsettings.MeasureAtAmbPressure = this.checkBoxMeasureAtAmbientPressure.Checked;
			this.ValidateLicense();

			this.OnHasChanged(new PropertyChangedEventArgs("AmbientPressure"));
		}

		/// <summary>
		/// updates the testsettings according to the checkbox
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void checkBoxForcedStart_CheckedChanged(object sender, EventArgs e)
		{
			this.testsettings.ForcedStart = this.checkBoxForcedStart.Checked;
			this.OnHasChanged(new PropertyChangedEventArgs("ForcedStart"));
		}


		/// <summary>
		/// updates the testsettings according to the checkbox
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void checkShowSNRLabels_CheckedChanged(object sender, EventArgs e)
		{
			this.testsettings.ShowSnrLabels = this.checkShowSNRLabels.Checked;
			this.OnHasChanged(new PropertyChangedEventArgs("ShowSnrLabels"));
		}


		/// <summary>
		/// updates the testsettings according to the numeric input
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void numericUpDownNumberOfPasses_ValueChanged(object sender, EventArgs e)
		{
			testsettings.MinNumberBandsToPass = (int)numericUpDownNumberOfPasses.Value;
			this.OnHasChanged(new PropertyChangedEventArgs("MinimumPasses"));
		}


		/// <summary>
		/// updates to according to the user choice
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param> 
		private void comboxStimulusType_SelectedIndexChanged(object sender, EventArgs e)
		{
			EnumWrapper<StimulusType> ew = comboxStimulusType.SelectedItem as EnumWrapper<StimulusType>;

			if (ew == null)
			{
				return;
			}
			StimulusType type = ew.Value;
			switch (type)
			{
				case StimulusType.NONE:
					break;

				//Click
				case StimulusType.CLICK:
					testsettings.Stimulustype = StimulusType.CLICK;
					if (!License.LinearClick)
					{
						EnumWrapper<StimulusType> t = new EnumWrapper<StimulusType>(StimulusType.LINEAR);
						if (comboxStimulusType.Items.Contains(t))
						{
							comboxStimulusType.Items.Remove(t);
							errorProviderLicense.SetError(this.comboxStimulusType, "");
						}
					}
					break;

				//Linear click
				case StimulusType.LINEAR:
					testsettings.Stimulustype = StimulusType.LINEAR;
					break;

				default:
					if (Debugger.IsAttached)
					{
						Debugger.Break();
					}
					break;
			}
			this.OnHasChanged(new PropertyChangedEventArgs("StimulusType"));
		}


		/// <summary>
		/// updates to according to the user choice
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param> 
		private void comboBoxMasking_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.OnHasChanged(new PropertyChangedEventArgs("Masking"));
		}


		/// <summary>
		/// updates to according to the user choice
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void radioButtonDefaultEar_CheckedChanged(object sender, EventArgs e)
		{
			this.testsettings.ViewBothEar = this.radioButtonBothEar.Checked;
			this.checkBoxSummaryView.Enabled = !this.testsettings.ViewBothEar;
			this.OnHasChanged(new PropertyChangedEventArgs("DefaultEar"));
		}


		/// <summary>
		/// updates to according to the user choice
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param> 
		private void checkBoxSummaryView_CheckedChanged(object sender, EventArgs e)
		{
			if (this.checkBoxSummaryView.Checked)
			{
				this.radioButtonSingleEar.Checked = true;
			}
			this.testsettings.ShowSummaryView = this.checkBoxSummaryView.Checked;
			this.radioButtonBothEar.Enabled = !this.checkBoxSummaryView.Checked;
			this.OnHasChanged(new PropertyChangedEventArgs("SummaryView"));
		}


		/// <summary>
		/// updates to according to the user choice
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param> 
		private void radioButtonView_CheckedChanged(object sender, EventArgs e)
		{
			if (radioButtonBasicView.Checked)
			{
				this.testsettings.EchoViewType = EchoViewType.BASIC;

				checkShowSNRLabels.Checked = false;
				checkShowSNRLabels.Enabled = false;
				checkBoxTEandClick.Checked = false;
				checkBoxTEandClick.Enabled = false;
				checkBoxWaveform.Checked = false;
				checkBoxWaveform.Enabled = false;  
			}
			else
			{
				this.testsettings.EchoViewType = EchoViewType.ADVANCED;
				checkShowSNRLabels.Enabled = true;
				checkBoxTEandClick.Enabled = true;
				checkBoxWaveform.Enabled = true;  
			}
			errorProviderLicense.SetError(checkBoxMeasureAtAmbientPressure, TERes.String_MissingLicense);
			this.ValidateLicense();
			this.OnHasChanged(new PropertyChangedEventArgs("TEView"));
		}


		/// <summary>
		/// Updates the viewtype according to the ui
		/// </summary>
		/// <param name="sender">the sender</param>
		/// <param name="e">the event args</param>
		private void checkBoxTEandClick_CheckedChanged(object sender, EventArgs e)
		{
			if (this.initializing)
			{
				return;
			}

			if (this.checkBoxTEandClick.Checked && !this.checkBoxWaveform.Checked)
			{
				this.testsettings.ViewType = ViewType.TEANDCLICK;
			}
			else if (!this.checkBoxTEandClick.Checked && this.checkBoxWaveform.Checked)
			{
				this.testsettings.ViewType = ViewType.WAVEFORM;
			}
			else if (this.checkBoxTEandClick.Checked && this.checkBoxWaveform.Checked)
			{
				this.testsettings.ViewType = ViewType.ALL;
			}
			else
			{
				this.testsettings.ViewType = ViewType.NONE;
			}

			this.OnHasChanged(new PropertyChangedEventArgs("AdvancedView"));
		}

		#endregion UI Events

		#region Events

		/// <summary>
		/// Updates the dirty flag
		/// </summary>
		/// <param name="e">the event</param>
		private void OnHasChanged(PropertyChangedEventArgs e)
		{
			if (this.onPropertyChanged != null && !this.initializing)
			{
				this.IsDirty = true;
				this.onPropertyChanged(this, e);
			}
		}

		#endregion Events

		#region General Code

		/// <summary>
		/// Determines the overlap of the input bandsize within the given list of bands
		/// </summary>
		/// <param name="list">the bandlist</param>
		/// <param name="lower">the input value lowest limit</param>
		/// <param name="upper">the input value highest limit</param>
		/// <returns>an overlap</returns>
		private double GetMaxOverlap(List<BandItem> list, int lower, int upper)
		{
			double maxOverlap = 0.0;
			foreach (BandItem item in list)
			{
				if (lower < item.end && upper > item.start)
				{
					//search for max overlap
					double overlap = 0;
					if (item.start < upper && item.start > lower)
					{
						if (item.start - lower > upper - item.start)
						{
							overlap = OctaveFrequencies.GetResolution(lower, item.start);
						}
						else
						{
							overlap = OctaveFrequencies.GetResolution(item.start, upper);
						}
					}
					else if (item.end < upper && item.end > lower)
					{
						if (item.end - lower > upper - item.end)
						{
							overlap = OctaveFrequencies.GetResolution(lower, item.end);
						}
						else
						{
							overlap = OctaveFrequencies.GetResolution(item.end, upper);
						}
					}
					else if (item.start < lower)
					{
						overlap = OctaveFrequencies.GetResolution(lower, upper);
					}
					else
					{
						overlap = OctaveFrequencies.GetResolution(item.start, item.end);
					}

					if (overlap > maxOverlap)
					{
						maxOverlap = overlap;
					}
				}
			}
			return maxOverlap;
		}


		/// <summary>
		/// Checks the input frequency limits
		/// </summary>
		/// <param name="input">the input frequency</param>
		/// <param name="min">the minimum frequency</param>
		/// <param name="max">the maximum frequency</param>
		/// <returns>false if invalid (displays a messagebox)</returns>
		private bool ValidateFrequency(string input, int min, int max)
		{
			try
			{
				int value = Convert.ToInt32(input);

				return ValidateFrequency(value, min, max);
			}
			catch (Exception)
			{
				TEOAE.TECommon.TEMessageBox.Show(this, TERes.String_InvalidNumber, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			return false;
		}


		/// <summary>
		/// Checks the input frequency limits
		/// </summary>
		/// <param name="input">the input frequency</param>
		/// <param name="min">the minimum frequency</param>
		/// <param name="max">the maximum frequency</param>
		/// <returns>false if invalid (displays a messagebox)</returns>
		private bool ValidateFrequency(int input, int min, int max)
		{
			if (input >= min && input <= max)
			{
				return true;
			}

			string invalid = string.Format(CultureInfo.InvariantCulture, TERes.String_InvalidFrequency2, input, min, max);
			if (!initializing)
			{
				TEOAE.TECommon.TEMessageBox.Show(this, invalid, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			return false;
		}


		/// <summary>
		/// Updates the ui according to the combobox selection
		/// </summary>
		/// <param name="sender">the sender</param>
		/// <param name="e">the event args</param>
		private void comboBoxBandMethod_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.disregardBandComboChange)
			{
				return;
			}

			this.groupBoxBands.Controls.Clear();
			this.groupBoxBands.Controls.Add(this.comboBoxBandMethod);
			this.panelCenter.Visible = false;
			this.panelHalfOctave.Visible = false;
			this.panelCostum.Visible = false;

			if (this.comboBoxBandMethod.SelectedIndex == 0)
			{
				this.panelCenter.Visible = true;
				this.groupBoxBands.Controls.Add(this.panelCenter);
				this.panelCenter.Dock = DockStyle.Fill;
				this.testsettings.BandInformation = BandInformation.CENTER;
				UpdateUiFromCustomList(this.centerBands);
			}
			else if (this.comboBoxBandMethod.SelectedIndex == 1)
			{
				this.panelCostum.Visible = true;
				this.groupBoxBands.Controls.Add(this.panelCostum);
				this.panelCostum.Dock = DockStyle.Fill;
				this.buttonCostumAdd.Focus();
				this.testsettings.BandInformation = BandInformation.COSTUM;
				UpdateUiFromCustomList(this.costumBands);
			}

			ValidateLicense();
		}

		#endregion General Code
    }
}
