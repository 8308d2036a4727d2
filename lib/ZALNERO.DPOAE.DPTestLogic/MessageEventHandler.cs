using System;

namespace ZALNERO.DPOAE.DPTestLogic
{
    /// <summary>
    /// A message for the user from the module's logic: what it concerns, the text, its priority
    /// (0 information) and the exception behind it, if any.
    /// </summary>
    public delegate void MessageEventHandler(object content, string message, int priority, Exception exception);
}
