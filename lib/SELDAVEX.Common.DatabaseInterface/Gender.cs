namespace SELDAVEX.Common.DatabaseInterface
{
    /// <summary>
    /// A client's gender, numbered as the Noah host numbers it (0 not given, 1 male, 2 female).
    /// </summary>
    public enum Gender
    {
        NotSet = 0,
        Male = 1,
        Female = 2,
    }
}
