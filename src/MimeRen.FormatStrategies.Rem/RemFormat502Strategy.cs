/*
 * Builds a format-502 database action for one ear from a full XML session. The 502 standard
 * object, converted from the ear-separated XML, becomes the public data, and the compressed
 * private XML becomes the private data. This is the reverse of the format-200 strategy's
 * placement. Save returns null when the document or its ear-separated part is missing. Otherwise
 * it always returns an action. The description comes from the shared helper with an English
 * default.
 */
using System;
using System.IO;
using System.Xml;

using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.NoahDatabaseNext;

using HIMSA.RealEar.Format502;

using Logging;

using MimeRen.Extensions;
using MimeRen.Helpers;
using MimeRen.HimsaDataFormats.Rem.Format502;
using MimeRen.HimsaDataFormats.Rem.ProprietaryDataReaders;

using IAStream = ZALNERO.Common.Logic.Tools.IO.StreamTools;

namespace MimeRen.FormatStrategies.Rem
{
    internal class RemFormat502Strategy : IActionFormatStrategy
    {
        private readonly SessionsGenerator sessionsGenerator;
        /// <summary>
        /// Static and shared; set once by whichever constructor call first sees it null.
        /// </summary>
        private static Logger log;

        public RemFormat502Strategy()
        {
            if (log == null)
            {
                log = new Logger("RemFormat502Strategy");
                log.Info("Created");
            }
        }

        /// <summary>
        /// Only this constructor sets sessionsGenerator, which Save dereferences twice.
        /// </summary>
        public RemFormat502Strategy(SessionsGenerator sessionsGenerator)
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

            HIMSARemStandard value = Generate502FromRalviNor(ralviNor, earSideId);
            MemoryStream publicDataSteream = new MemoryStream();
            BinaryWriter wr = new BinaryWriter(publicDataSteream);
            // The stream starts empty and holds only the compressed XML. The boolean result is
            // ignored, so the action is built even when the write returns false.
            sessionsGenerator.WritePrivateXmlToPublicPartCompress(ralviNor, ref wr, 0);
            INoahXAction action = sessionsGenerator.ModuleServer.CreateAction();
            action.Description = RemFormatStrategyHelpers.GenerateDescription(earSideId, ralviNor);
            // 3 marks the left ear, 4 any other side.
            action.DataType.Code = (earSideId == EarSideId.Left ? (short)3 : (short)4);
            action.DataType.Format = 502;
            action.DataType.FormatExt = 6;
            // Public and private data swap roles compared with the format-200 strategy: 502 bytes
            // are public, the XML is private.
            action.PublicData = value.ToByteArray();
            action.PrivateData = IAStream.GetBuffer(publicDataSteream);
            action.ActionGroup = groupId;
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
        /// On a load exception or failed IsValid check, it logs the failure and returns a new empty
        /// object, so Save never sees null.
        /// </summary>
        private static HIMSARemStandard Generate502FromRalviNor(XmlDocument xml, EarSideId earSideId)
        {
            var doc = xml.GetXmlEarSeparated(earSideId);

            try
            {
                var actionData = new HIMSARemStandard();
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
