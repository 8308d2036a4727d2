/*
 * Supplies an action that initializes a given ISuiteLogic.
 */
namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public interface ISuiteInitializer
    {
        System.Action<ISuiteLogic> Initialize { get; }

    }
}
