namespace ZALNERO.VO.Common
{
	/// <summary>
	/// Lists two resolutions, 720x576 and 400x400, with default values 0 and 1.
	/// </summary>
	public enum Resolutions
	{
		Res720x576,
		Res400x400
	}
}
