using System;
using System.Collections.Generic;

namespace SELDAVEX.Common.DatabaseInterface
{
    /// <summary>
    /// One session of a client: the protocol it ran and its tests, owned by a module.
    /// </summary>
    public interface ISession
    {
        string Name { get; set; }

        /// <summary>The owning module, as made by ModuleIdExtensions.ToGuid.</summary>
        Guid ModuleId { get; set; }

        DateTime CreateDate { get; set; }

        IProtocol Protocol { get; }

        IEnumerable<ITest> Tests { get; }

        /// <summary>The screener who measured the session on a screening instrument; null when none did.</summary>
        string ScreenerName { get; }

        /// <summary>The examiner who made the session.</summary>
        IExaminer Examiner { get; }

        /// <summary>A picture of the printed session, Base64 encoded.</summary>
        string Image { get; set; }

        /// <summary>The printed report of the session, Base64 encoded.</summary>
        string Report { get; set; }

        /// <summary>A new test (or other object of type T) belonging to this session.</summary>
        T GetInstance<T>() where T : class;

        IHardwareInfo GetHardwareInfo();

        /// <summary>Writes the session's own data into its protocol settings.</summary>
        void EmbedMetaDataInProtocolSettings();

        void Save(bool isLogging = true);

        /// <summary>Removes the session and its tests from the database.</summary>
        void Delete();
    }
}
