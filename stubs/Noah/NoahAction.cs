// Stand-in for an action stored in Noah: its ids, the module that wrote it, data type, data, dates
// and group. Noah's format conversion is not there: an action is only handed back in its own format.
using System;
using SELDAVEX.Database.NoahDatabaseNext;

namespace NoahStandIn
{
    public class NoahAction : INoahXAction
    {
        public NoahAction(int moduleId)
        {
            ModuleID = moduleId;
            ActionGuid = Guid.NewGuid();
        }

        public int ID { get; internal set; }

        public Guid ActionGuid { get; }

        public int ModuleID { get; }

        public INoahXDataType DataType { get; } = new NoahDataType();

        public object PublicData { get; set; }

        public object PrivateData { get; set; }

        public DateTime CreateDate { get; internal set; }

        public DateTime LastModifiedDate { get; internal set; }

        public DateTime ActionGroup { get; set; }

        public string Description { get; set; }

        public string UserInitials { get; internal set; }

        public int[] ReferencedActions { get; set; }

        /// <summary>
        /// True once stored in a session.
        /// </summary>
        public bool IsValid
        {
            get { return ID != 0; }
        }

        /// <summary>
        /// Hands back a copy when the action already has the format; other formats throw.
        /// </summary>
        public void ConvertData(short toFormatCode, out INoahXAction converted)
        {
            if (DataType.Format != toFormatCode)
            {
                throw new NotSupportedException($"No conversion from format {DataType.Format} to {toFormatCode}.");
            }

            var copy = new NoahAction(ModuleID) { PublicData = PublicData, PrivateData = PrivateData, ActionGroup = ActionGroup, Description = Description, ID = ID };
            copy.DataType.Code = DataType.Code;
            copy.DataType.Format = DataType.Format;
            copy.DataType.FormatExt = DataType.FormatExt;
            converted = copy;
        }
    }
}
