namespace SELDAVEX.Database.NoahDatabaseNext
{
    /// <summary>
    /// What the Noah host offers a module: its current client, session and user, and new actions.
    /// </summary>
    public interface INoahXModuleInterface
    {
        INoahXClient CurrentClient { get; }

        INoahXSession CurrentSession { get; }

        INoahXUser CurrentUser { get; }

        /// <summary>Raised when an action is added to, changed in or removed from a session.</summary>
        event INoahXModuleInterface_ActionListChangedEventHandler ActionListChanged;

        INoahXAction CreateAction();

        /// <summary>A data type of the code, format and format extension.</summary>
        INoahXDataType CreateDataType(short code, short format, short formatExt);

        /// <summary>The data types of the code in each of the formats (for a filter).</summary>
        System.Collections.Generic.IEnumerable<INoahXDataType> CreateDataTypes(DataType code, params short[] formats);
    }
}
