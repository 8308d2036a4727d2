/*
 * Keeps one command per component and hooks it into that component through a binder chosen by the
 * component's type. Bind gets the command from the CommandFactory, unhooks any earlier command for
 * the component, records the new one and lets the binder attach it; Unbind reverses this. Dispose
 * unhooks and disposes every stored command and then sets both collections to null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.CommandManager.Binders;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.CommandManager
{
    public class CommandManager : Component
    {
        /// <summary>
        /// Holds at most one entry per component, because Bind removes an existing entry before
        /// adding the new one.
        /// </summary>
        private Dictionary<IComponent, ICommand> CommandBindings { get; set; }
        public  IList<ICommandBinder>            Binders         { get; private set; }
        public  CommandFactory CommandFactory { get; private set; }

        public CommandManager(CommandFactory commandFactory)
        {
            CommandBindings = new Dictionary<IComponent, ICommand>();
            // For each type level, the first binder in this list whose SourceType matches exactly
            // is used. Binders added later to this public list take part in lookup too.
            Binders = new List<ICommandBinder>()
                      {
                              new ComboBoxCommandBinder(),
                              new ControlCommandBinder(),
                              new MenuItemCommandBinder()
                      };

            this.CommandFactory = commandFactory;
        }

        public CommandManager Bind(IComponent component, EventHandler eventHandler)
        {
            var command = CommandFactory.CreateCommand(component, eventHandler);
            return this.Bind(component, command);
        }

        private CommandManager Bind(IComponent component, ICommand command)
        {
            // On a repeat Bind the previous command is unhooked and replaced by the new one.
            if (CommandBindings.ContainsKey(component))
            {
                Unbind(component);
            }
            CommandBindings.Add(component, command);

            // FindBinder throws when no binder matches the component's type or any of its base
            // types.
            FindBinder(component).Bind(command, component);
            return this;
        }

        public CommandManager Unbind(IComponent component)
        {
            // Unbinding a component that was never bound changes nothing and still returns the
            // manager for chaining.
            if (!CommandBindings.ContainsKey(component))
            {
                return this;
            }

            Unbind(CommandBindings[component], component);
            CommandBindings.Remove(component);
            return this;
        }

        private CommandManager Unbind(ICommand command, IComponent component)
        {
            FindBinder(component).Unbind(command, component);
            return this;
        }

        protected ICommandBinder FindBinder(IComponent component)
        {
            var binder = GetBinderFor(component);
            if (binder == null) throw new Exception(string.Format("No binding found for component of type {0}", component.GetType().Name));

            return binder;
        }

        private ICommandBinder GetBinderFor(IComponent component)
        {
            var type = component.GetType();
            // Walks up the type hierarchy. For example, for a class derived from Button with no
            // exact match, the search moves on to Button, then ButtonBase, then Control, and so
            // on, until a SourceType matches or the null BaseType above Object ends the loop.
            while (type != null)
            {
                var binder = Binders.FirstOrDefault(x => x.SourceType == type);
                if (binder != null)
                {
                    return binder;
                }
                type = type.BaseType;
            }
            return null;
        }

        #region Overrides of Component

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var commandBinding in CommandBindings)
                {
                    // Uses the private overload, which leaves the dictionary unchanged during the
                    // enumeration. Each command is unhooked before Dispose clears its handler.
                    Unbind(commandBinding.Value, commandBinding.Key);
                    commandBinding.Value.Dispose();
                }

                CommandBindings.Clear();
                CommandBindings = null;

                Binders.Clear();
                Binders = null;
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
