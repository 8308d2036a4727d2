// Stand-in for the user logged in to Noah.
using SELDAVEX.Database.NoahDatabaseNext;

namespace NoahStandIn
{
    public class NoahUser : INoahXUser
    {
        public NoahUser(string initials)
        {
            Initials = initials;
        }

        public string Initials { get; }
    }
}
