// Stand-in for HIMSA's Noah IMC module-server library (IMC2 data definitions), which no registry serves:
// only the members the IMC server wrapper uses, written from its calls.
using System.Collections.Generic;

namespace Himsa.IMC2.DataDefinitions
{
    /// <summary>
    /// A message from the server to the client: a curve, the end of a step, or a heartbeat.
    /// </summary>
    [System.Serializable]
    public class DataReady
    {
        public IEnumerable<MeasurementPoint> Data { get; set; }

        public DataReadyType Status { get; set; }

        public string StatusText { get; set; }

        public TSide Side { get; set; }
    }
}
