/*
 * Turns a RalviNor XML document into an AMTAS audiogram metadata action. Save fills a format-500
 * metadata object from the XML and checks it against the schema. Only if both steps succeed does
 * it build an ActionDTO of data type audiogram metadata, version 500. That action carries the
 * metadata as bytes plus the compressed source XML, stamped with the given group time. On any
 * other path it returns null, and earSideId is not read.
 */
using System;
using System.Xml;
using SoltaRia.Dto;
using SoltaRia.DependenciesCloned.CommonDb;
using SoltaRia.Helpers;

namespace SoltaRia.Data.Converters.Amtas
{
    internal class AmtasFormat500Strategy : IActionFormatStrategy
    {
        public AmtasFormat500Strategy()
        {
            Logger.Log.Info(@"AmtasFormat500Strategy created.");
        }

        /// <summary>
        /// A null input and every failure inside the generation step come back as null rather than
        /// as an exception, so callers must check the result.
        /// </summary>
        public ActionDTO Save(XmlDocument ralviNor, EarSideId earSideId, DateTime groupId)
        {
            if (ralviNor == null)
            {
                return null;
            }

            var himsaMeta500 = this.GenerateAmtasMeta500FromRalviNor(ralviNor);

            if (himsaMeta500 == null)
            {
                return null;
            }

            // The action stores both the serialized metadata and the compressed source RalviNor.
            return new ActionDTO(
                new DataTypeDTO((short)Data.Himsa.DataType.dtc_AudiogramMetaData, 500, 0),
                Data.Himsa.AmtasMeta.Format500.HIMSAAudiogramMetadataStandardExtension.ToByteArray(himsaMeta500),
                CompressXmlHelper.CompressXmlToBytes(ralviNor),
                groupId,
                "AMTAS Audiogram Metadata");
        }

        /// <summary>
        /// Returns null on three paths: LoadFromRalviNor returns false (nothing logged), validation
        /// fails (warning), or an exception is thrown (error).
        /// </summary>
        private HIMSA.AmtasMeta.Format500.HIMSAAudiogramMetadataStandard GenerateAmtasMeta500FromRalviNor(XmlDocument ralviNor)
        {
            try
            {
                var himsaMeta500 = new HIMSA.AmtasMeta.Format500.HIMSAAudiogramMetadataStandard();
                // LoadFromRalviNor fills the new object in place, and its bool alone decides
                // whether validation runs at all.
                if (Data.Himsa.AmtasMeta.Format500.HIMSAAudiogramMetadataStandardExtension.LoadFromRalviNor(himsaMeta500, ralviNor))
                {
                    // IsValid is handed the shared logger, so validation details may be logged
                    // before the warning below.
                    if (Data.Himsa.AmtasMeta.Format500.HIMSAAudiogramMetadataStandardExtension.IsValid(himsaMeta500, Logger.Log))
                    {
                        return himsaMeta500;
                    }

                    Logger.Log.Warn(@"Converted HIMSAAudiogramMetadataStandard failed schema validation.");
                }
            }
            catch (Exception e)
            {
                Logger.Log.Error(@"Error filling HIMSAAudiogramMetadataStandard", e);
            }

            return null;
        }
    }
}
