// Stand-in for the Noah host program (HIMSA's Noah) as a module sees it: its clients with their
// sessions and actions (kept in memory), the logged-in user, its installed version (in the registry,
// where Noah's installation keeps it) and its module registry. Not Noah's code; written from the
// calls the suite's Noah database (SELDAVEX.Database.NoahDatabaseNext) makes.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using SELDAVEX.Database.NoahDatabaseNext;

namespace NoahStandIn
{
    /// <summary>
    /// The running Noah: clients, the selected one, the user and the modules registered with it.
    /// </summary>
    public static class NoahHost
    {
        private static readonly object Sync = new object();
        private static readonly List<NoahClient> clients = new List<NoahClient>();
        private static int nextActionId = 1;

        public static IList<NoahClient> Clients
        {
            get { return clients; }
        }

        /// <summary>
        /// The client selected in Noah; null when none is.
        /// </summary>
        public static NoahClient SelectedClient { get; set; }

        public static string UserInitials { get; set; } = "NA";

        /// <summary>
        /// Records the Noah version as Noah's installation does ("4.12").
        /// </summary>
        public static void Install(string version)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(NoahVersionInformation.RegistryKey))
            {
                key.SetValue("Version", version);
            }
        }

        /// <summary>
        /// Adds a client and selects it.
        /// </summary>
        public static NoahClient AddClient(string firstName, string lastName, DateTime birthDate)
        {
            var client = new NoahClient(clients.Count + 1) { FirstName = firstName, LastName = lastName, BirthDate = birthDate };
            clients.Add(client);
            SelectedClient = client;
            return client;
        }

        /// <summary>
        /// The module server Noah gives the module with the Noah module id.
        /// </summary>
        public static NoahModuleServer Connect(int noahModuleId)
        {
            return new NoahModuleServer(noahModuleId);
        }

        /// <summary>
        /// All actions of all clients.
        /// </summary>
        public static IEnumerable<NoahAction> Actions
        {
            get { return clients.SelectMany(client => client.AllSessions).SelectMany(session => session.Stored); }
        }

        internal static int NewActionId()
        {
            lock (Sync)
            {
                return nextActionId++;
            }
        }

        /// <summary>
        /// Empties Noah (clients, selection, user).
        /// </summary>
        public static void Reset()
        {
            clients.Clear();
            SelectedClient = null;
            UserInitials = "NA";
        }
    }
}
