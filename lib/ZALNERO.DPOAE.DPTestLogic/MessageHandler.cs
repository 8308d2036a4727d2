namespace ZALNERO.DPOAE.DPTestLogic
{
    /// <summary>
    /// Passes messages from the DPOAE logic to the screen, which shows them.
    /// </summary>
    public class MessageHandler
    {
        private static MessageHandler instance;

        private MessageHandler()
        {
        }

        /// <summary>
        /// A message is to be shown.
        /// </summary>
        public event MessageEventHandler MessageEvent;

        public static MessageHandler Instance()
        {
            return instance ?? (instance = new MessageHandler());
        }

        /// <summary>
        /// Reports an informative message.
        /// </summary>
        public void Report(string message)
        {
            MessageEvent?.Invoke(this, message, 0, null);
        }
    }
}
