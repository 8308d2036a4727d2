/*
 * Service contract offering a ping and generic typed lookups, one keyed by string.
 */
namespace ZALNERO.Common.DatabaseExtensions
{
    public interface IGenericService
    {
        void Ping();
        T GetInterface<T>();
        T GetInstance<T>(string uniqueSuiteId);
    }
}
