using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace ZALNERO.Common.Components
{
    /// <summary>
    /// A BackgroundWorker whose DoWork handlers run on a single-threaded apartment thread, so that work
    /// needing STA (COM objects, clipboard, drawing of controls) can run in the background.
    /// </summary>
    public class STABackgroundWorker : BackgroundWorker
    {
        protected override void OnDoWork(DoWorkEventArgs e)
        {
            ExceptionDispatchInfo failure = null;
            var thread = new Thread(() =>
            {
                try
                {
                    base.OnDoWork(e);
                }
                catch (Exception exception)
                {
                    failure = ExceptionDispatchInfo.Capture(exception);
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            thread.Join();

            failure?.Throw();
        }
    }
}
