using System;
using System.Collections.Generic;
using System.IO;
using SELDAVEX.Common.DatabaseInterface;

namespace ZALNERO.Common.DatabaseInterface
{
    /// <summary>
    /// A session of the older database interface: the module and platform that recorded it, its
    /// settings document as a stream and the tests stored under it.
    /// </summary>
    public interface ISession
    {
        string Name { get; set; }

        ModuleId Module { get; set; }

        /// <summary>The module that opened the session (it decides how older data is read).</summary>
        ModuleId AskingModuleId { get; set; }

        string ModuleVersion { get; }

        string Platform { get; }

        string FirmwareVersion { get; }

        DateTime CreateDate { get; set; }

        DateTime LastModifiedDate { get; }

        /// <summary>The session's settings document.</summary>
        Stream Settings { get; set; }

        IEnumerable<ITest> Tests { get; }

        /// <summary>A new test of the session, stored with the session's next save.</summary>
        ITest NewTest(string testName);

        void Load();

        void Save();

        IClient Client { get; }

        /// <summary>The examiner who made the session.</summary>
        IUser Creator { get; }

        event SessionRemovedDelegate SessionRemoved;

        /// <summary>Stores the tests' data compressed from the next save on.</summary>
        void ActivateCompressedData();
    }
}
