using System;
using SELDAVEX.Common.DatabaseInterface;

namespace ZALNERO.Common.PrintWizard.GeneralPrintElements
{
    /// <summary>
    /// The general print elements (text, session dates, hardware names) as the print wizard
    /// lists and creates them.
    /// </summary>
    public class GeneralPrintElementList : IPrintableList
    {
        /// <summary>The sessions to print, grouped by module; set by the wizard.</summary>
        public ISession[] SortedSessions { get; set; }

        public Category Category
        {
            get { return Category.General; }
        }

        public Type[] Printables
        {
            get { return new[] { typeof(Text), typeof(SessionDate), typeof(HardwareName) }; }
        }

        public IPrintable Create(Type type, bool doNotInitializeUnnessarely)
        {
            if (type == typeof(Text))
            {
                return new Text();
            }

            if (type == typeof(SessionDate))
            {
                return doNotInitializeUnnessarely ? new SessionDate() : new SessionDate(SortedSessions);
            }

            if (type == typeof(HardwareName))
            {
                return doNotInitializeUnnessarely ? new HardwareName() : new HardwareName(SortedSessions);
            }

            return null;
        }
    }
}
