namespace ZALNERO.Common.MIA
{
    /// <summary>
    /// A session group record of the host's database: the sessions of one client on one day.
    /// </summary>
    public interface ISessionGroup
    {
        int Id { get; set; }

        void Load();

        void Save();

        void SaveNew();

        string CreateDate { get; set; }

        string UpdateDate { get; set; }

        string Description { get; set; }
    }
}
