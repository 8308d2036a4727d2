namespace Zalnero.DataConverter.ClonedDependencies.Syrora.Interface.CommonDatabase {
    /// <summary>
    /// Enumeration of id's for all modules
    /// </summary>
    internal enum ModuleId
    {
        /// <summary>
        /// Undefined ModuleId id
        /// </summary>
        Undefined = 0x00000,  // 0

        /// <summary>
        /// Audiometer ModuleId ID
        /// </summary>
        AUD = 0x10000, // 65536

        /// <summary>
        /// Impedancemeter ModuleId ID
        /// </summary>
        IMP = 0x20000, // 131072

        /// <summary>
        /// TEOAE ModuleId ID
        /// </summary>
        TEOAE = 0x30000, // 196608

        /// <summary>
        /// DPOAE ModuleId ID
        /// </summary>
        DPOAE = 0x40000, // 262144

        /// <summary>
        /// HIT ModuleId ID
        /// </summary>
        HIT = 0x50000, // 327680

        /// <summary>
        /// REMModuleId ID
        /// </summary>
        REM = 0x60000, // 393216

        /// <summary>
        /// VNG ModuleId ID
        /// </summary>
        VNG = 0x70000, // 458752

        /// <summary>
        /// VF ModuleId ID
        /// </summary>
        VF = 0x90000, // 589824

        /// <summary>
        /// ABRIS ModuleId ID
        /// </summary>
        ABRIS = 0xA0000, // 655360

        /// <summary>
        /// VO ModuleId ID
        /// </summary>
        VO = 0xB0000, // 720896

        /// <summary>
        /// ABR ModuleId ID
        /// </summary>
        ABR = 0xC0000, // 786432

        /// <summary>
        /// ASSR ModuleId ID
        /// </summary>
        ASSR = 0xD0000,    // 851968

        /// <summary>
        /// SYNC ModuleId ID
        /// </summary>
        SYNC = 0xE0000, // 917504

        /// <summary>
        /// OTOREAD ModuleId ID
        /// </summary>
        OTOREAD = 0xF0000, // 983040

        /// <summary>
        /// Balance ModuleId ID
        /// </summary>
        BLN = 0x100000, // 1048576

        /// <summary>
        /// Process all modules together
        /// </summary>
        ALL = -1  // All modules
    }
}
