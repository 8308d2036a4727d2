using System;

namespace ZALNERO.REM.SettingsData.Annotations
{
    /// <summary>
    /// Code analysis annotation: the symbol is used without being referenced in code, so it is not
    /// reported as unused.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class UsedImplicitlyAttribute : Attribute
    {
    }
}
