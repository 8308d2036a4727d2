using System;
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// Helpers for changing a control from any thread.
    /// </summary>
    public static class ControlExtensions
    {
        /// <summary>
        /// Runs <paramref name="action"/> on the control's UI thread: at once when called there,
        /// else posted to it. Nothing happens once the control is disposed or before it has a
        /// window handle to post to.
        /// </summary>
        public static void TryInvoke<T>(this T control, Action<T> action) where T : Control
        {
            if (control == null || control.IsDisposed)
            {
                return;
            }

            if (!control.InvokeRequired)
            {
                action(control);
                return;
            }

            if (!control.IsHandleCreated)
            {
                return;
            }

            try
            {
                control.BeginInvoke(new MethodInvoker(() =>
                {
                    if (!control.IsDisposed)
                    {
                        action(control);
                    }
                }));
            }
            catch (InvalidOperationException)
            {
                // The handle went away between the check and the post.
            }
        }
    }
}
