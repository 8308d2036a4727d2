using System.Data;

namespace ZALNERO.Common.MIA
{
    /// <summary>
    /// A test record of the host's database: the test's name, settings and data bytes under a session.
    /// </summary>
    public interface ITest
    {
        int Id { get; set; }

        void Load();

        void Save();

        void SaveNew();

        void Delete();

        int SessionId { get; set; }

        byte[] TestData { get; set; }

        string TestSettings { get; set; }

        string TestName { get; set; }

        DataSet List();
    }
}
