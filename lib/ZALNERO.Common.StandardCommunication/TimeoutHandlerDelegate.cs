using System.Threading;

namespace ZALNERO.Common.StandardCommunication
{
    /// <summary>
    /// Called when a command's reply is late with the handle that the reply sets; returns true when the
    /// command may go on (the reply came or the caller takes the loss), false when it fails.
    /// </summary>
    public delegate bool TimeoutHandlerDelegate(WaitHandle replyHandle);
}
