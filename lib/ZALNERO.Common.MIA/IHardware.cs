namespace ZALNERO.Common.MIA
{
    /// <summary>
    /// A hardware record of the host's database, found by its instrument name when Id is 0.
    /// </summary>
    public interface IHardware
    {
        int Id { get; set; }

        void Load();

        void Save();

        void SaveNew();

        string InstrumentName { get; set; }

        bool IsVisible { get; set; }
    }
}
