using System;
using System.Drawing;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ImpCommon
{
	/// <summary>
	/// This class is used by the MessageHandler class. When a control wants to
	/// report a message, it simply generates an instance of the Error class
	/// and gives that to the Messagehandler. This then fires an event, which
	/// notifies the events subscribers. One of these is the shell, which has
    /// a TitanMessageController. This controller will actually do the job of
    /// visualizing the error (which is the only thing the Error cllass is
	/// about). 
	/// </summary>
	public class Error
	{
		/// <summary>
		/// Left at zero unless a Report overload or the caller sets it, so zero cannot be told
		/// apart from "no code given".
		/// </summary>
		public int errorCode;
		public string messageString = "";
        /// <summary>
        /// Defaults to LOG, so an Error built without a priority is treated as a log entry by the
        /// subscribers.
        /// </summary>
        public ZALNERO.Titan.Suite.Impedance.Enums.MessagePriority messagePriority = ZALNERO.Titan.Suite.Impedance.Enums.MessagePriority.LOG;
		public Exception exception;
		public Icon messageIcon;
		/// <summary>
		/// Defaults to 1; nothing in MessageHandler ever changes it.
		/// </summary>
		public int messagePlacement = 1;
	}
}
