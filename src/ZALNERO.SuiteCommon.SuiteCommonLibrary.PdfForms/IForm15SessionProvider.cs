/*
 * Returns Form15 sessions grouped by their SessionType in a dictionary.
 */
using System.Collections.Generic;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.PdfForms
{
    public interface IForm15SessionProvider
    {
        IDictionary<Form15Session.SessionType, IEnumerable<Form15Session>> GetSessions();
    }
}
