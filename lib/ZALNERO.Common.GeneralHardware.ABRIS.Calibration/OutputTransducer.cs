namespace ZALNERO.Common.GeneralHardware.ABRIS.Calibration
{
    /// <summary>
    /// The outputs of ABRIS tests.
    /// </summary>
    public enum OutputTransducer
    {
        /// <summary>Head Set Shure3 A.</summary>
        HeadSetShure3A,

        /// <summary>Head Set Shure3 B.</summary>
        HeadSetShure3B,

        /// <summary>IW.</summary>
        IW,

        /// <summary>None.</summary>
        None,

        /// <summary>Probe Ipsi.</summary>
        ProbeIpsi,

        /// <summary>Tip Mic Philips Tdh.</summary>
        TipMicPhilipsTdh
    }
}
