using System;

namespace ZALNERO.SuiteCommon.SuiteLogic.Annotations
{
    /// <summary>
    /// Marks the method that raises PropertyChanged for the property name it is given.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
    }
}
