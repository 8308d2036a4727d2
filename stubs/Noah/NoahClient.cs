// Stand-in for a Noah client: its personal data and its sessions (one a day).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SELDAVEX.Database.NoahDatabaseNext;

namespace NoahStandIn
{
    public class NoahClient : INoahXClient, INoahXSessions
    {
        /// <summary>
        /// What Noah gives when no client is selected.
        /// </summary>
        internal static readonly NoahClient None = new NoahClient(0);

        private readonly List<NoahSession> sessions = new List<NoahSession>();

        public NoahClient(int id)
        {
            ID = id;
            Guid = Guid.NewGuid();
            CreateDate = DateTime.Now;
        }

        public bool IsValid
        {
            get { return ID != 0; }
        }

        public int ID { get; }

        public Guid Guid { get; }

        public string Number { get; set; }

        public string SSNumber { get; set; }

        public string FirstName { get; set; }

        public string MiddleName { get; set; }

        public string LastName { get; set; }

        public DateTime BirthDate { get; set; }

        public int Gender { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string Address3 { get; set; }

        public string City { get; set; }

        public string PostalCode { get; set; }

        public string Province { get; set; }

        public string Country { get; set; }

        public DateTime CreateDate { get; }

        public string Physician { get; set; }

        public string MobileTelephone { get; set; }

        public string HomeTelephone { get; set; }

        public string Email { get; set; }

        public string Insurance1 { get; set; }

        public string Insurance2 { get; set; }

        public string Salutation { get; set; }

        public string Title { get; set; }

        public string Other1 { get; set; }

        public string Other2 { get; set; }

        public string Referral { get; set; }

        public INoahXSessions Sessions
        {
            get { return this; }
        }

        public INoahXFilter Filter { get; } = new NoahFilter();

        public IEnumerable<NoahSession> AllSessions
        {
            get { return sessions; }
        }

        internal int IndexOf(NoahSession session)
        {
            return sessions.IndexOf(session);
        }

        /// <summary>
        /// The session of today, begun when missing; actions stored in it are reported to the server.
        /// </summary>
        internal NoahSession TodaysSession(NoahModuleServer server)
        {
            NoahSession session = sessions.FirstOrDefault(s => s.Date == DateTime.Today);
            if (session == null)
            {
                session = new NoahSession(this, DateTime.Today);
                sessions.Add(session);
            }

            session.Server = server;
            return session;
        }

        public IEnumerator<INoahXSession> GetEnumerator()
        {
            return sessions.Cast<INoahXSession>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
