/*
 * Builds a database action for one ear's real-ear measurement from a full XML session. The public
 * data is a format-200 session blob, followed by the compressed private XML written to the same
 * writer. The private data is the 502 standard object as bytes. Save returns null when the
 * document or its ear-separated part is missing. It throws NoAvailableSpaceException when the
 * compressed write returns false. The static logger is created by the first constructor call, and
 * Save needs the sessionsGenerator that only the one-argument constructor sets.
 */
using System;
using System.IO;
using System.Xml;

using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.NoahDatabaseNext;

using HIMSA.RealEar.Format502;

using ZALNERO.Common.Logic.Tools.IO;

using Logging;

using MimeRen.Extensions;
using MimeRen.Helpers;
using MimeRen.HimsaDataFormats.Rem.Format200;
using MimeRen.HimsaDataFormats.Rem.Format502;
using MimeRen.HimsaDataFormats.Rem.ProprietaryDataReaders;
using MimeRen.Properties;
using MimeRen.SessionsFactories;

namespace MimeRen.FormatStrategies.Rem
{
    internal class RemFormat200With502InPrivateStrategy : IActionFormatStrategy
    {
        private readonly SessionsGenerator sessionsGenerator;
        /// <summary>
        /// Shared by every instance; the first constructor call that finds it null creates it and
        /// logs "Created".
        /// </summary>
        private static Logger log;

        public RemFormat200With502InPrivateStrategy()
        {
            if (log == null)
            {
                log = new Logger("RemFormat200With502InPrivateStrategy");
                log.Info("Created");
            }
        }

        /// <summary>
        /// Save dereferences sessionsGenerator, so instances built with the parameterless
        /// constructor cannot save.
        /// </summary>
        public RemFormat200With502InPrivateStrategy(SessionsGenerator sessionsGenerator)
            : this()
        {
            this.sessionsGenerator = sessionsGenerator;
        }

        public INoahXAction Save(XmlDocument ralviNor, EarSideId earSideId, DateTime groupId)
        {
            if (ralviNor == null || ralviNor.GetXmlEarSeparated(earSideId) == null)
            {
                return null;
            }

            // Built before the blob so a conversion failure only yields an empty standard object,
            // not an exception here.
            HIMSARemStandard value = Generate502FromRalviNor(ralviNor, earSideId);

            MemoryStream ms = new MemoryStream();
            BinaryWriter wr = new BinaryWriter(ms);
            wr.BaseStream.Position = 0;
            // The session blob is written first and the compressed XML is appended after it, so
            // public data holds both in that order.
            REMSession200_0 remSession = new REMSession200_0();
            remSession.LoadFromFullXml(ralviNor, earSideId);
            remSession.WriteToBlob(wr);
            INoahXAction action;


            // A false result means the XML was not written, and the action is never created in
            // that case.
            if (sessionsGenerator.WritePrivateXmlToPublicPartCompress(ralviNor, ref wr, 27401))
            {
                action = sessionsGenerator.ModuleServer.CreateAction();
                action.Description = ActionDescriptionFactory.GenerateDescription(ralviNor, (earSideId == EarSideId.Left ? Resources.textREMActionDescriptionLeft : Resources.textREMActionDescriptionRight));
                // Code 3 for the left ear, 4 for every other side value.
                action.DataType.Code = (earSideId == EarSideId.Left ? (short)3 : (short)4);
                action.DataType.Format = 200;
                action.DataType.FormatExt = 6;
                action.PublicData = StreamTools.GetBuffer(ms);
                action.PrivateData = value.ToByteArray();
                action.ActionGroup = groupId;
            }
            else
            {
                log.Warn("Rem measurement data is too big for the Noah database.");
                throw new NoAvailableSpaceException("REM measurement,has too much data for your Noah version.\nPlease upgrade to atleast version 3.6.1");
            }

            return action;
        }

        public void Update(INoahXAction action, XmlDocument ralviNor, EarSideId earSideId)
        {
            throw new NotImplementedException();
        }

        public INoahXAction SaveReport(XmlDocument ralviNor, DateTime groupId)
        {
            return null;
        }

        public void UpdateReport(INoahXAction action, XmlDocument ralviNor)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Loads the ear-separated XML into the 502 object and returns it only if IsValid passes.
        /// Both a thrown exception and a failed validation fall through to the warning and an empty
        /// object.
        /// </summary>
        private static HIMSARemStandard Generate502FromRalviNor(XmlDocument xml, EarSideId earSideId)
        {
            XmlDocument doc = xml.GetXmlEarSeparated(earSideId);
            var actionData = new HIMSARemStandard();

            try
            {
                actionData.LoadFromRalviNor(doc, EarSideExtension.ToIaRemType(earSideId));
                if (actionData.IsValid(log))
                {
                    return actionData;
                }
            }
            catch (Exception e)
            {
                log.Error("Error converting rem session", e);
            }

            log.Warn("HimsaRemStandard xml validation failed.");
            return new HIMSARemStandard();
        }
    }
}
