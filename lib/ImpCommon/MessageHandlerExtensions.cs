namespace ImpCommon
{
    /// <summary>
    /// Reporting to the message handler by error code alone, or by message without an exception.
    /// </summary>
    public static class MessageHandlerExtensions
    {
        /// <summary>
        /// Reports the error code of a measurement, without an exception.
        /// </summary>
        public static void Report(this MessageHandler handler, int errorCode)
        {
            handler.Report(errorCode, null);
        }

        /// <summary>
        /// Reports a message of the priority, without an exception.
        /// </summary>
        public static void Report(this MessageHandler handler, string message, ZALNERO.Titan.Suite.Impedance.Enums.MessagePriority priority)
        {
            handler.Report(message, priority, null);
        }
    }
}
