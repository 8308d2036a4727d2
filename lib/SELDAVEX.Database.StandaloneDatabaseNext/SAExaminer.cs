using SELDAVEX.Common.DatabaseInterface;

namespace SELDAVEX.Database.StandaloneDatabaseNext
{
    /// <summary>
    /// The examiner of the standalone database: the user signed in to the computer.
    /// </summary>
    public class SAExaminer : EternalMarshalByRefObject, IExaminer
    {
        public SAExaminer(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
