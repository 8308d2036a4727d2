// Stand-in for a session of a Noah client: its actions, shown as far as the client's filter lets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SELDAVEX.Database.NoahDatabaseNext;

namespace NoahStandIn
{
    public class NoahSession : INoahXSession, INoahXActions
    {
        private readonly NoahClient client;
        private readonly List<NoahAction> stored = new List<NoahAction>();

        internal NoahSession(NoahClient client, DateTime date)
        {
            this.client = client;
            Date = date;
        }

        public DateTime Date { get; }

        public INoahXActions Actions
        {
            get { return this; }
        }

        /// <summary>
        /// All stored actions, whatever the filter.
        /// </summary>
        public IEnumerable<NoahAction> Stored
        {
            get { return stored; }
        }

        internal NoahModuleServer Server { get; set; }

        /// <summary>
        /// Stores the action: it gets an id, its dates and, without one, today's action group.
        /// </summary>
        public void Add(INoahXAction action)
        {
            var noahAction = (NoahAction)action;
            noahAction.ID = NoahHost.NewActionId();
            noahAction.CreateDate = noahAction.LastModifiedDate = DateTime.Now;
            noahAction.UserInitials = NoahHost.UserInitials;
            if (noahAction.ActionGroup == default(DateTime))
            {
                noahAction.ActionGroup = noahAction.CreateDate;
            }

            stored.Add(noahAction);
            Server?.RaiseActionListChanged(client.IndexOf(this), stored.Count - 1);
        }

        public void Remove(int actionId)
        {
            int index = stored.FindIndex(action => action.ID == actionId);
            if (index < 0)
            {
                throw new ArgumentException($"No action {actionId} in the session.");
            }

            stored.RemoveAt(index);
            Server?.RaiseActionListChanged(client.IndexOf(this), index);
        }

        public IEnumerator<INoahXAction> GetEnumerator()
        {
            return stored.Where(((NoahFilter)client.Filter).Shows).Cast<INoahXAction>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
