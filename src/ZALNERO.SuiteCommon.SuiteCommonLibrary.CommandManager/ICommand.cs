/*
 * A disposable command exposing the handler that binders attach to UI events.
 */
using System;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.CommandManager
{
    public interface ICommand: IDisposable
    {
        EventHandler EventHandler { get; }
    }
}
