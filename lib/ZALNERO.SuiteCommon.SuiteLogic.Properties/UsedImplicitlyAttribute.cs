using System;

namespace ZALNERO.SuiteCommon.SuiteLogic.Properties
{
    /// <summary>
    /// Marks a symbol that is used without a visible reference (through reflection or binding), so
    /// code analysis does not report it as unused.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class UsedImplicitlyAttribute : Attribute
    {
    }
}
