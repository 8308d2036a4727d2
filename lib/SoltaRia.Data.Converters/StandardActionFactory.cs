using System;
using System.Xml;
using SoltaRia.Data.Himsa;
using SoltaRia.Dto;
using SoltaRia.Enums;
using SoltaRia.Helpers;

namespace SoltaRia.Data.Converters
{
    /// <summary>
    /// Builds the action a format strategy saves: the standard record as public data and the whole
    /// session document, compressed, as private data.
    /// </summary>
    internal static class StandardActionFactory
    {
        internal static ActionDTO Create(DataType dataType, short format, FormatExtModuleIdTypes formatExt, byte[] publicData, XmlDocument ralviNor, DateTime groupId, string defaultDescription)
        {
            return new ActionDTO(
                new DataTypeDTO((short)dataType, format, (short)formatExt),
                publicData,
                CompressXmlHelper.CompressXmlToBytes(ralviNor),
                groupId,
                ActionDescriptionFactory.GenerateDescription(ralviNor, defaultDescription));
        }
    }
}
