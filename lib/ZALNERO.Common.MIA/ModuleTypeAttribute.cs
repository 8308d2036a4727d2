using System;

namespace ZALNERO.Common.MIA
{
    /// <summary>
    /// Marks a class as a module the host may load, with the product facts the host shows and the
    /// priority it orders its modules by.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ModuleTypeAttribute : Attribute
    {
        public string Product { get; set; }

        public string Manufacturer { get; set; }

        public string FrameworkVersion { get; set; }

        public int Priority { get; set; }

        public string Version { get; set; }
    }
}
