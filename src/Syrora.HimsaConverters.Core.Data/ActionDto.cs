/*
 * Holds one action: its ids, data type, public and private byte payloads, timestamps, description,
 * the ids of actions it references, and a Convert delegate that ConvertTo calls to re-express its
 * data in another format. Every data member is get-only; Convert alone is a writable field, set
 * after construction through object initializers.
 */
namespace Syrora.HimsaConverters.Core.Data
{
    using System;

    public class ActionDto {
        public Func<ActionConversionDto, short, ActionConversionDto> Convert;

        /// <summary>
        /// Copies every member of action, including Convert, and attaches referencedActions; the
        /// byte arrays are shared rather than cloned, so changing their contents affects both
        /// instances.
        /// </summary>
        public ActionDto(ActionDto action, int[] referencedActions) {
            this.NoahModuleId = action.NoahModuleId;
            this.ActionId = action.ActionId;
            this.ActionGuid = action.ActionGuid;
            this.DataType = action.DataType;
            this.PublicData = action.PublicData;
            this.PrivateData = action.PrivateData;
            this.CreateDate = action.CreateDate;
            this.ActionGroup = action.ActionGroup;
            this.LastModifyDate = action.LastModifyDate;
            this.Description = action.Description;
            this.ReferencedActions = referencedActions;
            this.Convert = action.Convert;
        }

        /// <summary>
        /// Leaves ReferencedActions and Convert null; the createData argument becomes CreateDate.
        /// </summary>
        public ActionDto(int noahModuleId, int actionId, Guid actionGuid, DataTypeDto dataType, byte[] publicData, byte[] privateData, DateTime actionGroup, DateTime createData, DateTime lastModifyDate, string description) {
            this.NoahModuleId = noahModuleId;
            this.ActionId = actionId;
            this.ActionGuid = actionGuid;
            this.DataType = dataType;
            this.PublicData = publicData;
            this.PrivateData = privateData;
            this.CreateDate = createData;
            this.ActionGroup = actionGroup;
            this.LastModifyDate = lastModifyDate;
            this.Description = description;
        }

        public int NoahModuleId { get; }

        public int ActionId { get; }

        public Guid ActionGuid { get; }

        public DataTypeDto DataType { get; }

        public byte[] PublicData { get; }

        public byte[] PrivateData { get; }

        public DateTime CreateDate { get; }

        public DateTime ActionGroup { get; }

        public DateTime LastModifyDate { get; }

        public string Description { get; }

        public int[] ReferencedActions { get; }
    }
}
