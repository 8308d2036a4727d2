/*
 * Sends two display-related device commands with a 2000 ms reply wait. Save triggers
 * SaveCriticalMeasurementData with a temporary timeout handler and restores the previous handler
 * afterwards. SetPcControledMode switches the ear canal signal control between PC-controlled and
 * automatic.
 */
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Common.GeneralHardware.Impedance.Calibration;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    class SaveDisplay : ISaveDisplay
    {
        IHardware hardware;

        public SaveDisplay(IHardware hardware)
        {
            this.hardware = hardware;
        }

        #region ISaveDisplay Members
        public void Save()
        {
            IStandardCommunication comm = hardware.Communication;
            // Kept so the finally block can put it back even if the send throws.
            TimeoutHandlerDelegate savedTimeoutHandler = comm.TimeoutHandler;
            try
            {
                comm.TimeoutHandler = delegate(System.Threading.WaitHandle response)
                {
                    return response.WaitOne(2000, false);
                };
                Parameters parameters = new Parameters();
                comm.SendCommand((ushort)OtoAction.SaveCriticalMeasurementData, ref parameters);
            }
            finally
            {
                comm.TimeoutHandler = savedTimeoutHandler;
            }
        }

        public void SetPcControledMode(bool pcControled)
        {
            Parameters parameters = new Parameters();
            if (pcControled)
            {
                parameters.Write((short)EarCanalSignalControlMode.PCControlled);
            }
            else
            {
                parameters.Write((short)EarCanalSignalControlMode.Automatic);
            }

            IStandardCommunication comm = hardware.Communication;
            if (pcControled)
            {
                // Only PC mode installs the 2000 ms wait. Automatic mode uses whatever handler is
                // already installed.
                comm.TimeoutHandler = delegate(System.Threading.WaitHandle handle) { return handle.WaitOne(2000); };
            }

            comm.SendCommand((ushort)OtoAction.EarCanalSignalControlMode, ref parameters);

            // The handler is set to null afterwards rather than restored to the one installed
            // before.
            comm.TimeoutHandler = null;
        }
        #endregion
    }
}
