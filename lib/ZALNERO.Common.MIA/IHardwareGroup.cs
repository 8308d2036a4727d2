namespace ZALNERO.Common.MIA
{
    /// <summary>
    /// A hardware group (module) record of the host's database, found by its group name when Id is 0.
    /// </summary>
    public interface IHardwareGroup
    {
        int Id { get; set; }

        void Load();

        void Save();

        void SaveNew();

        string GroupName { get; set; }

        bool IsVisible { get; set; }

        int FileId { get; set; }
    }
}
