namespace ZALNERO.Common.GeneralSuiteAndModuleInterface
{
    /// <summary>
    /// The region a protocol or the suite is set up for. Undefined (also All, Unknown and the not-
    /// specified names) means no region; Default (also RoW) is the neutral region. The members are
    /// declared in ascending order of their numbers (as unsigned), each number's main name placed
    /// where Enum.ToString looks first, so ToString gives the main name whatever name a value was
    /// set under.
    /// </summary>
    public enum RegionCode
    {
        Default = 0,
        RoW = Default,
        UK = 1,
        USA = US,
        US = 2,
        DK = 3,
        France = 4,
        Germany = 5,
        Sweden = 6,
        Spain = 7,
        AU = 8,
        Europe = 9,
        NorthAmerica = 10,
        Canada = NorthAmerica,
        Japan = 11,
        Italy = 12,
        Netherlands = 13,
        GermanyLBS = 14,
        China = 15,
        US_Telemedicine = 16,
        HongKong = 17,
        All = Undefined,
        Undefined = -1,
        Unknown = Undefined,
        UNKNOWN = Undefined,
        None = Undefined,
        NoRegion = Undefined,
        NotSpecified = Undefined,
        NOT_SPECIFIED = Undefined,
        NotAvailable = Undefined,
    }
}
