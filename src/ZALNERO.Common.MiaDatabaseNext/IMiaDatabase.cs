using ZALNERO.Common.MIA2;

namespace ZALNERO.Common.MiaDatabaseNext
{
	public interface IMiaDatabase
	{
		/// <summary>
		/// Accesses the mia database.
		/// </summary>
		IMia MiaDatabase { get; }

        /// <summary>
        /// Written into each session's settings on save.
        /// </summary>
        string Platform { get; set; }

        string PlatformVersion { get; set; }
    }
}
