namespace ZALNERO.Common.DatabaseInterface
{
    /// <summary>
    /// A user of the database (the examiner who made a session).
    /// </summary>
    public interface IUser
    {
        string FirstName { get; }

        string LastName { get; }

        string Initials { get; }
    }
}
