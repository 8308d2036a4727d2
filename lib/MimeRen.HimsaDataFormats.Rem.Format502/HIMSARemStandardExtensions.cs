using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using HIMSA.RealEar.Format502;
using MimeRen.HimsaDataFormats.Rem.Format502.ProprietaryDataReaders;

namespace MimeRen.HimsaDataFormats.Rem.Format502
{
    /// <summary>
    /// Fills HIMSA's real-ear standard (format 502) from one ear's real-ear session document. The
    /// suite's real-ear results are kept whole in the standard's private part (PrivateREM, the ear's
    /// document as UTF-8); no curve is decoded into the standard's measurement elements.
    /// </summary>
    internal static class HIMSARemStandardExtensions
    {
        internal static void LoadFromRalviNor(this HIMSARemStandard standard, XmlDocument earDocument, EarSide earSide)
        {
            standard.PrivateREM = earDocument == null ? null : Encoding.UTF8.GetBytes(earDocument.OuterXml);
        }

        /// <summary>
        /// True when the standard holds data and serializes.
        /// </summary>
        internal static bool IsValid(this HIMSARemStandard standard, object log)
        {
            if (standard?.PrivateREM == null)
            {
                return false;
            }

            try
            {
                standard.ToByteArray();
                return true;
            }
            catch (System.InvalidOperationException)
            {
                return false;
            }
        }

        internal static byte[] ToByteArray(this HIMSARemStandard standard)
        {
            using (var stream = new MemoryStream())
            {
                new XmlSerializer(typeof(HIMSARemStandard)).Serialize(stream, standard);
                return stream.ToArray();
            }
        }
    }
}
