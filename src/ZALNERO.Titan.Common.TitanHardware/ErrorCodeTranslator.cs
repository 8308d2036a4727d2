using ZALNERO.Common.Logic.Tools;

namespace ZALNERO.Titan.Common.TitanHardware
{
    /// <summary>
    /// To translate a DSP error codes into a human readable format.
    /// </summary>
    public class ErrorCodeTranslator
    {
        /// <summary>
        /// The resource managers must be set before any EnumWrapper is built, so the registration
        /// lives in the static constructor.
        /// </summary>
        static ErrorCodeTranslator()
        {
            EnumWrapper<ErrorInfo>.SetResourceManager(Properties.Resources.ResourceManager);
            EnumWrapper<ErrorType>.SetResourceManager(Properties.Resources.ResourceManager);
        }

        /// <summary>
        /// To translate a 32 bit DSP error codes into a human readable format.
        /// </summary>
        /// <param name="errorCode">Error code to translate.</param>
        /// <returns>Translated error code.</returns>
        public static string Translate(uint errorCode)
        {
            // The low 16 bits hold the error type and the high 16 bits the error info.
            var errorType = new EnumWrapper<ErrorType>((ErrorType)(errorCode & 0xffff));
            var errorInfo = new EnumWrapper<ErrorInfo>((ErrorInfo)((errorCode & 0xffff0000) / 0xffff));
            string errorTypeName = errorType.ToString();

            // An empty translation falls back to the raw number; e.g. 0x00020005 with unknown
            // names gives type 5 and info 2.
            string errorInfoString = errorInfo.ToString() == "" ? ((errorCode & 0xffff0000) >> 16).ToString() : errorInfo.ToString();
            if(errorTypeName == "")
            {
                errorTypeName = (errorCode & 0xffff).ToString();
            }

            return "Error code: 0x" + errorCode.ToString("x") + "\n" +
                   "Error type: " + errorTypeName + "\n" +
                   "Error info: "  + errorInfoString;
        }
    }
}
