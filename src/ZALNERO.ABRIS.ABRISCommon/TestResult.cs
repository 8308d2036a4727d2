/*
 * Test outcome codes, where 0 means the result is not used.
 */
namespace ZALNERO.ABRIS.ABRISCommon
{
    public enum TestResult
    {
        NOT_USED = 0,
        PASS = 1,
        REFER = 2,
        UNFINISHED = 3,
        INCOMPLETE = 4
    }
}
