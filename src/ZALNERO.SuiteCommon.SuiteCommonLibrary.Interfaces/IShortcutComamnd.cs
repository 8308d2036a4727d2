/*
 * A named shortcut command that loads itself from and saves itself into XML elements.
 */
using System.Xml;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public interface IShortcutComamnd
    {
        string Name { get; }
        void LoadFromXml(XmlElement root);
        void SaveToXml(XmlElement parent);
    }
}
