/*
 * Error carries one report, and MessageHandler is a single lazily created instance that builds
 * Error objects and passes them to subscribers through two events. Each event is checked for null
 * first, so reporting with no subscribers does nothing. The overloads differ in what they raise:
 * only the message overloads fire the string event, and only Report(Error) adds to the stored
 * list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ZALNERO.ABRIS.ABRISCommon
{
	public class Error
	{
		public String messageString = "";
		public int messagePlacement = 1;
		public ErrorPriority messagePriority = ErrorPriority.LOG;
		public Icon messageIcon;

		public int errorCode;
		public Exception exception; 
	}

	public class MessageHandler
	{	
		#region Singleton

		// initializes singleton instance
		private static MessageHandler messageHandler;
		private MessageHandler()
		{
		}
		/// <summary>
		/// Creates the instance on first call and returns that same object on every later call.
		/// </summary>
		public static MessageHandler Instance()
		{
			if(messageHandler == null) 
			{
				messageHandler = new MessageHandler();
			}
			return messageHandler;
		}
		#endregion
	
		#region Public methods
		/// <summary>
		/// Fills only the code and exception, so subscribers receive the default empty message and
		/// LOG priority.
		/// </summary>
		public void Report(int errorcode, Exception e)
		{
			Error error = new Error();
			error.errorCode = errorcode;
			error.exception = e;
			
			if (ErrorhandlerEvent_e != null)
				ErrorhandlerEvent_e(error);
		}

		public void Report(string message, ErrorPriority priority, Exception e) 
		{
			Error error   = new Error();
			error.messageString   = message;
			error.messagePriority = priority;
			error.exception = e;

			if (ErrorhandlerEvent_e != null) 
				ErrorhandlerEvent_e(error);

			if (ErrorHandlerEvent_str != null)
				ErrorHandlerEvent_str(message, priority);
		}

		public void Report(string message, ErrorPriority priority, Exception e, int ERRORcode)
		{
			Error error   = new Error();
			error.errorCode = ERRORcode;
			error.messageString   = message;
			error.messagePriority = priority;
			error.exception = e;

			if (ErrorhandlerEvent_e != null) 
				ErrorhandlerEvent_e(error);

			if (ErrorHandlerEvent_str != null)
				ErrorHandlerEvent_str(message, priority);
		}

		/// <summary>
		/// The caller's Error object is stored and forwarded as is, and the string event is not
		/// raised here.
		/// </summary>
		public void Report(Error e) 
		{
			messageList.Add(e);

			if (ErrorhandlerEvent_e != null) 
				ErrorhandlerEvent_e(e);
		}
		#endregion

		#region Delegates
		public delegate void ErrorEvent_e(Error e);
		public event ErrorEvent_e ErrorhandlerEvent_e;

		public delegate void ErrorEvent_str(String str, ErrorPriority p);
		public event ErrorEvent_str ErrorHandlerEvent_str;
		#endregion

		#region Privates
		private List<Error> messageList = new List<Error>();
		#endregion
	}


}
