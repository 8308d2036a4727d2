/*
 * Contract for pushing a control's ControlSettings in and reading them back.
 */
namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting
{
    public interface ControlTransferInterface
    {
        void SetControlSettings(ControlSettings settings);
        ControlSettings GetControlSettings();
    }
}
