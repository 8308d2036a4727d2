using System.Collections.ObjectModel;

namespace ZALNERO.Common.PrintWizard
{
    /// <summary>
    /// The types of a print element, the default one first.
    /// </summary>
    public class PageElementTypeCollection : ReadOnlyCollection<PageElementType>
    {
        public PageElementTypeCollection(params PageElementType[] types)
            : base(types)
        {
        }
    }
}
