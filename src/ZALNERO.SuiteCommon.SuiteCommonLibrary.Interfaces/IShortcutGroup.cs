/*
 * A named shortcut group with XML loading; unlike IShortcutComamnd, its SaveToXml returns an
 * XmlElement.
 */
using System.Xml;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public interface IShortcutGroup
    {
        bool IsCommon { get; }
        string Name { get; }
        void LoadFromXml(XmlElement root);
        XmlElement SaveToXml(XmlElement parrent);
    }
}
