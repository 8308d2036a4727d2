using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace ZALNERO.VO.Common.Model
{
	/// <summary>
	/// Generic worker thread implementation. A thread is created with instances of WorkerThread that is able to serve multiple purposes by using generics
	/// </summary>
	/// <typeparam name="T">Generic type that are provided to this thread</typeparam>
	public class WorkerThread<T>
	{

        #region Properties

        private readonly object queueLock = new object();
		/// <summary>
		/// Begins signalled, so Stop does not block if the worker never ran.
		/// </summary>
		private readonly ManualResetEvent threadExited = new ManualResetEvent(true);
		private readonly ManualResetEvent sendData = new ManualResetEvent(false);
		private readonly ManualResetEvent killThread = new ManualResetEvent(false);
		private readonly SendDataDelegate sendDataDelegate;
		protected Queue<T> Queue;
		private BackgroundWorker thread;
        private readonly int maxSize;

		#endregion Properties

		#region Constructors and Desctructors

		/// <summary>
		/// Initializes a new instance of the <see cref="WorkerThread&lt;T&gt;"/> class.
		/// </summary>
		/// <param name="sendDataDelegateParam">The send data delegate param.</param>
		/// <param name="maxSize">The max size.</param>
		public WorkerThread(SendDataDelegate sendDataDelegateParam, int maxSize)
		{
			sendDataDelegate = sendDataDelegateParam;
            this.maxSize = maxSize;
            Queue = new Queue<T>();
		}
        private void DoWork(object sender, DoWorkEventArgs e)
        {
            threadExited.Reset();
            try
            {
                WaitHandle[] waitHandles = new WaitHandle[2];
                waitHandles[0] = killThread;
                waitHandles[1] = sendData;

                while (true)
                {
                    // A one-second timeout makes the loop wake up and wait again when neither
                    // event is set.
                    int index = WaitHandle.WaitAny(waitHandles, 1000);
                    if (index == 1)
                    {
                        // sendData stays set while items remain, so each pass of the loop
                        // dispatches one item until the queue is empty.
                        try
                        {
                            SendData();
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine(ex);
                        }
                    }
                    else if (index == 0)
                    {
                        break;
                    }
                }

                // Runs when the loop ends on a kill.
                KillThread();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
            }
            finally
            {
                // Signals Stop that the worker has left, even after an exception.
                threadExited.Set();
            }
        }
		#endregion Constructors and Desctructors

		#region Public Methods

		/// <summary>
		/// Starts this thread.
		/// </summary>
		public void Start()
		{
			sendData.Reset();
			killThread.Reset();
            threadExited.Set();
            thread = new BackgroundWorker();
            thread.DoWork += new DoWorkEventHandler(DoWork);
            thread.RunWorkerAsync();

		}

		/// <summary>
		/// Stops this thread.
		/// </summary>
		public void Stop()
		{
			sendData.Reset();
			killThread.Set();

			// Waits no more than five seconds; if the delegate is still busy, Stop returns anyway.
			threadExited.WaitOne(5000);
		}
		#endregion Public Methods

		#region Private Methods
		/// <summary>
		/// Sends the data.
		/// </summary>
		private void SendData()
		{
			T dataSet;

			dataSet = default(T);
			lock (queueLock)
			{
				if (Queue.Count > 0)
				{
					dataSet = Queue.Dequeue();
				}

				// The event is reset inside the lock, so an Enqueue running at the same time
				// cannot lose its Set.
				if (Queue.Count == 0)
				{
					sendData.Reset();
				}
			}
			// Default values, such as null references, are never passed to the delegate.
			if (dataSet != null)
			{
				// The delegate is called outside the lock, so producers can enqueue while it runs.
				sendDataDelegate(dataSet);
			}
		}

		/// <summary>
		/// Clears this instance.
		/// </summary>
		public void Clear()
		{
			// Items still queued are disposed, not delivered.
			lock (queueLock)
			{
				sendData.Reset();

				// Release all remaining data bitmaps
				foreach (T item in Queue)
				{
					var disposable = item as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}

				Queue.Clear();
			}
		}

		/// <summary>
		/// Enqueues the specified new element.
		/// </summary>
		/// <param name="newElement">The new element.</param>
		/// <returns></returns>
		public int Enqueue(T newElement)
		{
			int count;
			lock (queueLock)
			{
                // Items are dropped only while the count is above maxSize, so the queue can hold
                // maxSize plus one after the add. For example, with maxSize 2 and 4 items queued,
                // one is dropped and then one is added, leaving 4.
                if (Queue.Count > maxSize && maxSize != -1)
				{
                    while (Queue.Count > maxSize)
					{
						// The oldest items are dropped and disposed first, so the most recent
						// frames are kept.
						var disposable = Queue.Dequeue() as IDisposable;
						if (disposable != null)
						{
							disposable.Dispose();
						}
					}
				}

				Queue.Enqueue(newElement);
				count = Queue.Count;
				// Wakes the worker for each item added.
				sendData.Set();
			}
			return count;
		}
		#endregion Public Methos

		/// <summary>
		/// Kill current thread
		/// </summary>
		public virtual void KillThread()
		{
		}

		#region Delegates

		/// <summary>
		/// Delegate that is called when new data is available
		/// </summary>
		public delegate void SendDataDelegate(T dataSet);

		#endregion Delegates
	}
}
