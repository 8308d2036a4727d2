/*
 * Sets up the ReflexParser base with a new ReflexDecayMatrix, Id 131075 and the name "Reflex
 * Decay".
 */
namespace ZALNERO.Titan.Common.TitanHardware.Impedance
{
    public class ReflexDecayParser : ReflexParser
    {
        public ReflexDecayParser() : base(new ReflexDecayMatrix()) {}
        
        public override int Id => 131075;

        public override string TestName => "Reflex Decay";
    }
}
