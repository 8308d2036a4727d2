/*
 * Declares a method-only attribute class named ExtensionAttribute with an empty constructor.
 */
using System;

namespace SoltaRia.Data.Himsa.Imp.Format100
{
#pragma warning disable 1591
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ExtensionAttribute : Attribute
    {
        public ExtensionAttribute()
        {
        }
    }
#pragma warning restore 1591
}
