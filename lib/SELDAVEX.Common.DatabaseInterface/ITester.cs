using System.Collections.Generic;

namespace SELDAVEX.Common.DatabaseInterface
{
    /// <summary>
    /// An examiner known to the suite, with the settings each module keeps for them.
    /// </summary>
    public interface ITester
    {
        string Initials { get; }

        string Key { get; }

        /// <summary>The kind of database the examiner belongs to.</summary>
        DatabaseType DbType { get; }

        IEnumerable<ITesterSettings> GetTesterSettings(ModuleId moduleId);

        ITesterSettings GetTesterSetting(ModuleId moduleId, string id);

        void Add(ModuleId moduleId, ITesterSettings testerSettings);

        void ResetSettings();
    }
}
