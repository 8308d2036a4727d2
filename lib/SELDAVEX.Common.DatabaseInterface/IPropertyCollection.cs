using System;
using System.Collections.Generic;

namespace SELDAVEX.Common.DatabaseInterface
{
    /// <summary>
    /// Named extra properties of a database object.
    /// </summary>
    public interface IPropertyCollection
    {
        IEnumerable<string> PropertyNames { get; }

        bool PropertyExists(string propertyName);

        Type GetPropertyType(string propertyName);

        object this[string propertyName] { get; set; }
    }
}
