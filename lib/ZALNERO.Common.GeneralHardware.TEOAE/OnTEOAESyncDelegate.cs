using System.Collections.Generic;

namespace ZALNERO.Common.GeneralHardware.TEOAE
{
    /// <summary>
    /// Delivers a TEOAE test read from the instrument: its ear, settings, bulk data, end result and bands.
    /// </summary>
    public delegate void OnTEOAESyncDelegate(Ear earSide, SettingData settings, BulkData bulkData, EndTestData endTestData, List<BandData> bands);
}
