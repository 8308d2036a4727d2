namespace ZALNERO.Common.MIA2
{
    /// <summary>
    /// A session record as the newer module interface sees it.
    /// </summary>
    public interface ISession
    {
        int Id { get; set; }

        void Load();

        void Save();

        void SaveNew(int clientId);

        int ExaminerId { get; set; }

        string CreateDate { get; set; }

        string UpdateDate { get; set; }

        string SessionName { get; set; }

        string SessionSettings { get; set; }

        string SessionDescription { get; set; }

        string RecordingSoftware { get; }
    }
}
