using System;
using System.Xml;
using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.NoahDatabaseNext;

namespace MimeRen
{
    /// <summary>
    /// Writes a session document as a Noah action in one format (one ear's, or both ears' for
    /// Binaural).
    /// </summary>
    internal interface IActionFormatStrategy
    {
        /// <summary>A new action for the ear; null when the document holds nothing for it.</summary>
        INoahXAction Save(XmlDocument ralviNor, EarSideId earSideId, DateTime groupId);

        void Update(INoahXAction action, XmlDocument ralviNor, EarSideId earSideId);

        INoahXAction SaveReport(XmlDocument ralviNor, DateTime groupId);

        void UpdateReport(INoahXAction action, XmlDocument ralviNor);
    }
}
