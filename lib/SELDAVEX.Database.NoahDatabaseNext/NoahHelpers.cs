using System;
using System.Linq;

namespace SELDAVEX.Database.NoahDatabaseNext
{
    /// <summary>
    /// Reading what Noah passes a module it starts.
    /// </summary>
    public static class NoahHelpers
    {
        /// <summary>
        /// The id of the action Noah opens the module with: the first argument of the command line
        /// that is a whole number; 0 when there is none.
        /// </summary>
        public static int GetNoahActionIdFromCommandLineArguments(string commandLine)
        {
            foreach (string argument in (commandLine ?? string.Empty).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries).Skip(1))
            {
                if (int.TryParse(argument.Trim('"'), out int actionId))
                {
                    return actionId;
                }
            }

            return 0;
        }

        /// <summary>
        /// The action id a window message carries in its parameter (how a second start of the
        /// suite hands Noah's action to the running one).
        /// </summary>
        public static int ToNoahUniqueActionId(this IntPtr messageParameter)
        {
            return (int)messageParameter.ToInt64();
        }
    }
}
