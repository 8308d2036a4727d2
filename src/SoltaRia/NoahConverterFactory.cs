/*
 * Public entry point to the internal NoahConverter. It passes the version and logger through
 * unchanged, so versions below 400 throw.
 */
namespace SoltaRia
{
	public class NoahConverterFactory : IConverterFactory
    {
        public INoahConverter Create(int noahVersion, ILogger log)
        {
            return new NoahConverter(noahVersion, log);
        }
    }
}
