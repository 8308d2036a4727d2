namespace ZALNERO.VO.Common
{
	/// <summary>
	/// Values start at 1, so a default zero value is neither Started nor Stopped.
	/// </summary>
	public enum TestRunningState
	{
		Started = 1,
		Stopped = 2
	}
}
