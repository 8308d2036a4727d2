/*
 * Contract for a function that turns an object of type T into an identifying string.
 */
using System;

namespace Logging.LogEntryIdentifiers
{
    internal interface ILogEntryIdentifier<T>
    {
        Func<T, string> Create { get; }
    }
}
