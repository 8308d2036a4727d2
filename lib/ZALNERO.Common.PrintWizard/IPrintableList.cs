using System;

namespace ZALNERO.Common.PrintWizard
{
    /// <summary>
    /// A module's set of print elements. The wizard finds every class implementing it, gives it
    /// the sessions to print (through its CurrentSessions, SortedSessions and Database
    /// properties, where it has them) and asks it to create the elements a template names.
    /// </summary>
    public interface IPrintableList
    {
        Category Category { get; }

        /// <summary>The element types this list creates.</summary>
        Type[] Printables { get; }

        /// <summary>
        /// A new element of <paramref name="type"/>; without session data when
        /// <paramref name="doNotInitializeUnnessarely"/> is set; null for a type it does not know.
        /// </summary>
        IPrintable Create(Type type, bool doNotInitializeUnnessarely);
    }
}
