namespace SELDAVEX.Database.NoahDatabaseNext.Interfaces
{
    /// <summary>
    /// A data type a module registers that it reads or writes: format and data type code.
    /// </summary>
    public interface IModuleRegistrationDataType
    {
        int Format { get; }

        int Code { get; }
    }
}
