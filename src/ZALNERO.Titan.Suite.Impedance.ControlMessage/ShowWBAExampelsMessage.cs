/*
 * Carries one flag; its property stores and returns the value unchanged.
 */
namespace ZALNERO.Titan.Suite.Impedance.ControlMessage
{
    public class ShowWBAExampelsMessage
    {
        private bool showExamples;
        public bool ShowExamples { get { return showExamples; } set { showExamples = value; } }       
    }
}
