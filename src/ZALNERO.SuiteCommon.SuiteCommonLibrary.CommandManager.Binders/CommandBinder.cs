/*
 * Base class that turns untyped ICommandBinder calls into typed ones. The public Bind and Unbind
 * cast the object source to T and forward it to abstract protected overloads, which subclasses
 * implement. SourceType reports T, which identifies the component type the binder handles.
 */
using System;
using System.ComponentModel;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.CommandManager.Binders
{
    public abstract class CommandBinder<T>: ICommandBinder where T : IComponent
    {
        #region public implementation

        public Type SourceType { get { return typeof(T); } }
        public void Bind(ICommand command, object source)
        {
            // A source of another type throws InvalidCastException here, before any subscription
            // happens.
            Bind(command, (T)source);
        }
        
        public void Unbind(ICommand command, object source)
        {
            Unbind(command, (T)source);
        }

        #endregion

        #region protected interface

        protected abstract void Bind(ICommand command, T source);
        protected abstract void Unbind(ICommand command, T source);

        #endregion

    }
}
