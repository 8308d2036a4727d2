using System;

namespace ZALNERO.Common.DatabaseInterface
{
    /// <summary>
    /// A user of the database by name and initials.
    /// </summary>
    [Serializable]
    public class User : IUser
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Initials { get; set; }
    }
}
