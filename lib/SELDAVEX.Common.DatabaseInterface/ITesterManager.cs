/*
 * Declares how the examiner list and the selected examiner are read and changed, and three events
 * whose listeners get the new list, the new selection or no argument, by the delegate types
 * declared beside this interface.
 */
using System.Collections.Generic;

namespace SELDAVEX.Common.DatabaseInterface
{
    /// <summary>
    /// The examiners of the current database kind and the one selected.
    /// </summary>
    public interface ITesterManager
    {
        IEnumerable<ITester> AvailebelTesters { get; }

        bool InitializationDone { get; set; }

        ITester SelectedTester { get; set; }

        event AvailableTesterChangedDelegate AvailebelTesterChanged;

        event SelectedTesterChangedDelegate SelectedTesterChanged;

        event InitializationDoneEventDelegate InitializationDoneEvent;

        void AddTester(ITester tester);

        void RemoveTester(ITester tester);

        ITester CreateTester(string initials, string key);

        ITester GetLastTester();

        void LoadLastTester();

        void Save();
    }
}
