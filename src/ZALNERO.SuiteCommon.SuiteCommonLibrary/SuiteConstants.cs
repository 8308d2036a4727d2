/*
 * Holds the protocol name length of 80 in a writable static field.
 */
namespace ZALNERO.SuiteCommon.SuiteCommonLibrary
{
    public static class SuiteConstants
    {
        public static int ProtocolNameLength = 80;
    }
}
