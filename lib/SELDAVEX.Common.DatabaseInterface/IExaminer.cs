namespace SELDAVEX.Common.DatabaseInterface
{
    /// <summary>
    /// The person who made a session.
    /// </summary>
    public interface IExaminer
    {
        string Name { get; }
    }
}
