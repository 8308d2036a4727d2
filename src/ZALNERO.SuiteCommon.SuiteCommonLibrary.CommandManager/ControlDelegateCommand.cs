/*
 * A command that only holds an EventHandler; Dispose sets it to null and so drops the reference to
 * the wrapped handler and whatever it captured.
 */
using System;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.CommandManager
{
    public class ControlDelegateCommand : ICommand
    {
        public EventHandler EventHandler { get; private set; }
        public ControlDelegateCommand(EventHandler eventHandler) { EventHandler = eventHandler; }
        public void Dispose()                                    { EventHandler = null; }
    }
}
