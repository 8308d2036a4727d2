using System.Linq;
using System.Xml;
using SoltaRia.Dto;
using SoltaRia.Helpers;
using Syrora.HimsaConverters.Core.Data;

namespace SoltaRia.Data.Converters.Extensions
{
    /// <summary>
    /// Reading the session document an action carries, and asking Noah for another format of it.
    /// </summary>
    internal static class ActionDtoDataExtensions
    {
        /// <summary>
        /// A copy of the action whose data type and public data Noah converted to the format; the
        /// other fields and the conversion hook are kept; null when Noah cannot convert it. Throws when
        /// the action has no hook.
        /// </summary>
        internal static ActionDTO ConvertTo(this ActionDTO action, short format)
        {
            var request = new ActionConversionDto(action.ActionId, action.DataType.Code, action.DataType.Format, action.DataType.FormatExt, action.PublicData);
            ActionConversionDto converted = action.Convert(request, format);
            if (converted == null)
            {
                return null;
            }

            return new ActionDTO(
                action.NoahModuleId,
                action.ActionId,
                action.ActionGuid,
                new DataTypeDTO(converted.Code, converted.Format, converted.FormatExt),
                converted.PublicData,
                action.PrivateData,
                action.CreateDate,
                action.ActionGroup,
                action.LastModifyDate,
                action.Description)
            { Convert = action.Convert };
        }

        /// <summary>
        /// The session document compressed into the public data after a standard record of the given
        /// size; empty when none is stored.
        /// </summary>
        internal static string ReadPrivateXmlFromPublicPartCompress(this ActionDTO action, int offset)
        {
            return CommonConverterTools.DecompressXml(action?.PublicData, offset);
        }

        /// <summary>
        /// The session document zipped into the public data after a standard record of the given size
        /// (the oldest modules' layout); empty when none is stored.
        /// </summary>
        internal static string ReadPrivateXmlFromPublicPartZip(this ActionDTO action, int offset)
        {
            byte[] data = action?.PublicData;
            if (data == null || data.Length <= offset)
            {
                return string.Empty;
            }

            return ZipWrapper.UnZip(data.Skip(offset).ToArray());
        }

        /// <summary>
        /// Loads the session document compressed into the private data; false when the action has
        /// none.
        /// </summary>
        internal static bool ReadPrivateXmlFromPrivatePart(this ActionDTO action, ref XmlDocument xml)
        {
            string text = CommonConverterTools.DecompressXml(action?.PrivateData, 0);
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            xml = xml ?? new XmlDocument();
            xml.LoadXml(text);
            return true;
        }
    }
}
