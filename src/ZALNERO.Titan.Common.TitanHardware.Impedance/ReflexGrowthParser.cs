/*
 * Sets up the ReflexParser base with a new ReflexGrowthMatrix, Id 131074 and the name "Reflex
 * Growth".
 */
namespace ZALNERO.Titan.Common.TitanHardware.Impedance
{
    public class ReflexGrowthParser : ReflexParser
    {
        public ReflexGrowthParser() : base(new ReflexGrowthMatrix()) {}
        
        public override int Id => 131074;

        public override string TestName => "Reflex Growth";
    }
}
