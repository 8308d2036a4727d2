/*
 * Turns an XML document into one action for a given ear side and group time.
 */
using System.Xml;
using SoltaRia.Dto;
using SoltaRia.DependenciesCloned.CommonDb;

namespace SoltaRia.Data.Converters
{
    internal interface IActionFormatStrategy
    {
        ActionDTO Save(XmlDocument ralviNor, EarSideId earSideId, System.DateTime groupId);
    }
}
