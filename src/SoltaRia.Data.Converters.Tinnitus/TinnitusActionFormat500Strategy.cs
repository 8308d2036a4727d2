/*
 * Turns a RalviNor XML document into a Tinnitus format 500 action. Save hands the document to
 * GenerateTinnitus500FromRalviNor, which fills a TinnitusMeasurementData and checks it with
 * IsValid. A failed check or any exception during loading yields null, and Save then returns no
 * action. Otherwise the serialized bytes become the payload of an ActionDTO typed dtc_Tinnitus,
 * format 500, tagged with the caller's group id.
 */
using System;
using System.Xml;
using SoltaRia.DependenciesCloned.CommonDb;
using SoltaRia.Extensions;
using HIMSA.Tinnitus.Format500;
using SoltaRia.Data;
using SoltaRia.Data.Converters;
using SoltaRia.Data.Himsa.Tinnitus.Format500;
using SoltaRia.Dto;
using SoltaRia.Data.Converters;
using SoltaRia.Helpers;
using DataTypeDTO = SoltaRia.Dto.DataTypeDTO;

namespace SoltaRia.Data.Converters.Tinnitus {
	/// <summary>
	/// Converts an RalviNor document into a Tinnitus format 500 action; the ear side is not used here.
	/// </summary>
	internal class TinnitusActionFormat500Strategy : IActionFormatStrategy {

		private readonly int noahVersion;

		public TinnitusActionFormat500Strategy(int noahVersion) {
			Logger.Log.Info($"TinnitusActionFormat500Strategy created.");
			this.noahVersion = noahVersion;
		}
		#region Public Methodes

		public ActionDTO Save(XmlDocument ralviNor, EarSideId earSideId, DateTime groupId) {
			if (ralviNor == null) {
				return null;
			}
			TinnitusMeasurementData tinnitusData = GenerateTinnitus500FromRalviNor(ralviNor);
			if (tinnitusData == null) {
				return null;
			}

			return new ActionDTO(new DataTypeDTO((short)Data.Himsa.DataType.dtc_Tinnitus, 500, 0), tinnitusData.ToByteArray(false), null, groupId, "Tinnitus data");
		}

		#endregion
		#region Private Methods

		private TinnitusMeasurementData GenerateTinnitus500FromRalviNor(XmlDocument xml) {
			try {
				TinnitusMeasurementData targetTydata = new TinnitusMeasurementData();
				targetTydata.LoadFromRalviNor(xml);
				// A validation failure is only logged as a warning, and control falls through to
				// the final return null.
				if (targetTydata.IsValid(Logger.Log)) {
					return targetTydata;
				} else {
					Logger.Log.Warn("Converted TinnitusMeasurementData failed schema validation.");
				}
			} catch (Exception ex) {
				Logger.Log.Error("Error filling TinnitusMeasurementData", ex);
			}
			return null;
		}

		#endregion
	}
}
