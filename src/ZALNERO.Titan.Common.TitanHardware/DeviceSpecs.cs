using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.OAE;

namespace ZALNERO.Titan.Common.TitanHardware
{
    /// <summary>
    /// To supply device specific information from the TITAN device.
    /// </summary>
    class DeviceSpecs : IDeviceSpecs
    {
        private readonly IHardware hardware;

        /// <summary>
        /// To get access to Hardware specific device information.
        /// </summary>
        /// <typeparam name="T">Interface of the requested specification information</typeparam>
        /// <returns>Reference to the requested device information</returns>
        public T GetSpecifications<T>()
        {
            if (!typeof(T).IsInterface)
            {
                return default(T);
            }

            if (typeof(T) == typeof(IDPSpecs))
            {
                return (T)(object)new Oae.DPSpecs();
            }

            return default(T);
        }

        public DeviceSpecs(IHardware hardware)
        {
            this.hardware = hardware;
        }
    }
}
