/*
 * Sets up the ReflexParser base with a new ReflexLatencyMatrix, Id 131076 and the name "Reflex
 * Latency".
 */
namespace ZALNERO.Titan.Common.TitanHardware.Impedance
{
    public class ReflexLatencyParser : ReflexParser
    {
        public ReflexLatencyParser() : base(new ReflexLatencyMatrix()) {}
        
        public override int Id => 131076;

        public override string TestName => "Reflex Latency";
    }
}
