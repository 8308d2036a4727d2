/*
 * Builds one XML document from a pair of REM actions.
 */
using System.Xml;
using SoltaRia.Dto;

namespace SoltaRia.Data.Converters.Rem.LoadStrategy
{
    internal interface IRemDataLoad
    {
        XmlDocument Load(ActionDTO actionA, ActionDTO actionB);
    }
}
