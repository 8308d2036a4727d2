/*
 * Parameterless callback signature, named for reconnecting to the database.
 */
namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public delegate void ReconnectToDB();
}
