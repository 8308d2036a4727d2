// Stand-in for the OtoAccess host program's database (MIA): An instrument record, found by hardware and group id when Id is 0. Not the real host's code;
// written from the calls the module proxy makes.
using System.Data;

namespace OtoAccessStandIn
{
    /// <summary>
    /// An instrument record, found by hardware and group id when Id is 0.
    /// </summary>
    internal class InstrumentRecord : OtoAccessRecord, ZALNERO.Common.MIA.IInstrument
    {
        private static readonly string[] Columns = { "fld_hardware_id", "fld_group_id", "fld_instrumentname", "fld_firm_id", "fld_comport", "fld_baudrate", "fld_usb" };

        public InstrumentRecord(DataSet store)
            : base(store, "instrument", Columns, "fld_hardware_id", "fld_group_id")
        {
        }

        public int HardwareId
        {
            get { return Get<int>("fld_hardware_id"); }
            set { Set("fld_hardware_id", value); }
        }

        public int GroupId
        {
            get { return Get<int>("fld_group_id"); }
            set { Set("fld_group_id", value); }
        }

        public string InstrumentName
        {
            get { return Get<string>("fld_instrumentname"); }
            set { Set("fld_instrumentname", value); }
        }

        public int FirmId
        {
            get { return Get<int>("fld_firm_id"); }
            set { Set("fld_firm_id", value); }
        }

        public int Comport
        {
            get { return Get<int>("fld_comport"); }
            set { Set("fld_comport", value); }
        }

        public int BaudRate
        {
            get { return Get<int>("fld_baudrate"); }
            set { Set("fld_baudrate", value); }
        }

        public bool Usb
        {
            get { return Get<bool>("fld_usb"); }
            set { Set("fld_usb", value); }
        }
    }
}
