/*
 * Describes one session by Guid, creation date and main module category, optionally with raw data,
 * a second byte payload and an untyped Tag.
 */
namespace Syrora.HimsaConverters.Core.Data
{
    using System;
    using Syrora.HimsaConverters.Core.Enums;

    public class SessionDto {
        /// <summary>
        /// Leaves every member at its default: Guid.Empty, DateTime.MinValue, ModuleId.Undefined
        /// (value 0) and null payloads.
        /// </summary>
        public SessionDto() {}

        /// <summary>
        /// The dataCategory argument is stored as MainCategory; Data, HimsaDataStandardData and Tag
        /// stay null.
        /// </summary>
        public SessionDto(Guid guid, DateTime createDate, ModuleId dataCategory) {
            this.Guid = guid;
            this.CreateDate = createDate;
            this.MainCategory = dataCategory;
        }

        public SessionDto(Guid guid, DateTime createDate, ModuleId mainCategory, byte[] data, byte[] himsaDataStandard, object tag = null) {
            this.Guid = guid;
            this.CreateDate = createDate;
            this.MainCategory = mainCategory;
            this.Data = data;
            this.HimsaDataStandardData = himsaDataStandard;
            this.Tag = tag;
        }

        public ModuleId MainCategory { get; }

        public DateTime CreateDate { get; }

        public Guid Guid { get; }

        public byte[] Data { get; }

        public byte[] HimsaDataStandardData { get; }

        public object Tag { get; }
    }
}
