namespace ZALNERO.Common.GeneralHardware.Common
{
    /// <summary>
    /// The outputs of an instrument.
    /// </summary>
    public enum OutputTransducer
    {
        /// <summary>Click Monitor Transducer.</summary>
        ClickMonitorTransducer,

        /// <summary>Contra Phone.</summary>
        ContraPhone,

        /// <summary>Head Set Shure3 A.</summary>
        HeadSetShure3A,

        /// <summary>Head Set Shure3 B.</summary>
        HeadSetShure3B,

        /// <summary>Insert0.</summary>
        Insert0,

        /// <summary>Insert1.</summary>
        Insert1,

        /// <summary>Iow Probe.</summary>
        IowProbe,

        /// <summary>Phone.</summary>
        Phone,

        /// <summary>Probe Contra.</summary>
        ProbeContra,

        /// <summary>Probe Ipsi.</summary>
        ProbeIpsi,

        /// <summary>Probe Ipsi Magnitude.</summary>
        ProbeIpsiMagnitude,

        /// <summary>Tip Mic Philips Tdh.</summary>
        TipMicPhilipsTdh,

        /// <summary>Undefined.</summary>
        Undefined
    }
}
