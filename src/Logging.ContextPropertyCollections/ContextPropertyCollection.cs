/*
 * Holds a fixed sequence of name/value string pairs for log context, keeping the caller's sequence
 * object as given rather than copying it.
 */
using System;
using System.Collections.Generic;

namespace Logging.ContextPropertyCollections
{
    internal class ContextPropertyCollection : IContextPropertyCollection
    {
        public IEnumerable<Tuple<string, string>> ContextProperties { get; }

        public ContextPropertyCollection(IEnumerable<Tuple<string, string>> contextProperties)
        {
            ContextProperties = contextProperties;
        }
    }
}
