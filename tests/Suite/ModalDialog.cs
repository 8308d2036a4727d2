using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace Tests.Suite
{
    /// <summary>
    /// Answers the modal dialogs a program's action opens, as a user would: the action runs (and
    /// returns when its dialog is closed); each time a dialog of the given type is shown, the
    /// answer runs on it. A dialog still open after a minute is closed and the test fails.
    /// </summary>
    internal static class ModalDialog
    {
        public static void Answer<T>(Action open, Action<T> answer) where T : Form
        {
            Exception failure = null;
            var watch = Stopwatch.StartNew();
            var answered = new System.Collections.Generic.HashSet<T>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, args) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(form => form.Visible && !answered.Contains(form));
                if (dialog != null)
                {
                    answered.Add(dialog);
                    try
                    {
                        answer(dialog);
                    }
                    catch (Exception error)
                    {
                        failure = failure ?? error;
                        dialog.Close();
                    }
                }
                else if (watch.Elapsed > TimeSpan.FromMinutes(1))
                {
                    failure = failure ?? new TimeoutException("a dialog was left open");
                    foreach (Form left in Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToList())
                    {
                        left.Close();
                    }
                }
            };
            timer.Start();
            try
            {
                open();
            }
            finally
            {
                timer.Dispose();
            }

            if (failure != null)
            {
                throw new Exception("answering " + typeof(T).Name + " failed", failure);
            }
        }
    }
}
