using System.Xml;

namespace SELDAVEX.Common.DatabaseInterface
{
    /// <summary>
    /// One set of a module's settings kept for an examiner.
    /// </summary>
    public interface ITesterSettings
    {
        string Id { get; }

        /// <summary>Writes the settings into the given element (read back by the module's settings creator).</summary>
        void Save(XmlElement element);
    }
}
