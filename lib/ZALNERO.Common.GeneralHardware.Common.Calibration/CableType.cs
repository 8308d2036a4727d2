namespace ZALNERO.Common.GeneralHardware.Common.Calibration
{
    /// <summary>
    /// The cables that can be connected.
    /// </summary>
    public enum CableType
    {
        /// <summary>Contra Cable Type Used.</summary>
        ContraCableTypeUsed,

        /// <summary>Headset Cable Type Used.</summary>
        HeadsetCableTypeUsed,

        /// <summary>Help Cable.</summary>
        HelpCable,

        /// <summary>No Cable Connected.</summary>
        NoCableConnected,

        /// <summary>Austdiop Box Cable left.</summary>
        Austdiop_Box_Cable_left,

        /// <summary>Austdiop Box Cable right.</summary>
        Austdiop_Box_Cable_right,

        /// <summary>None.</summary>
        None,

        /// <summary>Two Digital Output Box External Digital.</summary>
        TwoDigitalOutputBox_External_Digital,

        /// <summary>Unknown.</summary>
        Unknown
    }
}
