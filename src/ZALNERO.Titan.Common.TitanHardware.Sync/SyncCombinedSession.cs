using System;
using System.Collections.Generic;
using System.IO;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using JetBrains.Annotations;

namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
    /// <summary>
    /// Combined session for one protocol with optional left and right ear data. Side is built from
    /// which file ids are non-zero, so a zero id means that ear has no stored data.
    /// </summary>
    internal class SyncCombinedSession : ICombinedSession2
    {
        private IEnumerable<SyncSession> sessions;
        private readonly IPatientLoadSaveStrategy patientLoadSaveStrategy;
        private readonly string protocolName;
        private readonly Stream xmlData;

        /// <exception cref="FileParserException">If the xml file was corrupted or had an incompatible format</exception>
        public SyncCombinedSession(IPatientLoadSaveStrategy patientLoadSaveStrategy,
            DateTime createDate, int protocolFileId, int leftFileId, int rightFileId)
        {
            this.patientLoadSaveStrategy = patientLoadSaveStrategy;
            CreateDate = createDate;
            LeftFileId = leftFileId;
            RightFileId = rightFileId;
            // Both ids non-zero gives Side as Left | Right, for example left 5 and right 7.
            if (leftFileId != 0)
                Side |= Side.Left;
            if (rightFileId != 0)
                Side |= Side.Right;

            // The protocol is loaded eagerly here, so a corrupted protocol file fails construction
            // rather than a later read.
            patientLoadSaveStrategy.LoadProtocolData(protocolFileId, out protocolName, out xmlData);
        }

        /// <summary>
        /// number of the left fitting in the database
        /// </summary>
        [UsedImplicitly]
        public int LeftFileId { get; }

        /// <summary>
        /// number of the right fitting in the database
        /// </summary>
        [UsedImplicitly]
        public int RightFileId { get; }

        /// <summary>
        /// xml data of the protocol as utf8.
        /// </summary>
        public Stream XmlStream => xmlData;

        public string ProtocolName => protocolName;

        public DateTime CreateDate { get; }

        public Side Side { get; }

        /// <exception cref="FileParserException">If the xml file was corrupted or had an incompatible format</exception>
        public IEnumerable<ISession> ReadSessions()
        {
            // Sessions are loaded once and cached, so later calls enumerate the same SyncSession
            // objects.
            if (sessions is null)
                sessions = new List<SyncSession>(patientLoadSaveStrategy.LoadCombinedSession(this));
            foreach (var session in sessions)
                yield return session;
        }

        /// <exception cref="ArgumentException">If <paramref name="sideToProcess"/> side is not valid.</exception>
        public void ProcessData(IDeviceSync device, Side sideToProcess)
        {
            // The cast throws InvalidCastException if the device is not a DeviceSync.
            var ourHardware = (DeviceSync)device;
            BinaryReader reader;
            // Only a single side is accepted; Left | Right falls to the default branch and throws.
            switch (sideToProcess)
            {
                case Side.Left:
                    reader = patientLoadSaveStrategy.LoadSessionData(LeftFileId);
                    break;
                case Side.Right:
                    reader = patientLoadSaveStrategy.LoadSessionData(RightFileId);
                    break;
                default:
                    throw new ArgumentException("Side not correct.");
            }

            // Sessions are loaded here if ReadSessions has not been enumerated yet, and cached the same way.
            if (sessions is null)
                sessions = new List<SyncSession>(patientLoadSaveStrategy.LoadCombinedSession(this));
            foreach (var session in sessions)
                if ((sideToProcess & session.Side) == sideToProcess)
                    session.ProcessHardwareData(ourHardware, reader);
        }

        public byte[] LoadData(Side sideToLoad)
        {
            switch (sideToLoad)
            {
                case Side.Left:
                    using (var reader = patientLoadSaveStrategy.LoadSessionData(LeftFileId))
                        return reader.ReadBytes((int)reader.BaseStream.Length);
                case Side.Right:
                    using (var reader = patientLoadSaveStrategy.LoadSessionData(RightFileId))
                        return reader.ReadBytes((int)reader.BaseStream.Length);
                default:
                    throw new ArgumentException("Side not correct.");
            }
        }
    }
}
