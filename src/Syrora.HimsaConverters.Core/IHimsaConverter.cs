/*
 * Defines a converter contract: Export turns a session into actions, Import and Sessions build
 * sessions from actions, with Sessions pairing each session with Guids, plus a module listing and
 * a version setting.
 */
namespace Syrora.HimsaConverters.Core
{
    using System;
    using System.Collections.Generic;
    using Syrora.HimsaConverters.Core.Data;
    using Syrora.HimsaConverters.Core.Enums;

    public interface IHimsaConverter
    {
        IEnumerable<ActionDto> Export(SessionDto session);

        SessionDto Import(IEnumerable<ActionDto> actions);

        IEnumerable<ValueTuple<SessionDto, IEnumerable<Guid>>> Sessions(IEnumerable<ActionDto> actions);

        IEnumerable<ModuleId> GetSupportedModules();

        void SetNoahVersion(int noahVersion);
    }
}
