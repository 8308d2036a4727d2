using System;

namespace ZALNERO.Common.Annotations
{
    /// <summary>
    /// Marks a parameter, field, property or return value that must never be null (for code analysis).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Delegate | AttributeTargets.Field | AttributeTargets.Event)]
    public sealed class NotNullAttribute : Attribute
    {
    }
}
