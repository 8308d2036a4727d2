using System.Data;

namespace ZALNERO.Common.MIA
{
    /// <summary>
    /// An instrument record of the host's database, found by hardware and group id when Id is 0.
    /// </summary>
    public interface IInstrument
    {
        int Id { get; set; }

        void Load();

        void Save();

        void SaveNew();

        int HardwareId { get; set; }

        int GroupId { get; set; }

        string InstrumentName { get; set; }

        int FirmId { get; set; }

        int Comport { get; set; }

        int BaudRate { get; set; }

        bool Usb { get; set; }

        DataSet List();
    }
}
