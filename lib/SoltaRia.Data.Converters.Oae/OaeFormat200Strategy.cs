/*
 * Turns one ear's OAE session into an action holding the binary OAE record (format 200). The data
 * types for each ear and the module id are given at construction, so one class serves DPOAE and
 * TEOAE alike. Save takes the ear's part of the document and loads it into the record. It writes
 * the record to a memory stream and hands the bytes to StandardActionFactory, which adds the whole
 * document, compressed, as private data.
 */
using System;
using System.IO;
using System.Xml;
using SoltaRia.Converters;
using SoltaRia.Data.Himsa;
using SoltaRia.Data.Himsa.Oae.Format200;
using SoltaRia.DependenciesCloned.CommonDb;
using SoltaRia.Dto;
using SoltaRia.Enums;
using SoltaRia.Helpers;

namespace SoltaRia.Data.Converters.Oae
{
    /// <summary>
    /// Saves one ear's OAE results (DPOAE or TEOAE) with the OAE record (format 200) as public data.
    /// </summary>
    internal class OaeFormat200Strategy : IActionFormatStrategy
    {
        private readonly DataType left;
        private readonly DataType right;
        private readonly FormatExtModuleIdTypes formatExt;

        public OaeFormat200Strategy(DataType left, DataType right, FormatExtModuleIdTypes formatExt)
        {
            this.left = left;
            this.right = right;
            this.formatExt = formatExt;
            Logger.Log?.Info($"OaeFormat200Strategy created for {formatExt}.");
        }

        /// <summary>
        /// Null when the document holds no measured result for the ear.
        /// </summary>
        public ActionDTO Save(XmlDocument ralviNor, EarSideId earSideId, DateTime groupId)
        {
            XmlDocument earDocument = EarDocuments.ForEar(ralviNor, earSideId);
            if (earDocument == null)
            {
                return null;
            }

            var record = new OAESession200_1_1();
            record.LoadFromXML(earDocument);
            using (var stream = new MemoryStream())
            {
                var writer = new BinaryWriter(stream);
                record.WriteToBlob(writer);
                // Flushing before ToArray makes sure every byte the writer holds has reached the
                // stream.
                writer.Flush();
                // Any side other than Left is named right, matching the choice of data type below.
                string ear = earSideId == EarSideId.Left ? "left" : "right";
                return StandardActionFactory.Create(
                    earSideId == EarSideId.Left ? left : right,
                    200,
                    formatExt,
                    stream.ToArray(),
                    ralviNor,
                    groupId,
                    $"{formatExt} data {ear} ear");
            }
        }
    }
}
