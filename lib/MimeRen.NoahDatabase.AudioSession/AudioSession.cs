using System.IO;
using System.Xml;
using SELDAVEX.Database.NoahDatabaseNext;

namespace MimeRen.NoahDatabase.AudioSession
{
    /// <summary>
    /// Noah's audiogram record (TAudioSession, 36128 bytes) that older Noah modules read. The suite
    /// keeps its session in the compressed document that follows the record, so the record is written
    /// with every field undefined.
    /// </summary>
    public class AudioSession
    {
        /// <summary>
        /// Size of the record.
        /// </summary>
        public const int Size = 36128;

        /// <summary>
        /// Whether insert phone curves are written as earphone (cup) curves.
        /// </summary>
        public static bool InsertAsCups { get; set; } = true;

        /// <summary>
        /// Takes the session document the record stands for.
        /// </summary>
        public void LoadFromXML(XmlDocument xmlDoc)
        {
            Document = xmlDoc;
        }

        public XmlDocument Document { get; private set; }

        /// <summary>
        /// Writes the record: Size bytes of undefined 16-bit fields.
        /// </summary>
        public void WriteToBlob(BinaryWriter bw)
        {
            for (int i = 0; i < Size / 2; i++)
            {
                bw.Write((short)NoahDefinitions.UndefInt);
            }
        }
    }
}
