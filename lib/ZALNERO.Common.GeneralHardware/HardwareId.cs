namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// The kinds of instrument the suites know.
    /// </summary>
    public enum HardwareId
    {
        /// <summary>Not known.</summary>
        NotDefined,

        /// <summary>AA222v2.</summary>
        AA222v2,

        /// <summary>AD226v2.</summary>
        AD226v2,

        /// <summary>AD229.</summary>
        AD229,

        /// <summary>AD629V2.</summary>
        AD629V2,

        /// <summary>AM218.</summary>
        AM218,

        /// <summary>AM256.</summary>
        AM256,

        /// <summary>AS01.</summary>
        AS01,

        /// <summary>AS08.</summary>
        AS08,

        /// <summary>Aa1200Usb.</summary>
        Aa1200Usb,

        /// <summary>Aa222Usb.</summary>
        Aa222Usb,

        /// <summary>Aa222v2DebugUsb.</summary>
        Aa222v2DebugUsb,

        /// <summary>Aa222v2Usb.</summary>
        Aa222v2Usb,

        /// <summary>Ac40Usb.</summary>
        Ac40Usb,

        /// <summary>Ac40v2Usb.</summary>
        Ac40v2Usb,

        /// <summary>Ad226Usb.</summary>
        Ad226Usb,

        /// <summary>Ad226v2Usb.</summary>
        Ad226v2Usb,

        /// <summary>Ad229Usb.</summary>
        Ad229Usb,

        /// <summary>Ad629v2Usb.</summary>
        Ad629v2Usb,

        /// <summary>Affinity.</summary>
        Affinity,

        /// <summary>Aquilla.</summary>
        Aquilla,

        /// <summary>Aquilla2.</summary>
        Aquilla2,

        /// <summary>Aquilla5.</summary>
        Aquilla5,

        /// <summary>At235Usb.</summary>
        At235Usb,

        /// <summary>At235v2Usb.</summary>
        At235v2Usb,

        /// <summary>At901.</summary>
        At901,

        /// <summary>At902.</summary>
        At902,

        /// <summary>AudSimulator.</summary>
        AudSimulator,

        /// <summary>Audiometer.</summary>
        Audiometer,

        /// <summary>Basic.</summary>
        Basic,

        /// <summary>Bluetooth1Simulator.</summary>
        Bluetooth1Simulator,

        /// <summary>Bluetooth2Simulator.</summary>
        Bluetooth2Simulator,

        /// <summary>Caiman.</summary>
        Caiman,

        /// <summary>Caiman3.</summary>
        Caiman3,

        /// <summary>Caiman4.</summary>
        Caiman4,

        /// <summary>Centaurus.</summary>
        Centaurus,

        /// <summary>CentaurusAccessoryJaw.</summary>
        CentaurusAccessoryJaw,

        /// <summary>CentaurusAccessoryRetractor.</summary>
        CentaurusAccessoryRetractor,

        /// <summary>CentaurusHandpiece.</summary>
        CentaurusHandpiece,

        /// <summary>Cobra.</summary>
        Cobra,

        /// <summary>Disconnected.</summary>
        Disconnected,

        /// <summary>Dunlop.</summary>
        Dunlop,

        /// <summary>DunlopModule.</summary>
        DunlopModule,

        /// <summary>ECLIPSE.</summary>
        ECLIPSE,

        /// <summary>EchoScreening2_30DHP.</summary>
        EchoScreening2_30DHP,

        /// <summary>EchoScreening2_40DHP_blackline.</summary>
        EchoScreening2_40DHP_blackline,

        /// <summary>EchoScreening2_40DHP_plus.</summary>
        EchoScreening2_40DHP_plus,

        /// <summary>Eclipse1.</summary>
        Eclipse1,

        /// <summary>Equinox.</summary>
        Equinox,

        /// <summary>HardwareIdFull.</summary>
        HardwareIdFull,

        /// <summary>ImpSimulator.</summary>
        ImpSimulator,

        /// <summary>Lyra.</summary>
        Lyra,

        /// <summary>Octopus.</summary>
        Octopus,

        /// <summary>Pegasus.</summary>
        Pegasus,

        /// <summary>PoleDetectionModule.</summary>
        PoleDetectionModule,

        /// <summary>PureToneAudiometer.</summary>
        PureToneAudiometer,

        /// <summary>SimulatedNeptune.</summary>
        SimulatedNeptune,

        /// <summary>Simulation.</summary>
        Simulation,

        /// <summary>SimulationException.</summary>
        SimulationException,

        /// <summary>SimulationSignalGenerator.</summary>
        SimulationSignalGenerator,

        /// <summary>SmartOpDream.</summary>
        SmartOpDream,

        /// <summary>SmartOpDreamModule.</summary>
        SmartOpDreamModule,

        /// <summary>Terminus.</summary>
        Terminus,

        /// <summary>Titan.</summary>
        Titan,

        /// <summary>Titan1.</summary>
        Titan1,

        /// <summary>VideoOtoscope.</summary>
        VideoOtoscope,

        /// <summary>VideoOtoscopeV2.</summary>
        VideoOtoscopeV2,

        /// <summary>WireSearchModule.</summary>
        WireSearchModule
    }
}
