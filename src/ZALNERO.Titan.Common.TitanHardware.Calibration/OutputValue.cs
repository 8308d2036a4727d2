/*
 * Iteration and function counts held as doubles, with algorithm name and message.
 */
namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    public struct OutputValue
    {
        public double Iterations;
        public double FunctionCount;
        public string Algorithm;
        public string Message;
    }
}
