namespace SoltaRia.DataTransferObjects
{
    using System;
    using SoltaRia.Enums;

	/// <summary>
	/// Data transfer object to hold Details about User Controlled Sessions
	/// </summary>
    public class SessionDTOv2
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SessionDTOv2"/> class.
        /// </summary>
        public SessionDTOv2()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SessionDTOv2"/> class.
        /// </summary>
        /// <param name="guid">Session guid</param>
        /// <param name="createDate">Session create date</param>
        /// <param name="mainCategory">Main module id - unless there is a very specific plot on the right-hand-side in Noah, this would be it.</param>
        /// <param name="tag">Application defined data</param>
        public SessionDTOv2(Guid guid, DateTime createDate, ModuleId mainCategory, object tag = null)
        {
            this.Guid = guid;
            this.CreateDate = createDate;
            this.MainCategory = mainCategory;
            this.Tag = tag;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SessionDTOv2"/> class.
        /// </summary>
        /// <param name="guid">Session guid</param>
        /// <param name="createDate">Session create date</param>
        /// <param name="mainCategory">Main module id - unless there is a very specific plot on the right-hand-side in Noah, this would be it.</param>
        /// <param name="data">Data from the protocol used.</param>
        /// <param name="tag">Application defined data</param>
        public SessionDTOv2(Guid guid, DateTime createDate, ModuleId mainCategory, byte[] data, byte[] himsaDataStandard, object tag = null)
        {
            this.Guid = guid;
            this.CreateDate = createDate;
            this.MainCategory = mainCategory;
            this.Data = data;
            this.Tag = tag;
        }

        /// <summary>
        /// Gets a value indicating which module in Noah this session origins from. Unless there is a very specific plot on the right-hand-side in Noah, this would be it.
        /// </summary>
        public ModuleId MainCategory { get; }

        /// <summary>
        /// Gets a value indicating the created date of the session.
        /// </summary>
        public DateTime CreateDate { get; }

        /// <summary>
        /// Gets a value indicating the guid of the session.
        /// </summary>
        public Guid Guid { get; }

        /// <summary>
        /// Gets the test-data from the measurement
        /// </summary>
        public byte[] Data { get; }

        /// <summary>
        /// Gets a value representing application defined data.
        /// </summary>
        public object Tag { get; }
    }
}
