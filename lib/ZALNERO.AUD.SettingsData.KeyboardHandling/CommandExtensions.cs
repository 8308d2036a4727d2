using System.Xml;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.AUD.SettingsData.KeyboardHandling
{
    /// <summary>
    /// Writes a command the way Command(XmlElement) reads it back.
    /// </summary>
    public static class CommandExtensions
    {
        /// <summary>
        /// Appends a Command element (its id as attribute "id", each option id as an Iterator
        /// element) to the key's element.
        /// </summary>
        public static void SaveTo(this Command command, XmlElement nodeKey)
        {
            XmlElement nodeCommand = XmlHelper.AddElement(nodeKey, "Command");
            XmlHelper.AddAttribute(nodeCommand, "id", command.Id.ToString());
            foreach (var iterator in command.Iterators)
            {
                XmlHelper.AddElement(nodeCommand, "Iterator", iterator.ToString());
            }
        }
    }
}
