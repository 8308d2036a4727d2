namespace ZALNERO.Titan.Common.TitanHardware.Sync {
	/// <summary>
	/// Represents an index entry for a session.
	/// </summary>
	/// <remarks>
	/// A session index entry is the binary representation of a session in a patient file.
	/// </remarks>
	class SessionIndexEntry {
		/// <summary>
		/// Initializes a new instance of the <see cref="SessionIndexEntry"/> class.
		/// </summary>
		/// <param name="rawCreateDateTime">The session's raw create date/time.</param>
		/// <param name="rightFileNumber">The file number of the right ear.</param>
		/// <param name="leftFileNumber">The file number of the left ear.</param>
		/// <param name="protocolFileNumber">The file number of the test protocol.</param>
		public SessionIndexEntry(uint rawCreateDateTime, int rightFileNumber, int leftFileNumber, int protocolFileNumber) {
			RawCreateDate = rawCreateDateTime;
			RightFileNumber = rightFileNumber;
			LeftFileNumber = leftFileNumber;
			ProtocolFileNumber = protocolFileNumber;
		}

		/// <summary>
		/// Gets the session's raw create date/time.
		/// </summary>
		/// <value>The raw create date.</value>
		public uint RawCreateDate { get; }

		/// <summary>
		/// Gets the file number of the right ear.
		/// </summary>
		/// <value>The right file number.</value>
		public int RightFileNumber { get; }

		/// <summary>
		/// Gets the file number of the left ear.
		/// </summary>
		/// <value>The left file number.</value>
		public int LeftFileNumber { get; }

		/// <summary>
		/// Gets the file number of the test protocol.
		/// </summary>
		/// <value>The protocol file number.</value>
		public int ProtocolFileNumber { get; }
	}
}
