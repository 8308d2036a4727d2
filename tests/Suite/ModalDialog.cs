using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace Tests.Suite
{
    /// <summary>
    /// Answers the modal dialogs a program's action opens, as a user would: the action runs (and
    /// returns when its dialog is closed); each dialog shown meanwhile (one a dialog opens too) is
    /// handed to the answer once. A dialog still open after a minute is closed and the test fails.
    /// </summary>
    internal static class ModalDialog
    {
        /// <summary>Runs an action that is to open no dialog: one it opens is closed and fails the test.</summary>
        public static void None(Action open)
        {
            Answer(open, dialog => throw new InvalidOperationException("a dialog opened (" + dialog.Text + ")"));
        }

        public static void Answer(Action open, Action<Form> answer)
        {
            Exception failure = null;
            var watch = Stopwatch.StartNew();
            var answered = new System.Collections.Generic.HashSet<Form>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, args) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Modal && form.Visible && !answered.Contains(form));
                if (dialog != null)
                {
                    answered.Add(dialog);
                    // posted, so that the timer goes on while an answer waits in a dialog it opens
                    dialog.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            answer(dialog);
                        }
                        catch (Exception error)
                        {
                            failure = failure ?? error;
                            dialog.Close();
                        }
                    }));
                }
                else if (watch.Elapsed > TimeSpan.FromMinutes(1) && Application.OpenForms.Cast<Form>().Any(form => form.Modal))
                {
                    failure = failure ?? new TimeoutException("a dialog was left open");
                    foreach (Form left in Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToList())
                    {
                        // posted, so that the timer answers what closing it asks
                        left.BeginInvoke(new Action(left.Close));
                    }
                }
            };
            timer.Start();
            try
            {
                open();
            }
            catch (Exception) when (failure != null)
            {
                // the dialog's failure (below) is why the action failed
            }
            finally
            {
                timer.Dispose();
            }

            if (failure != null)
            {
                throw new Exception("answering a dialog failed", failure);
            }
        }
    }
}
