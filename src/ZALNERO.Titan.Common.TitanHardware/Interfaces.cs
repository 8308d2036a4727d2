using System.IO;

using ZALNERO.Common.StandardCommunication;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Titan.Common.TitanHardware.Sync;

namespace ZALNERO.Titan.Common.TitanHardware
{
	/// <summary>
	/// All things dealing with hardware must implement this interface.
	/// </summary>
	internal interface IHardware
	{
		/// <summary>Gets if Titans is connected to a PC.</summary>
		bool Connected { get; }
		/// <summary>Gets the communication implementation.</summary>
		IStandardCommunication Communication { get; set; }
		/// <summary>Gets or sets the measurements that is running in Titan.</summary>
		IMeasurement RunningMeasurement { get; set; }
		/// <summary>
		/// Returns the registered implementation of the requested interface.
		/// </summary>
		T GetInterface<T>();
	}

	/// <summary>
	/// Connect registers the implementation with the hardware and Disconnect cleans it up.
	/// </summary>
	internal interface IHardwareUser
	{
		/// <summary>
		/// Open communication and setup environment.
		/// </summary>
        void Connect(TitanHardware hardware);
		/// <summary>
		/// Close communication and cleanup environment.
		/// </summary>
        void Disconnect(TitanHardware hardware);
    }

    /// <summary>
    /// Intarface for file storage to SD card.
    /// </summary>
    internal interface IFileStorage
    {
        /// <summary>
        /// Write file to storage card.
        /// </summary>
        /// <param name="data">Data stream.</param>
        /// <param name="fileId">File number.</param>
        /// <param name="type">File type.</param>
        /// <returns>Result code from hardware.</returns>
        int WriteFile(Stream data, int fileId, FileType type);

        /// <summary>
        /// Read file from sotrage card.
        /// </summary>
        /// <param name="fileId">File number.</param>
        /// <returns>Data stream.</returns>
        Stream ReadFile(int fileId);

        /// <summary>
        /// Delete file.
        /// </summary>
        /// <param name="fileId">File number.</param>
        void DeleteFile(int fileId);

        /// <summary>
        /// Delete directory.
        /// </summary>
        /// <param name="directoryId">Directory number.</param>
        void DeleteDirectory(int directoryId);

        /// <summary>
        /// Gives the device synchronisation state for storage.
        /// </summary>
        DeviceSync Device { get; }
    }
}
