/*
 * Rejects any pair that fails the FormatExt6 check with NotSupportedException, then returns the
 * private XML of actionA. RemDataLoadFactory picks it for 502-format Ext6 data.
 */
using System;
using System.Xml;
using SELDAVEX.Database.NoahDatabaseNext;
using MimeRen.Extensions;

namespace MimeRen
{
    internal class ActionAnEvrovexREM450PrivateBlobExt6 : IRemDataLoad
    {
        public XmlDocument Load(INoahXAction actionA, INoahXAction actionB)
        {
            if (!actionA.IsRemFormatExtOrNull(RemFormatExtDefinitions.FormatExt6)
                || !actionB.IsRemFormatExtOrNull(RemFormatExtDefinitions.FormatExt6))
            {
                throw new NotSupportedException("This converter can only convert Extension6 data types.");
            }

            var xmlDocFinal = new XmlDocument();
            // Only actionA's private part is read; actionB takes part in the format check alone.
            actionA.ReadPrivateXmlFromPrivatePart(ref xmlDocFinal);

            return xmlDocFinal;
        }
    }
}
