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

        public INoahXDataType CreateDataType(short code, short format, short formatExt)
        {
            return new NoahDataType { Code = code, Format = format, FormatExt = formatExt };
        }

        /// <summary>
        /// One data type of the code for each format.
        /// </summary>
        public IEnumerable<INoahXDataType> CreateDataTypes(DataType code, params short[] formats)
        {
            return formats.Select(format => CreateDataType((short)code, format, 0)).ToList();
        }

        internal void RaiseActionListChanged(int sessionIndex, int actionIndex)
        {
            ActionListChanged?.Invoke(sessionIndex, actionIndex);
        }
    }
}
