using System.Xml;

namespace SELDAVEX.Common.DatabaseInterface
{
    /// <summary>
    /// Made available by a module to read back the settings it keeps for an examiner.
    /// </summary>
    public interface ITesterSettingsCreator
    {
        ITesterSettings CreateTesterSettings(XmlElement element);
    }
}
