/*
 * Untyped contract for attaching and detaching a command to a UI source of the type SourceType
 * names.
 */
using System;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.CommandManager.Binders
{
    public interface ICommandBinder
    {
        Type SourceType { get; }
        void Bind(ICommand command, object source);
        void Unbind(ICommand command, object source);

    }
}
