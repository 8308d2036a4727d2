/*
 * Parameterless callback signature, named for disconnecting from the database.
 */
namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public delegate void DisconnectFromDB();
}
