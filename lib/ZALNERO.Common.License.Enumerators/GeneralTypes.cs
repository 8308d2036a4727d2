namespace ZALNERO.Common.License.Enumerators
{
    /// <summary>
    /// The modules and features the suites ask licences for.
    /// </summary>
    public enum GeneralTypes
    {
        /// <summary>No feature.</summary>
        None,

        /// <summary>The Titan base licence.</summary>
        Titan,

        /// <summary>The Titan audiometry base licence.</summary>
        TitanAudiometry,

        /// <summary>The Titan impedance base licence.</summary>
        TitanImpedance,

        /// <summary>No emitter.</summary>
        EmitterNone,

        /// <summary>Ipsilateral tympanometry.</summary>
        TympIpsilateral,

        /// <summary>Contralateral tympanometry.</summary>
        TympContralateral,

        /// <summary>Reflex test right after tympanometry.</summary>
        TympReflexBtoTymp,

        /// <summary>Adding test points.</summary>
        AddTestPoint,

        /// <summary>Audiometer in a combined instrument.</summary>
        AudiometerCombined,

        /// <summary>DP-I/O test.</summary>
        DpIo,

        /// <summary>DP-gram test.</summary>
        Dpgram,

        /// <summary>Editing the pressure.</summary>
        EditPressure,

        /// <summary>External trigger.</summary>
        ExternalTrigger,

        /// <summary>Fitting in a combined instrument.</summary>
        FittingCombined,

        /// <summary>3D graph.</summary>
        Graph3,

        /// <summary>Protocols on the instrument.</summary>
        HardwareProtocols,

        /// <summary>High frequency range.</summary>
        HighFrequencyRange,

        /// <summary>The main screen.</summary>
        MainUi,

        /// <summary>Number of test points beyond the base.</summary>
        MaxNumberOfTestPoints,

        /// <summary>PC-controlled screens.</summary>
        PcControlledScreenEtc,

        /// <summary>Probe check.</summary>
        ProbeCheck,

        /// <summary>Quick start.</summary>
        QuickStart,

        /// <summary>Research functions.</summary>
        Research,

        /// <summary>Synchronising with the instrument.</summary>
        Sync,

        /// <summary>Editing templates.</summary>
        TemplateE,

        /// <summary>Exporting templates.</summary>
        TemplateExport,

        /// <summary>Importing templates.</summary>
        TemplateImport,

        /// <summary>Viewing templates.</summary>
        TemplateV,

        /// <summary>Tympanometer in a combined instrument.</summary>
        TympanometerCombined,

        /// <summary>Viewing probe data.</summary>
        ViewProbe,

        /// <summary>Viewing the response.</summary>
        ViewResponse,

        /// <summary>Video otoscope in a combined instrument.</summary>
        VisiblePartOfEarCombined,

        /// <summary>ABRIS: the click stimulus.</summary>
        AbrisClick,

        /// <summary>ABRIS: the chirp stimulus.</summary>
        AbrisChirp,

        /// <summary>ABRIS: the high/low chirp stimulus (two intensities).</summary>
        AbrisHiLoChirp,

        /// <summary>ABRIS: intensities other than the default one.</summary>
        AbrisIntensity,

        /// <summary>ABRIS: the residual noise limit.</summary>
        AbrisResidualNoise,

        /// <summary>ABRIS: time limits other than the default one.</summary>
        AbrisTimeLimit,

        /// <summary>The DPOAE module.</summary>
        Dpoae,

        /// <summary>The TEOAE module.</summary>
        Teoae,

        /// <summary>The ABRIS module.</summary>
        Abris,

        /// <summary>TEOAE: testing with the instrument at all (AABR, OAE and tympanometry).</summary>
        AabrOaeTymp,

        /// <summary>TEOAE: the extended (linear click) stimulus.</summary>
        TeoaeExtended,

        /// <summary>TEOAE: bands other than the centre frequency bands.</summary>
        MultiBand,

        /// <summary>TEOAE: the advanced band view.</summary>
        AdvancedDisplay,

        /// <summary>TEOAE: the FFT view.</summary>
        Fft,

        /// <summary>TEOAE: norm data.</summary>
        NormData,

        /// <summary>TEOAE: test times beyond the base.</summary>
        ExtendedDuration,

        /// <summary>TEOAE: the screening norm categories.</summary>
        Max
    }
}
