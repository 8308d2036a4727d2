/*
 * Adapts a MIA session object to the MIA2 ISession interface, passing most properties and calls
 * straight through to the wrapped object that the base class obtains from the database's session
 * accessor. Save fills in the current examiner when none is set and stamps an update date before
 * saving. SaveNew links the session to the client's latest session group, creating a dated group
 * when needed, and resolves hardware and hardware group ids from the module and instrument names
 * before saving. Each constructed instance is added to a shared static list, and hardware group
 * lookups are cached statically by id across all instances.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using ZALNERO.Common.MIA;
using ZALNERO.Common.MIA2;
using ZALNERO.Common.OtoAccessModuleProxyNext.Common;
using ISession = ZALNERO.Common.MIA2.ISession;

// ReSharper disable FunctionNeverReturns

#pragma warning disable 1591

namespace ZALNERO.Common.OtoAccessModuleProxyNext.Mint2Adapter
{
    internal class Session : AdapterObject<MIA.ISession>, ISession
    {
        private readonly MIA.IMia mia;
        private readonly MiaModuleName miaModuleName;

        public Session(MIA.IMia mia1Database, MiaModuleName miaModuleName) : base(mia1Database.GetSessionObject)
        {
            this.mia = mia1Database;
            this.miaModuleName = miaModuleName;
            // The static list is shared by every instance, so each new session stays referenced
            // from it after construction.
            disposableSessions.Add(this);
            Trace.WriteLine($"---> Session constructor - {miaModuleName}");
        }

        public string CreateDate
        {
            get
            {
                return this.mia1Object.CreateDate;
            }

            set
            {
                this.mia1Object.CreateDate = value;
            }
        }

        public void Delete()
        {
            this.mia1Object.Delete();
        }

        public static List<Session> disposableSessions = new List<Session>();

        public int ExaminerId
        {
            get
            {
                return this.mia1Object.ExaminerId;
            }

            set
            {
                this.mia1Object.ExaminerId = value;
            }
        }

        public int[] GetTestList()
        {
            return DataExtractor.GetRow(this.mia1Object.GetTestList());
        }

        public int Id
        {
            get
            {
                return this.mia1Object.Id;
            }

            set
            {
                this.mia1Object.Id = value;
            }
        }

        public int[] List()
        {
            return DataExtractor.GetRow(this.mia1Object.List());
        }

        public void Load()
        {
            this.mia1Object.Load();
        }

        public void Save()
        {
            // An examiner id of 0 counts as unset and is replaced by the current examiner; any
            // nonzero id is kept.
            if (this.mia1Object.ExaminerId == 0)
            {
                this.mia1Object.ExaminerId = this.mia.CurrentExaminerId;
            }

            // UpdateDate reads back from the wrapped object, so an existing date is kept and only
            // a null one is replaced with the current time in invariant-culture text.
            this.mia1Object.UpdateDate = UpdateDate ?? DateTime.Now.ToString(CultureInfo.InvariantCulture);
            this.mia1Object.Save();
        }

        public void SaveNew(int clientId)
        {
            var client = this.mia.GetClientObject;
            client.Id = clientId;
            client.Load();

            // The client must be loaded first, because its last session group id decides which
            // group the new session joins.
            int sessionGroupId = client.GetLastSessionGroupId();

            var sessionGroup = this.mia.GetSessionGroupObject;
            sessionGroup.Id = sessionGroupId;
            sessionGroup.Load();

            // A group is reused only when its stored create date text equals today's invariant
            // text exactly, midnight time included; otherwise, or when the id is 0 because no
            // group was found, a new group dated today is saved.
            if (sessionGroup.CreateDate != DateTime.Today.ToString(CultureInfo.InvariantCulture) || sessionGroup.Id == 0)
            {
                sessionGroup.CreateDate = DateTime.Today.ToString(CultureInfo.InvariantCulture);
                sessionGroup.UpdateDate = sessionGroup.CreateDate;
                sessionGroup.Description = DateTime.Today.ToString();
                sessionGroup.SaveNew();
                // The id assigned by SaveNew is used both for this link and for the session's
                // SessionGroupId below.
                client.AddSessionGroup(sessionGroup.Id, this.mia.CurrentExaminerId);
            }

            // Load is called after the name is set, so the group and the hardware are found by
            // name and their Id values are read afterwards.
            var hardwareGroup = this.mia.GetHardwareGroupObject;
            hardwareGroup.GroupName = miaModuleName.ModuleName;
            hardwareGroup.Load();
            int hardwareGroupId = hardwareGroup.Id;

            var hardware = this.mia.GetHardwareObject;
            hardware.InstrumentName = miaModuleName.HardwareName;
            hardware.Load();
            int hardwareId = hardware.Id;

            this.mia1Object.HardwareId = hardwareId;
            this.mia1Object.HardwareGroupId = hardwareGroupId;
            this.mia1Object.ExaminerId = this.mia.CurrentExaminerId;
            // CreateDate reads the wrapped object, so a date set before SaveNew is kept; otherwise
            // the current time is used.
            this.mia1Object.CreateDate = CreateDate ?? DateTime.Now.ToString(CultureInfo.InvariantCulture);
            this.mia1Object.SessionGroupId = sessionGroup.Id;

            this.mia1Object.SaveNew();
        }

        public string SessionName
        {
            get
            {
                return this.mia1Object.SessionName;
            }

            set
            {
                this.mia1Object.SessionName = value;
            }
        }

        public string SessionSettings
        {
            get
            {
                return this.mia1Object.SessionSettings;
            }

            set
            {
                this.mia1Object.SessionSettings = value;
            }
        }

        public string SessionDescription
        {
            get
            {
                return this.mia1Object.SessionDescription;
            }

            set
            {
                this.mia1Object.SessionDescription = value;
            }
        }

        public string UpdateDate
        {
            get
            {
                return this.mia1Object.UpdateDate;
            }

            set
            {
                this.mia1Object.UpdateDate = value;
            }
        }

        public string RecordingSoftware
        {
            get 
            {
                // The first lookup of a group id loads the group and stores it; later calls with
                // the same id, from any session, return the cached GroupName without loading
                // again.
                if (!HardwareGroupCache.ContainsKey(this.mia1Object.HardwareGroupId))
                {
                    var sessionHardwareGroup = this.mia.GetHardwareGroupObject;
                    sessionHardwareGroup.Id = this.mia1Object.HardwareGroupId;
                    sessionHardwareGroup.Load();
                    HardwareGroupCache.Add(this.mia1Object.HardwareGroupId, sessionHardwareGroup);
                    return sessionHardwareGroup.GroupName;
                }
                else
                {
                    return HardwareGroupCache[this.mia1Object.HardwareGroupId].GroupName;
                }
            }
        }

        /// <summary>
        /// Static, so the cache is shared by all sessions and nothing in this class removes
        /// entries.
        /// </summary>
        private static readonly Dictionary<int, MIA.IHardwareGroup> HardwareGroupCache = new Dictionary<int, MIA.IHardwareGroup>();
    }
}
