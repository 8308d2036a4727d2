using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware
{
    /// <summary>
    /// Tells the instrument which ear is tested (command SetTestEar with 0 for the right ear, 1 for
    /// the left ear); an undecided ear is not sent.
    /// </summary>
    internal class SetTestEar : ISetTestEar
    {
        private readonly IHardware hardware;

        /// <summary>
        /// Creates the function for an instrument.
        /// </summary>
        public SetTestEar(IHardware hardware)
        {
            this.hardware = hardware;
        }

        /// <summary>
        /// Sets the ear the instrument shows as tested.
        /// </summary>
        public void SetTestEarSide(Ear ear)
        {
            short side;
            switch (ear)
            {
                case Ear.Right:
                case Ear.OtosuiteRight:
                    side = 0;
                    break;
                case Ear.Left:
                case Ear.OtosuiteLeft:
                    side = 1;
                    break;
                default:
                    return;
            }

            var parameters = new Parameters();
            parameters.Write(side);
            TitanHardware.SendCommand(hardware.Communication, Command.SetTestEar, ref parameters);
        }
    }
}
