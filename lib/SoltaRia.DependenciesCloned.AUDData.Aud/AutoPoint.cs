using System.Globalization;
using System.Xml.Linq;

namespace SoltaRia.DependenciesCloned.AUDData.Aud
{
    /// <summary>
    /// A threshold found by an automatic test, written as an AutoPoint element.
    /// </summary>
    internal class AutoPoint : TonePoint
    {
        public AutoPoint(XElement element, CultureInfo culture)
            : base(element, culture)
        {
        }

        protected override string ElementName
        {
            get { return "AutoPoint"; }
        }
    }
}
