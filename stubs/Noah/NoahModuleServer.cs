// Stand-in for Noah's module server (the object Noah hands a module): the selected client, the
// session new actions are stored in, the user, new actions and data types. Not Noah's code; written
// from the calls the suite's Noah database makes.
using System;
using System.Collections.Generic;
using System.Linq;
using SELDAVEX.Database.NoahDatabaseNext;

namespace NoahStandIn
{
    /// <summary>
    /// What Noah offers one module.
    /// </summary>
    public class NoahModuleServer : INoahXModuleInterface
    {
        public NoahModuleServer(int noahModuleId)
        {
            NoahModuleId = noahModuleId;
        }

        public int NoahModuleId { get; }

        public INoahXClient CurrentClient
        {
            get { return (INoahXClient)NoahHost.SelectedClient ?? NoahClient.None; }
        }

        /// <summary>
        /// Today's session of the selected client, begun when first asked for.
        /// </summary>
        public INoahXSession CurrentSession
        {
            get { return NoahHost.SelectedClient?.TodaysSession(this); }
        }

        public INoahXUser CurrentUser
        {
            get { return new NoahUser(NoahHost.UserInitials); }
        }

        public event INoahXModuleInterface_ActionListChangedEventHandler ActionListChanged;

        /// <summary>
        /// A new action of this module, not stored until added to a session.
        /// </summary>
        public INoahXAction CreateAction()
        {
            return new NoahAction(NoahModuleId);
        }

        /// <summary>
        /// One data type.
        /// </summary>
        public INoahXDataType CreateDataType(short code, short format)
        {
            return new NoahDataType { Code = code, Format = format };
        }

        /// <summary>
        /// The data types of the code in the format, one for each format extension a module may use
        /// (a list a filter takes).
        /// </summary>
        public IEnumerable<INoahXDataType> CreateDataTypes(short code, short format)
        {
            return new[] { CreateDataType(code, format) };
        }

        internal void RaiseActionListChanged(int sessionIndex, int actionIndex)
        {
            ActionListChanged?.Invoke(sessionIndex, actionIndex);
        }
    }
}
