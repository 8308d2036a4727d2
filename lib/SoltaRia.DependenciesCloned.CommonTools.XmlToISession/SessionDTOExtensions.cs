using System.Collections.Generic;
using System.Linq;
using SoltaRia.Dto;

namespace SoltaRia.DependenciesCloned.CommonTools.XmlToISession
{
    /// <summary>
    /// Builds the parts of a session read from a session document.
    /// </summary>
    internal static class SessionDTOExtensions
    {
        /// <summary>
        /// A new empty test appended to the session's tests.
        /// </summary>
        public static TestDTO GetTestInstance(SessionDTO session)
        {
            var test = new TestDTO();
            var tests = session.Tests?.ToList() ?? new List<TestDTO>();
            tests.Add(test);
            session.Tests = tests;
            return test;
        }
    }
}
