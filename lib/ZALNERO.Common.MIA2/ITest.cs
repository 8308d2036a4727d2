namespace ZALNERO.Common.MIA2
{
    /// <summary>
    /// A test record as the newer module interface sees it.
    /// </summary>
    public interface ITest
    {
        int Id { get; set; }

        void Load();

        void Save();

        void SaveNew();

        int SessionId { get; set; }

        byte[] TestData { get; set; }

        string TestSettings { get; set; }

        string TestName { get; set; }

        int[] List();
    }
}
