/*
 * Declares quality assurance settings: an active switch, a selected setting, loading and saving
 * under a parent XML element, and cloning.
 */
using System.Xml;
using REMCommon.QualityAssurance;

namespace ZALNERO.REM.SettingsData.Interfaces
{
	public interface IQualityAssuranceSetup
	{
		bool Active { get; set; }

		SettingsDisplayItem SelectedSetting { get; set; }

		void LoadSettings(XmlElement parent);

		void SaveSettings(XmlElement parent);

		/// <summary>
		/// Cloning the object
		/// </summary>
		object Clone();
	}
}
