using System.Xml;
using SELDAVEX.Database.NoahDatabaseNext;

namespace MimeRen
{
    /// <summary>
    /// Reads the session document of a real-ear measurement stored as one action per ear (actionB may
    /// be null).
    /// </summary>
    internal interface IRemDataLoad
    {
        XmlDocument Load(INoahXAction actionA, INoahXAction actionB);
    }
}
