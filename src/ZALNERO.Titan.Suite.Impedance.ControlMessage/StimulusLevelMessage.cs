/*
 * Carries one double level; the property stores and returns it unchanged, with no range check.
 */
namespace ZALNERO.Titan.Suite.Impedance.ControlMessage
{
    public class StimulusLevelMessage
    {
        private double stimulusLevel;
        public double StimulusLevel { get { return stimulusLevel; } set { stimulusLevel = value; } } 
       
    }
}
