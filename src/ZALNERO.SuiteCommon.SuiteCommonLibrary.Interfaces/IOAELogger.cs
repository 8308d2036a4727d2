/*
 * Holds one set of measurement values as doubles and strings; ToString is declared here as a
 * read-only string property.
 */
namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public interface IOAELogger
    {
        string ToString { get; }
        double Signal { get; set; }
        double Noise { get; set; }
        double Reliability { get; set; }
        string Frequency { get; set; }
        double Level { get; set; }
        string Pass { get; set; }
    }
}
