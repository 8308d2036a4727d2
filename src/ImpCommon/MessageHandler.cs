using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ImpCommon
{
	/// <summary>
	/// This class collects messages from the various controls. They can not
	/// communicate the message directly to the shell, so instead the call
	/// the Report() methos of MessageHandler. This is a singleton pattern.
	/// This means that the constructor is private, but theta the class
	/// themselves always can communicate with the single instance of the
    /// class, like in this: MessageHandler.Instance();
    /// Usage example: 
	/// catch( Exception e ){ // we have an exception
	/// 	MessageHandler.Instance().Report( 1, e );	// reports message
	/// } // catch( Exception e )
	/// </summary>
	
	public sealed class MessageHandler
	{
		// For locking the object
		private static object syncRoot = new object();
		// The singleton variable
		private static volatile MessageHandler messageHandler = null;
		/// <summary>
		/// Subscribers receive the same Error instance that Report built or was given.
		/// </summary>
		public delegate void TitanMessageEvent(Error e);
		public event TitanMessageEvent TitanMessagehandlerEvent = null;		
		List<Error> messageList = new List<Error>();

		// We override the constructor to make sure noone 
		// instances it themseleveswithout using the singelton way
		private MessageHandler()
		{
		}		

		/// <summary>
		/// Double-checked locking: the volatile field lets the unlocked first check skip the lock
		/// once the instance exists, and the second check inside the lock stops two threads from
		/// each creating one.
		/// </summary>
		public static MessageHandler Instance() 
		{ 
			// We lock the object, for thread safety
			if (messageHandler == null) 
			{ 
				lock (syncRoot) 
				{ 
					// Create a new instance.
					if (messageHandler == null) 
						messageHandler = new MessageHandler();
          
				}
			}
			// Just return the instance.
			return messageHandler; 
		}	
		/// <summary>
		/// Builds an Error with only a code and exception, so its text stays empty and its priority
		/// stays LOG.
		/// </summary>
		public void Report(int errorcode, Exception e)
		{
			Error err = new Error();
			err.errorCode = errorcode;
			err.exception = e;
			// With no subscriber the message is dropped; nothing is stored by this overload.
			if( TitanMessagehandlerEvent != null)
			{
				TitanMessagehandlerEvent(err);
			}
		}
		
		public void Report(string message, MessagePriority priority, Exception e)
		{
			Error err = new Error();
			err.messageString = message;
			err.messagePriority = priority;
			err.exception = e;
			if( TitanMessagehandlerEvent != null)
			{
				TitanMessagehandlerEvent(err);
			}
		}	
		
		public void Report(string message, MessagePriority priority, Exception e, int ERRORcode)
		{
			Error err = new Error();
			err.errorCode = ERRORcode;
			err.messageString = message;
			err.messagePriority = priority;
			err.exception = e;
			if( TitanMessagehandlerEvent != null)
			{
				TitanMessagehandlerEvent(err);
			}
		}	

		/// <summary>
		/// Only this overload keeps the message in messageList, which grows for the life of the
		/// process because nothing removes entries.
		/// </summary>
		public void Report(Error e)
		{
			this.messageList.Add(e);
			if(TitanMessagehandlerEvent != null)
				TitanMessagehandlerEvent(e);
		}
	}
}
