using System.Collections.Generic;
using System.Xml.Linq;

namespace SoltaRia.DependenciesCloned.AUDData.Aud.DataHelper.XmlWrapping
{
    /// <summary>
    /// The elements a path selects, in document order.
    /// </summary>
    internal class XmlNodeList : List<XElement>
    {
        public XmlNodeList(IEnumerable<XElement> elements)
            : base(elements)
        {
        }
    }
}
