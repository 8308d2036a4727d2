/*
 * Detects a long press: LongPressButtonDown starts a worker that polls until the caller clears
 * LongpressButtonIsDown. From 800 ms a second worker raises OnTogglePETubes every 400 ms as a
 * warning, and at 3000 ms flashing stops and OnLongPressActivate fires once. Both workers share
 * the longpressWarning flag, and events are raised on worker threads.
 */
using System;
using System.ComponentModel;
using System.Threading;

namespace ZALNERO.SuiteCommon.SuiteLogic
{
    public class LongPressButtonLogic
    {
        public event OnTogglePETubesDelegate OnTogglePETubes;
        public event OnLongPressActivateDelegate OnLongPressActivate;

        public delegate void OnTogglePETubesDelegate();
        public delegate void OnLongPressActivateDelegate();

        private bool longpressWarning;
        private DateTime longPressDownTime;
        private bool warningSent;

        private const int ForcedStartWarningTime = 800;
        private const int ForcedStartActionTime = 3000;

        private readonly BackgroundWorker backgroundWorkerLongPressFlashButton = new BackgroundWorker();
        private readonly BackgroundWorker backgroundWorkerLongPressKeyDown = new BackgroundWorker();

        public LongPressButtonLogic()
        {
            backgroundWorkerLongPressFlashButton.DoWork += backgroundWorkerLongPressFlashButton_DoWork;
            backgroundWorkerLongPressKeyDown.DoWork += backgroundWorkerLongPressKeyDown_DoWork;
        }

        public void LongPressButtonDown()
        {
            // A press while polling still runs is ignored, so the start time is not reset
            // mid-press.
            if (backgroundWorkerLongPressKeyDown.IsBusy) return;
            longPressDownTime = DateTime.Now;
            warningSent = false;
            LongpressButtonIsDown = true;
            backgroundWorkerLongPressKeyDown.RunWorkerAsync();
        }

        public bool LongpressButtonIsDown { get; set; }

        private void backgroundWorkerLongPressFlashButton_DoWork(object sender, DoWorkEventArgs e)
        {
            while (longpressWarning)
            {
                OnTogglePETubes?.Invoke();
                Thread.Sleep(400);
            }
        }

        private void backgroundWorkerLongPressKeyDown_DoWork(object sender, DoWorkEventArgs e)
        {
            while (LongpressButtonIsDown)
            {
                Thread.Sleep(300);
                // Polled every 300 ms, the warning starts on the third poll (900 ms) and
                // activation on the tenth (3000 ms), plus scheduling delay.
                TimeSpan delta = DateTime.Now - longPressDownTime;
                if (delta.TotalMilliseconds >= ForcedStartWarningTime && !warningSent)
                {
                    // If the flash worker is still busy from an earlier press, polling ends at
                    // once without flashing or activating.
                    if (backgroundWorkerLongPressFlashButton.IsBusy) return;
                    longpressWarning = true;
                    backgroundWorkerLongPressFlashButton.RunWorkerAsync();
                    warningSent = true;
                }
                if (delta.TotalMilliseconds >= ForcedStartActionTime)
                {
                    longpressWarning = false;
                    OnLongPressActivate?.Invoke();
                    break;
                }
            }
            // Releasing before 3000 ms ends the loop and stops flashing without activation.
            longpressWarning = false;
        }
    }
}
