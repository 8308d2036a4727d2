/*
 * Wraps an event handler in a ControlDelegateCommand. For controls and menu items, the wrapper
 * first writes an Info log entry with the sender's Name and then runs the handler. The log and
 * format string are fixed when the factory is built, and CreateCommand picks the wrapper from the
 * component's runtime type.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Logging;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.CommandManager
{
    public class CommandFactory
    {
        public CommandFactory(ILog log, string formatString)
        {
            // A null log falls back to whatever LogManager.GetLog returns at this moment; that is
            // the no-op log until LogInitializer replaces GetLog.
            Log          = log ?? SuiteCommonLibrary.Logging.LogManager.GetLog();
            FormatString = formatString;
        }

        public ILog   Log          { get; private set; }
        public string FormatString { get; private set; }

        public ICommand CreateCommand(IComponent component, System.EventHandler originalEventHandler)
        {
            // The type test is made on the component, but the logged Name is read from the event's
            // sender, cast to Control.
            if (component is Control)
                return new ControlDelegateCommand((sender, args) =>
                                                  {
                                                      Log.Info(FormatString, ((Control) sender).Name);
                                                      originalEventHandler(sender, args);
                                                  });

            // ToolStripMenuItem does not derive from Control, so it needs its own branch to reach
            // its Name.
            if (component is ToolStripMenuItem)
                return new ControlDelegateCommand((sender, args) =>
                                                  {
                                                      Log.Info(FormatString, ((ToolStripMenuItem) sender).Name);
                                                      originalEventHandler(sender, args);
                                                  });

            // Any other component gets the handler wrapped as is, with no log entry.
            return new ControlDelegateCommand(originalEventHandler.Invoke);
        }
    }
}
