using System;
using System.ComponentModel;
using System.Xml;
using REMCommon;

namespace ZALNERO.REM.SettingsData.Interfaces
{
	/// <summary>
	/// Clone returns object, so callers must cast the result back to IRemTestSetup.
	/// </summary>
	public interface IRemTestSetup : INotifyPropertyChanged, ICloneable
	{
		StimulusType StimulusType { get; set; }
		int MeasurementTime { get; set; }
		int Preconditioning { get; set; }
		int SweepDelay { get; set; }
		bool Continuous { get; set; }
		RecordingMethod RecordingMethod { get; set; }
		string SoundFileName { get; set; }
		string TestName { get; set; }

		/// <summary>
		/// Read-only: the type of a setup is fixed once it exists, so changing it means creating a
		/// new setup.
		/// </summary>
		REMTestType TestType { get; }

		/// <summary>
		/// Index within the combined left and right screen; only meaningful when
		/// AllowCombinedScreenMode is true.
		/// </summary>
		int CombinedScreenIndex { get; }
		bool AllowCombinedScreenMode { get; }
		FMMode FMMode { get; set; }
		int SmoothingIndex { get; set; }
		/// <summary>
		/// Writes under testElement; isExport selects the form used for export rather than for
		/// internal storage.
		/// </summary>
		XmlElement GetSettingsAsXml(XmlElement testElement,bool includeNameTag, bool isExport);

		/// <summary>
		/// The flag is passed through unnamed; its meaning is decided by the implementation.
		/// </summary>
		void LoadSettings(XmlElement testSetupNode, bool b);

		int ColorLeft { get; set; }
		int ColorRight { get; set; }

		/// <summary>
		/// Minimum intensity to scale the chart(common)
		/// </summary>
		int MinimumChartIntensity { get; set; }

		/// <summary>
		/// Maximum intensity to scale the chart(common)
		/// </summary>
		int MaximumChartIntensity { get; set; }
		/// <summary>
		/// Switches between gain and response view for the current session only, apart from the
		/// stored ViewAsGain.
		/// </summary>
		void TemporaryChangeViewAsGain(bool temporarySetting);

		/// <summary>
		/// Current View (Response or Gain) is from temporary settings
		/// </summary>
		bool ViewAsGain { get; set; }

		/// <summary>
		/// Current test is marked as readonly, which will onlyb e used for presets like LIMs
		/// </summary>
		bool Readonly { get; }

		/// <summary>
		/// Defines if the test is marked as being a continuous test or not.
		/// </summary>
		bool ContinuousMeasurementAllowed { get; }

		/// <summary>
		/// test could have a custom print template that will be shown in the printer selection dialog and
		/// will be printed on the print summary.
		/// Default is "default"
		/// </summary>
		string PrintTemplateID { get; }

		/// <summary>
		/// test could have a custom print template that will be shown in the printer selection dialog and
		/// will be printed on the print summary.
		/// Default is "defaultBin"
		/// </summary>
		string PrintTemplateIDBinaural { get; }

		/// <summary>
		/// Overall maximum value for the 'Response' Chart
		/// </summary>
		int MaximumResponseChartIntensity { get; set; }

		/// <summary>
		/// Overall maximum value for the 'Gain' Chart
		/// </summary>
		int MaximumGainChartIntensity { get; set; }

		/// <summary>
		/// Overall minimum value for the 'Response' Chart
		/// </summary>
		int MinimumResponseChartIntensity { get; set; }

		/// <summary>
		/// Overall minimum value for the 'Gain' Chart
		/// </summary>
		int MinimumGainChartIntensity { get; set; }

		/// <summary>
		/// Gets or sets the show speech banana.
		/// </summary>
		/// <value>The show speech banana.</value>
		bool ShowSpeechBanana { get; set; }

		/// <summary>
		/// special flag in protocol. Must be false. It shows, that this protocol was old from upgrade.
		/// </summary>
		bool OldProtocol { get; }

		/// <summary>
		/// Indicates, that a fittingPrescription should be calculated myself in the module
		/// </summary>
		bool TemporaryFittingPrescription { get; set; }

		/// <summary>
		/// Temporary mode is used for e.g. LUF measurement mode in the Fitting Modul
		/// </summary>
		bool TemporaryMode { get; set; }

		/// <summary>
		/// Start and stop frequency of the measured range; StartFreq is expected to lie below
		/// StopFreq.
		/// </summary>
		int StartFreq { get; set; }

		int StopFreq { get; set; }
	}
}
