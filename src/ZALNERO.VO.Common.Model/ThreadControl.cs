/*
 * Base for data sources that run a list of DataThread workers. Start and Stop forward to each
 * thread in list order, and InvokeDataReady hands camera data to DataReadyEvent subscribers.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using ZALNERO.VO.Common.Interfaces;

namespace ZALNERO.VO.Common.Model
{
    public abstract class ThreadControl : IDataSource, IBasicSubComponent
    {
        /// <summary>
        /// Subclasses fill this list; Start and Stop act only on the threads it holds at that
        /// moment.
        /// </summary>
        protected List<DataThread> listThreads = new List<DataThread>();

        public void Start()
        {
            foreach (DataThread thread in listThreads)
            {
                thread.Start();
            }
        }

        public void Stop()
        {
            foreach (DataThread thread in listThreads)
            {
                thread.Stop();
            }
        }

        public event ComponentEventHandler DataReadyEvent;

        public void InvokeDataReady(ICameraData cameraData)
        {
            if (DataReadyEvent != null)
            {
                DataReadyEvent.Invoke(cameraData);
            }
            else if (cameraData != null)
            {
                cameraData.Dispose();
            }
        }

    }
}
