// Stand-in for the OtoAccess host program's database (MIA): A hardware record, found by its instrument name when Id is 0. Not the real host's code;
// written from the calls the module proxy makes.
using System.Data;

namespace OtoAccessStandIn
{
    /// <summary>
    /// A hardware record, found by its instrument name when Id is 0.
    /// </summary>
    internal class HardwareRecord : OtoAccessRecord, ZALNERO.Common.MIA.IHardware
    {
        private static readonly string[] Columns = { "fld_instrumentname", "fld_isvisible" };

        public HardwareRecord(DataSet store)
            : base(store, "hardware", Columns, "fld_instrumentname")
        {
        }

        public string InstrumentName
        {
            get { return Get<string>("fld_instrumentname"); }
            set { Set("fld_instrumentname", value); }
        }

        public bool IsVisible
        {
            get { return Get<bool>("fld_isvisible"); }
            set { Set("fld_isvisible", value); }
        }
    }
}
