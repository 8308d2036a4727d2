/*
 * Merges several context property collections into one by concatenating their pairs in provider
 * order.
 */
using System.Collections.Generic;
using System.Linq;

namespace Logging.ContextPropertyCollections
{
    internal class MasterContextPropertyCollection : IContextPropertyCollection
    {
        public MasterContextPropertyCollection(IEnumerable<IContextPropertyCollection> contextPropertyProviders)
        {
            // SelectMany is enumerated once here into a new list, so the merged pairs are a
            // snapshot; duplicate names from different providers are all kept, and a null provider
            // sequence throws.
            ContextProperties = new List<System.Tuple<string, string>>(contextPropertyProviders.SelectMany(provider => provider.ContextProperties));
        }

        public IEnumerable<System.Tuple<string, string>> ContextProperties { get; }
    }
}
