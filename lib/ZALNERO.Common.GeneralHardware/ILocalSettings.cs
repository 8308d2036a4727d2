using System.Xml;

namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// The local settings of an instrument.
    /// </summary>
    public interface ILocalSettings
    {
        XmlElement Root { get; }

        void Reload();

        void Save();

        void Export(XmlElement rootElement);
    }
}
