/*
 * Exposes a sequence of name/value string pairs attached to log entries.
 */
using System;
using System.Collections.Generic;

namespace Logging.ContextPropertyCollections
{
    internal interface IContextPropertyCollection
    {
        IEnumerable<Tuple<string, string>> ContextProperties { get; }
    }
}
