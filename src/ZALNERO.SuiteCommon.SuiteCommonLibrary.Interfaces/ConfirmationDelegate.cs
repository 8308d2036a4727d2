/*
 * Signature of ISuiteLogic.UnsavedDataOverwriteConfirmation, passing a module name and an action
 * to invoke for overwriting.
 */
using System;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public delegate void ConfirmationDelegate(string moduleName, Action overwriteAction);
}
