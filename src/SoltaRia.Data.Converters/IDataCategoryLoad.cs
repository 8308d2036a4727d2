using System.Xml;
using SoltaRia.Dto;

namespace SoltaRia.Data.Converters
{
    // Misnomer as this handles 2 actions deserialized as 1 XmlDocument at most.
    internal interface IDataCategoryLoad
    {
        /// <summary>
        /// actionB defaults to null, so a single action can be loaded on its own.
        /// </summary>
        XmlDocument Load(ActionDTO actionA, ActionDTO actionB = null);
    }
}
