using System.IO;
using System.Xml;

namespace MimeRen.NoahDatabase.ERASession
{
    /// <summary>
    /// Noah's evoked response record, format 100: it holds no field (0 bytes), so the ABRIS session
    /// travels in the compressed document written after it.
    /// </summary>
    public class ERASession100_0
    {
        public void LoadFromXML(XmlDocument xmlDoc)
        {
        }

        /// <summary>
        /// Writes the record's (no) bytes.
        /// </summary>
        public void WriteToBlob(BinaryWriter bw)
        {
        }
    }
}
