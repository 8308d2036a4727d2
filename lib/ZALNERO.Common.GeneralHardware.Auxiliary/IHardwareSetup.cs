using System;
using System.Collections.Generic;
namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The hardware setup of an instrument.
    /// </summary>
    public interface IHardwareSetup
    {
        object this[string name] { get; set; }

        void Load();

        void Save();

        /// <summary>Gets the type of each setup value, by name.</summary>
        IDictionary<string, Type> ValueTypes { get; }
    }
}
