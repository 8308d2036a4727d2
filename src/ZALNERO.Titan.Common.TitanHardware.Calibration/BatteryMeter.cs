/*
 * Sends one fixed three-byte command to the device through the injected hardware's communication
 * channel. The constructor only stores the hardware reference, and Program builds and sends the
 * payload in one call.
 */
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.HardwareCalibration;




namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    class BatteryMeter : IBatteryMeter
    {
        private IHardware hardware;

        public BatteryMeter(IHardware hardware)
        {
            this.hardware = hardware;
        }

        #region IBatteryMeter Members

        public void Program()
        {
            Parameters param = new Parameters();
            // These three bytes are a fixed payload for command 0x0407.
            param.Write((byte)'C');
            param.Write((byte)6);
            param.Write((byte)19);
            // The parameters are passed by ref, so the call may replace them, but Program ignores
            // whatever comes back and reads no reply.
            hardware.Communication.SendCommand((ushort)Command.SetInitialsToDs2786, ref param);
        }

        #endregion
    }
}
