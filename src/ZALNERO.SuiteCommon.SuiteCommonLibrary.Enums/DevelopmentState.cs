/*
 * Lists development states; Rc, Production and Stable are aliases sharing the values of
 * ReleaseCandidate and Release.
 */
namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Enums
{
    public enum DevelopmentState
    {
        Alpha,
        Beta,
        ReleaseCandidate,
        Release,
        Debug,
        NumatoTest,
        Rc = ReleaseCandidate,
        Production = Release,
        Stable = Release
    };
}
