using SELDAVEX.Common.DatabaseInterface;

namespace SELDAVEX.Database.NoahDatabaseNext
{
    /// <summary>
    /// The user logged in to Noah, named by the initials Noah knows them by.
    /// </summary>
    public class NoahExaminer : EternalMarshalByRefObject, IExaminer
    {
        private readonly INoahXUser user;

        public NoahExaminer(INoahXUser user)
        {
            this.user = user;
        }

        public string Name
        {
            get { return user?.Initials ?? string.Empty; }
        }
    }
}
