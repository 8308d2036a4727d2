namespace ZALNERO.Common.GeneralSuiteAndModuleInterface
{
    /// <summary>
    /// The region a protocol or the suite is set up for. Undefined (also All, Unknown and the
    /// "not specified" names) means no region; Default (also RoW) is the neutral region.
    /// </summary>
    public enum RegionCode
    {
        Undefined = -1,
        Default = 0,
        UK = 1,
        US = 2,
        DK = 3,
        France = 4,
        Germany = 5,
        Sweden = 6,
        Spain = 7,
        AU = 8,
        Europe = 9,
        NorthAmerica = 10,
        Japan = 11,
        Italy = 12,
        Netherlands = 13,
        GermanyLBS = 14,
        China = 15,
        US_Telemedicine = 16,
        HongKong = 17,

        All = Undefined,
        Unknown = Undefined,
        UNKNOWN = Undefined,
        None = Undefined,
        NoRegion = Undefined,
        NotSpecified = Undefined,
        NOT_SPECIFIED = Undefined,
        NotAvailable = Undefined,

        RoW = Default,

        USA = US,

        Canada = NorthAmerica,
    }
}
