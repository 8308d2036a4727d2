using System;

namespace SELDAVEX.Database.NoahDatabaseNext
{
    /// <summary>
    /// One action (a stored measurement or report) of a session in the Noah host.
    /// </summary>
    public interface INoahXAction
    {
        int ID { get; }

        Guid ActionGuid { get; }

        /// <summary>The Noah id of the module that wrote the action.</summary>
        int ModuleID { get; }

        INoahXDataType DataType { get; }

        /// <summary>The part every module can read (a byte array).</summary>
        object PublicData { get; set; }

        /// <summary>The part only the writing module reads (a byte array).</summary>
        object PrivateData { get; set; }

        DateTime CreateDate { get; }

        DateTime LastModifiedDate { get; }

        /// <summary>The time that groups the actions of one session.</summary>
        DateTime ActionGroup { get; set; }

        string Description { get; set; }

        /// <summary>The initials of the user who made the action.</summary>
        string UserInitials { get; }

        /// <summary>The ids of the actions this one refers to.</summary>
        int[] ReferencedActions { get; set; }

        bool IsValid { get; }

        /// <summary>Converts the action's data to the given format code, into converted.</summary>
        void ConvertData(short toFormatCode, out INoahXAction converted);
    }
}
