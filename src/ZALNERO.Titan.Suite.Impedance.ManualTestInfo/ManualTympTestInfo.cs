/*
 * Holds manual test values as plain public fields, without any logic.
 */
namespace ZALNERO.Titan.Suite.Impedance.ManualTestInfo
{
	public class ManualTympTestInfo
	{
		/// <summary>
		/// Starts as the text "NONE" until a caller assigns another value.
		/// </summary>
		public string ManualPressureLevel = "NONE";

		public int desiredPressure;

		public bool clearData;

		public bool isRecording;
	}
}
