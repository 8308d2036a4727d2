using System;
using System.Collections.Generic;
using System.Linq;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.TEOAE.TETestData;
using ISession = SELDAVEX.Common.DatabaseInterface.ISession;

namespace ZALNERO.TEOAE.TELogic
{
    /// <summary>
    /// The TE sessions of the selected client: the session being measured, the client's stored
    /// sessions (newest first) and the stored session being viewed. While a stored session is
    /// viewed, the session being measured is kept aside and put back afterwards.
    /// </summary>
    public class DataManager
    {
        private readonly Func<bool> isHistoric;

        private readonly Action<bool> sessionLoaded;

        private TeSession storedCurrentSession;

        /// <summary>
        /// Sessions of the client; isHistoric tells whether a stored session is viewed, and
        /// sessionLoaded hears of every session loaded (true for the session being measured).
        /// </summary>
        public DataManager(Func<bool> isHistoric, Action<bool> sessionLoaded)
        {
            this.isHistoric = isHistoric;
            this.sessionLoaded = sessionLoaded;
            SessionList = new List<TeSession>();
            LoadedSession = new TeSession(null, null, null, null);
        }

        /// <summary>
        /// The session being measured.
        /// </summary>
        public TeSession CurrentSession { get; set; }

        /// <summary>
        /// The stored session being viewed; an empty session when none is.
        /// </summary>
        public TeSession LoadedSession { get; private set; }

        /// <summary>
        /// The session on screen.
        /// </summary>
        public TeSession SelectedSession
        {
            get { return isHistoric() ? LoadedSession : CurrentSession; }
        }

        /// <summary>
        /// The client's stored TE sessions, newest first.
        /// </summary>
        public List<TeSession> SessionList { get; }

        /// <summary>
        /// The session being measured, also while a stored session is viewed.
        /// </summary>
        public TeSession CurrentSessionInHistoric
        {
            get { return storedCurrentSession ?? CurrentSession; }
        }

        /// <summary>
        /// Reads the client's stored sessions, newest first.
        /// </summary>
        public void SetSessions(IEnumerable<ISession> sessions)
        {
            SessionList.Clear();
            if (sessions == null)
            {
                return;
            }

            SessionList.AddRange(sessions.Where(session => session != null)
                .OrderByDescending(session => session.CreateDate)
                .Select(session => new TeSession(session)));
        }

        /// <summary>
        /// Views the stored session at the index; an index outside the list views none.
        /// </summary>
        public void LoadSession(int index)
        {
            bool found = index >= 0 && index < SessionList.Count;
            LoadedSession = found ? SessionList[index] : new TeSession(null, null, null, null);
            sessionLoaded?.Invoke(!found);
        }

        /// <summary>
        /// Keeps the session being measured aside (as a copy, when asked, so it can go on changing).
        /// </summary>
        public void StoreCurrentSession(bool copy)
        {
            if (CurrentSession != null)
            {
                storedCurrentSession = copy ? CurrentSession.Copy : CurrentSession;
            }
        }

        /// <summary>
        /// Puts the session kept aside back as the one being measured and tells when asked;
        /// gives the identity of its protocol (empty without one).
        /// </summary>
        public string RestoreCurrentSession(bool notify)
        {
            if (storedCurrentSession != null)
            {
                CurrentSession = storedCurrentSession;
                storedCurrentSession = null;
            }

            if (notify)
            {
                sessionLoaded?.Invoke(true);
            }

            return CurrentSession?.ProtocolSettings?.GuidString ?? string.Empty;
        }

        /// <summary>
        /// Whether the session being measured has a response, also while a stored one is viewed.
        /// </summary>
        public bool CurrentSessionHasDataInHistoric()
        {
            return CurrentSessionInHistoric != null && CurrentSessionInHistoric.HasData(EarSide.Both);
        }

        /// <summary>
        /// Whether a test of the session being measured can be drawn over the given test.
        /// </summary>
        public bool CurrentSessionHasOverlayableTestsInHistoric(TETest test)
        {
            return CurrentSessionInHistoric != null && CurrentSessionInHistoric.HasOverlayableTests(test);
        }
    }
}
