namespace SoltaRia
{
    /// <summary>
    /// Factory for creating INoahConverter instances.
    /// </summary>
    public interface IConverterFactory
    {
        /// <summary>
        /// Creates a new instance of an INoahConverter based on the version of NOAH.
        /// </summary>
        /// <param name="noahVersion">The version of NOAH, either provided by client or read from the database</param>
        /// <param name="log">logger</param>
        /// <returns>
        /// An instance of an INoahConverter, however if there's not an implementation which can support the noahVersion, 
        /// a NotSupportedException can be thrown
        /// </returns>
        INoahConverter Create(int noahVersion, ILogger log);
    }
}
