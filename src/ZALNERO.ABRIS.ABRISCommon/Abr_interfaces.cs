/*
 * Stimulus signal codes, electrode status codes and an XML load and save contract.
 */
namespace ZALNERO.ABRIS.ABRISCommon
{
	public enum SignalType
	{
		Undefined = 0,
		/// <summary>
		/// The numbers match StimuliType: 9 is click, 2 to 4 are chirps and 7 is tone.
		/// </summary>
		CeClick = 9,
		CeWidebandChirp = 2,
		CeHighLowChirp = 3,
		CeOctaveChirp = 4,
		CeHighChirp = 5,
		CeLowChirp = 6,
		PureToneReference = 7
	}

	public enum ElectrodeStatus
	{
		Undefined,
		Good,
		High,
		Bad,
		Dimmed,
		Position_only,
		StatusGood = Good,
		/// <summary>
		/// Off is pinned to 6, right after Position_only at 5, so NotFitted is 7 and
		/// StatusStimuliOn is 13.
		/// </summary>
		Off = 6, NotFitted, NotRefreshed, StatusIdle, StatusNULL, StatusConnected, StatusResistanceUnstable, StatusStimuliOn
	}

	public interface XMLInterface
	{
		void LoadFromXML(System.Xml.XmlElement element);
		void SaveToXML(System.Xml.XmlElement parent);
	}
}
