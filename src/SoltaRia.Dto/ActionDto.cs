/*
 * Holds one Noah action: module, ids, data type, public and private payload bytes, dates and
 * description. It also has an optional Convert delegate, set by ActionDTOFactory.CreateFull.
 * DataTypeDTO is the code, format and format-extension triple that says what the payload holds.
 * Everything is fixed at construction except ActionId, ActionGuid and Convert.
 */
namespace SoltaRia.Dto
{
    using System;
    using System.Diagnostics;
    using Syrora.HimsaConverters.Core.Data;
    using SoltaRia.Data.Himsa;


    /// <summary>
    /// Casts Code and FormatExt to their enums, so the debugger shows names instead of raw shorts.
    /// </summary>
    [DebuggerDisplay("DataType:{(SoltaRia.Data.Himsa.DataType)DataType.Code}, FormatExt: {(SoltaRia.Enums.FormatExtModuleIdTypes)DataType.FormatExt}, ActionGroup: {ActionGroup}, LastModifyDate: {LastModifyDate}")]
    public class ActionDTO
    {
        /// <summary>
        /// A public field, not a property. It takes a conversion DTO and a short and returns a new
        /// conversion DTO, and stays null unless it is assigned.
        /// </summary>
        public Func<ActionConversionDto, short, ActionConversionDto> Convert;

        /// <summary>
        /// Note: This constructor is to be used when we want to use the building tools within the NoahDataConverter
        /// No need for the middle man - no need to do useless back and forth. the NoahDataConverter has its own repository for this data
        /// </summary>
        internal ActionDTO(DataTypeDTO dataType, byte[] publicData, byte[] privateData, DateTime actionGroup, string description)
        {
            // Members this constructor does not take keep their defaults: NoahModuleId and
            // ActionId are 0, CreateDate and LastModifyDate are DateTime.MinValue, and ActionGuid
            // is empty.
            this.DataType = dataType;
            this.PublicData = publicData;
            this.PrivateData = privateData;
            this.ActionGroup = actionGroup;
            this.Description = description;
        }

        /// <summary>
        /// Both factory methods call this constructor. CreateShallow passes actionId -1 and null
        /// for both payloads.
        /// </summary>
        internal ActionDTO(int noahModuleId, int actionId, Guid actionGuid, DataTypeDTO dataType, byte[] publicData, byte[] privateData, DateTime createDate, DateTime actionGroup, DateTime lastModifyDate, string description)
        {
            this.NoahModuleId = noahModuleId;
            this.ActionId = actionId;
            this.ActionGuid = actionGuid;
            this.DataType = dataType;
            this.PublicData = publicData;
            this.PrivateData = privateData;
            this.CreateDate = createDate;
            this.ActionGroup = actionGroup;
            this.LastModifyDate = lastModifyDate;
            this.Description = description;
        }

        public int NoahModuleId { get; }

        /// <summary>
        /// Only ActionId and ActionGuid have public setters, so they can be changed after the
        /// action is built.
        /// </summary>
        public int ActionId { get; set; }

        public Guid ActionGuid { get; set; }

        public DataTypeDTO DataType { get; }

        public string Description { get; }

        public byte[] PublicData { get; }

        public byte[] PrivateData { get; }

        public DateTime CreateDate { get; }

        public DateTime ActionGroup { get; }

        public DateTime LastModifyDate { get; }
    }

    /// <summary>
    /// Its private setters mean a triple cannot be changed from outside once it is constructed.
    /// </summary>
    public class DataTypeDTO
    {
        public DataTypeDTO(short code, short format, short formatExt)
        {
            this.Code = code;
            this.Format = format;
            this.FormatExt = formatExt;
        }

        public short Code { get; private set; }

        public short Format { get; private set; }

        public short FormatExt { get; private set; }
    }
}
