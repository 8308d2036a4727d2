namespace ZALNERO.Common.License.Enumerators
{
    /// <summary>
    /// The licensed modules and features of an instrument, by the numbers a question carries to
    /// it. A name, with "Titan" left out, matches the suites' <see cref="GeneralTypes"/> of that name.
    /// </summary>
    public enum Types
    {
        /// <summary>Not known; the instrument is asked.</summary>
        Unknown = -1,

        /// <summary>No feature: always licensed.</summary>
        None = 0,

        /// <summary>The Titan instrument.</summary>
        Titan = 1,

        /// <summary>Connection to a PC over Bluetooth.</summary>
        BluetoothPc = 2,

        /// <summary>The OES module.</summary>
        OES = 3,

        /// <summary>RAD 722 measurement.</summary>
        RAD_722 = 4,

        /// <summary>RAD 722 calibration.</summary>
        RAD_CALIB_722 = 5,

        /// <summary>A feature without licence.</summary>
        NotLicensed = 6,

        /// <summary>The DPOAE module.</summary>
        Dpoae = 7,

        /// <summary>The TEOAE module.</summary>
        Teoae = 8,

        /// <summary>The ABRIS module.</summary>
        Abris = 9,

        /// <summary>The main screen.</summary>
        MainUi = 10,

        /// <summary>Tympanometer in a combined instrument.</summary>
        TympanometerCombined = 11,

        /// <summary>Fitting in a combined instrument.</summary>
        FittingCombined = 12,

        /// <summary>Audiometer in a combined instrument.</summary>
        AudiometerCombined = 13,

        /// <summary>Video otoscope in a combined instrument.</summary>
        VisiblePartOfEarCombined = 14,

        /// <summary>Adding test points.</summary>
        AddTestPoint = 15,

        /// <summary>DP-gram test.</summary>
        Dpgram = 16,

        /// <summary>DP-I/O test.</summary>
        DpIo = 17,

        /// <summary>Editing the pressure.</summary>
        EditPressure = 18,

        /// <summary>External trigger.</summary>
        ExternalTrigger = 19,

        /// <summary>3D graph.</summary>
        Graph3 = 20,

        /// <summary>Protocols on the instrument.</summary>
        HardwareProtocols = 21,

        /// <summary>High frequency range.</summary>
        HighFrequencyRange = 22,

        /// <summary>Number of test points beyond the base.</summary>
        MaxNumberOfTestPoints = 23,

        /// <summary>PC-controlled screens.</summary>
        PcControlledScreenEtc = 24,

        /// <summary>Probe check.</summary>
        ProbeCheck = 25,

        /// <summary>Quick start.</summary>
        QuickStart = 26,

        /// <summary>Research functions.</summary>
        Research = 27,

        /// <summary>Synchronising with the instrument.</summary>
        Sync = 28,

        /// <summary>Editing templates.</summary>
        TemplateE = 29,

        /// <summary>Exporting templates.</summary>
        TemplateExport = 30,

        /// <summary>Importing templates.</summary>
        TemplateImport = 31,

        /// <summary>Viewing templates.</summary>
        TemplateV = 32,

        /// <summary>Viewing probe data.</summary>
        ViewProbe = 33,

        /// <summary>Viewing the response.</summary>
        ViewResponse = 34,

        /// <summary>TEOAE: testing with the instrument at all (AABR, OAE and tympanometry).</summary>
        AabrOaeTymp = 35,

        /// <summary>TEOAE: the extended (linear click) stimulus.</summary>
        TeoaeExtended = 36,

        /// <summary>TEOAE: bands other than the centre frequency bands.</summary>
        MultiBand = 37,

        /// <summary>TEOAE: the advanced band view.</summary>
        AdvancedDisplay = 38,

        /// <summary>TEOAE: the FFT view.</summary>
        Fft = 39,

        /// <summary>TEOAE: norm data.</summary>
        NormData = 40,

        /// <summary>TEOAE: test times beyond the base.</summary>
        ExtendedDuration = 41,

        /// <summary>TEOAE: the screening norm categories.</summary>
        Max = 42,

        /// <summary>ABRIS: the click stimulus.</summary>
        AbrisClick = 43,

        /// <summary>ABRIS: the chirp stimulus.</summary>
        AbrisChirp = 44,

        /// <summary>ABRIS: the high/low chirp stimulus.</summary>
        AbrisHiLoChirp = 45,

        /// <summary>ABRIS: intensities other than the default one.</summary>
        AbrisIntensity = 46,

        /// <summary>ABRIS: a residual noise limit.</summary>
        AbrisResidualNoise = 47,

        /// <summary>ABRIS: time limits other than the default one.</summary>
        AbrisTimeLimit = 48,

        /// <summary>First enterprise licence (USB); enterprise licences lie from here to <see cref="TitanUSB_F"/>.</summary>
        TitanUSB = 0x100,

        /// <summary>Last enterprise licence (USB).</summary>
        TitanUSB_F = 0x10F
    }
}
