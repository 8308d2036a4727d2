using System;
using System.Collections.Generic;
using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.NoahDatabaseNext;

namespace MimeRen
{
    /// <summary>
    /// A session generator of the first kind for a module the suite saves through the Noah converters:
    /// it hands every call to the module's generator of the second kind (SessionsFactoryEx).
    /// </summary>
    internal abstract class ConverterSessionsGenerator : SessionsGenerator
    {
        private readonly ISessionsGenerator generator;

        protected ConverterSessionsGenerator(INoahXModuleInterface moduleServer, ModuleId moduleId)
            : base(moduleServer)
        {
            generator = new SessionsFactoryEx.SessionsFactoryEx(moduleId, moduleServer, new LoggerAdaptor()).Factory;
        }

        public override List<ISession> CreateSessionList()
        {
            return generator.CreateSessionList();
        }

        public override bool Load(IEnumerable<INoahXAction> objects, ISession destination)
        {
            return generator.Load(objects, destination);
        }

        public override void Save(ISession session, DateTime groupId)
        {
            generator.Save(session, groupId);
        }

        public override void Update(INoahXAction objA, INoahXAction objB, INoahXAction journalExisting, ISession session)
        {
            generator.Update(objA, objB, journalExisting, session);
        }

        public override void Remove(INoahXAction objA, INoahXAction objB, INoahXAction journal)
        {
            generator.Remove(objA, objB, journal);
        }
    }
}
