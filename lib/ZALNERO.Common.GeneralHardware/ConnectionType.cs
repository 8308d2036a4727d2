namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// How an instrument is connected. The Titan driver reports <see cref="None"/>,
    /// <see cref="Usb"/> (also for its simulation) and <see cref="Bluetooth"/>; the other values
    /// are the connections of other instruments the suite's modules test for. Names that mean the
    /// same connection share its value.
    /// </summary>
    public enum ConnectionType
    {

        /// <summary>No connection set yet (the same as <see cref="None"/>).</summary>
        NotSet = None,
        /// <summary>Not connected.</summary>
        None = 0,

        /// <summary>No connection defined (the same as <see cref="None"/>).</summary>
        NotDefined = None,

        /// <summary>Unknown connection (the same as <see cref="None"/>).</summary>
        Unknown = None,

        /// <summary>By USB.</summary>
        Usb = 1,

        /// <summary>By USB (the same as <see cref="Usb"/>).</summary>
        USB = Usb,

        /// <summary>By USB from the PC (the same as <see cref="Usb"/>).</summary>
        PCUSB = Usb,

        /// <summary>A USB device (the same as <see cref="Usb"/>).</summary>
        UsbDevice = Usb,

        /// <summary>By Bluetooth.</summary>
        Bluetooth = 2,

        /// <summary>A simulated instrument of the kind that reports itself as such.</summary>
        Simulation = 3,

        /// <summary>The same as <see cref="Simulation"/>.</summary>
        Simulated = Simulation,

        /// <summary>The same as <see cref="Simulation"/>.</summary>
        Simulator = Simulation,

        /// <summary>A demonstration instrument (the same as <see cref="Simulation"/>).</summary>
        DEMO = Simulation,

        /// <summary>The same as <see cref="Serial"/>.</summary>
        SerialPort = Serial,

        /// <summary>By a serial port.</summary>
        Serial = 4,

        /// <summary>Through a debugger connection.</summary>
        Debugger = 5,

        /// <summary>An instrument in test mode.</summary>
        TestMode = 6,

        /// <summary>A placeholder connection without an instrument.</summary>
        DummyConnection = 7,

        /// <summary>Data on a local USB disk instead of an instrument.</summary>
        LocalUsbDisk = 8,

        /// <summary>The instrument was removed.</summary>
        Removed = 9,
    }
}
