namespace SELDAVEX.Common.DatabaseInterface
{
    /// <summary>
    /// Ids of the modules that own sessions. A module keeps its number in bits 16 and up (IMP is
    /// 0x20000), the numbers the Noah actions carry. The parts name several modules under more than
    /// one name; those names share the module's number, so a session saved under one is found
    /// under the other.
    /// </summary>
    public enum ModuleId
    {
        None = 0x000000,
        AUD = 0x010000,
        IMP = 0x020000,
        TEOAE = 0x030000,
        DPOAE = 0x040000,
        HIT = 0x050000,
        REM = 0x060000,
        ABRIS = 0x0A0000,
        VO = 0x0B0000,
        ABR = 0x0C0000,
        ASSR = 0x0D0000,

        /// <summary>Every module at once.</summary>
        MODULE_ID_DICOM_COMPRESSION_PROP = -1,

        TEOAEplus = 0x030100,
        AS_TEOAE = 0x030200,
        AS_TEOAEplus = 0x030300,

        Service = 0x200000,
        Fitting = 0x210000,
        Speech = 0x220000,
        Otoscope = 0x230000,
        HighFrequency = 0x240000,
        Hints = 0x250000,
        SN3003PFIT = 0x260000,
        NoahLink = 0x270000,
        TipStationAuto = 0x280000,
        TeenNOAH = 0x290000,
        Otology = 0x2A0000,
        Visioscreen = 0x2B0000,

        MODULE_ID_COMPRESSION = 0x300000,
        MODULE_ID_ECG = 0x310000,
        MODULE_ID_HELIOS900 = 0x320000,
        MODULE_ID_ICE = 0x330000,
        MODULE_ID_MAMMO = 0x340000,
        MODULE_ID_R1R2 = 0x350000,
        MODULE_ID_SIGMA2D = 0x360000,
        MODULE_ID_X_RAY_UNIVERSAL = 0x370000,

        NONE = None,
        NullModule = None,
        Module_0 = None,
        Empty = None,
        TitanSuite = None,

        Audiometer = AUD,
        PTA = AUD,
        Pta = AUD,
        Threshold = AUD,
        Module_1 = AUD,

        Imp = IMP,
        Impedance = IMP,
        IMPEDANCE = IMP,
        IMPCodebookTraining = IMP,
        ReflexModule = IMP,
        WBT = IMP,
        WideBandTymp = IMP,
        WideBandTympanometry = IMP,
        SatTonePureToneTest = IMP,
        UIReport = IMP,
        Ac = IMP,
        Diag = IMP,
        Module_2 = IMP,

        Te = TEOAE,
        Teoae = TEOAE,
        TE_OAE = TEOAE,
        ModuleTeOae = TEOAE,
        TOAE = TEOAE,
        TinyTP = TEOAE,
        PureToneAudiometry = TEOAE,
        AABR = TEOAE,

        DP = DPOAE,
        Dp = DPOAE,
        Dpoae = DPOAE,
        DistortionProductOaeModule = DPOAE,
        DiagnosticPeripheralModule = DPOAE,
        Session = DPOAE,
        VnModule = DPOAE,

        Vhit = HIT,

        Rem = REM,

        Abr = ABRIS,
        ABR_IS = ABRIS,
        AbrisCTO = ABRIS,

        Evrovex_ABR = ABR,

        Evrovex_ASSR = ASSR,
    }
}
