/*
 * Abstract base for measured test results, holding the test type, a read-only flag and label
 * coordinates, with virtual load and save methods for derived types to override.
 */
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using System.Xml;
using System.Globalization;

namespace ZALNERO.AUD.AUDData {
	public abstract class TestData 
	{
		public abstract TestType TestType { get; }
		#region [Protected Variables]
		/// <summary>
		/// double.MinValue in both coordinates marks a label that has not been placed.
		/// </summary>
		protected XYPoint labelCoordinates = new XYPoint(double.MinValue, double.MinValue);
		protected bool readOnly;
		#endregion

		public TestData(bool ReadOnly) {
			this.readOnly = ReadOnly;
		}

		#region [Public Properties]
		/// <summary>
		/// Setting LabelCoordinates also overwrites TempLabelCoordinates, while setting
		/// TempLabelCoordinates leaves LabelCoordinates unchanged.
		/// </summary>
		public XYPoint LabelCoordinates { get { return labelCoordinates; } set { TempLabelCoordinates = labelCoordinates = value; } }
		public XYPoint TempLabelCoordinates { get; set; } = new XYPoint(double.MinValue, double.MinValue);
		public virtual bool ReadOnly { get { return readOnly; } }
		#endregion

		#region [Public Methods]
		/// <summary>
		/// The base implementation reads nothing, and SaveData likewise writes nothing and returns
		/// root unchanged.
		/// </summary>
		public virtual void LoadData(XmlElement measuredDataElement) {
			CultureInfo culture = new CultureInfo("en-us");
		}

		public virtual XmlElement SaveData(XmlElement root) {
			CultureInfo culture = new CultureInfo("en-us");
			return root;
		}
		#endregion

	}
}
