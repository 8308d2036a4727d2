using System;
using System.IO;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Common.CommunicationTools.Extentions
{
    /// <summary>
    /// Helpers on a device communication.
    /// </summary>
    public static class CommunicationExtentions
    {
        /// <summary>
        /// Gets the communication's feature interface <typeparamref name="T"/>; default when T is no
        /// reference type or the communication has no such feature.
        /// </summary>
        public static T GetInterfaceHelper<T>(IStandardCommunication communication)
        {
            if (communication == null || typeof(T).IsValueType)
            {
                return default(T);
            }

            var method = typeof(IStandardCommunication).GetMethod("GetInterface").MakeGenericMethod(typeof(T));
            return (T)method.Invoke(communication, null);
        }

        /// <summary>
        /// Sends the command (an enum of the device's commands) with <paramref name="data"/> as its
        /// bulk data.
        /// </summary>
        public static void SendCommandSetData(this IStandardCommunication communication, Enum command, byte[] data, Parameters parameters)
        {
            using (var stream = new MemoryStream(data))
            {
                communication.SendCommand(Convert.ToUInt16(command), ref parameters, stream, data.Length);
            }
        }
    }
}
