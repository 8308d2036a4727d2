/*
 * Serves as an abstract measurement base that publishes probe data and the end of the pre-, post-
 * and whole probe check through four events. Each event's add accessor uses ContainsDelegate to
 * skip a handler that is already subscribed. Start records the check type and arms firstRun, which
 * OnRawProbeDataReady clears on its next call.
 */
using System;
using System.Collections.Generic;
using ZALNERO.Common.GeneralHardware;

namespace ZALNERO.Titan.Common.TitanHardware.Oae
{
    /// <summary>
    /// Base for probe checks. Each event accepts a given handler only once, so adding the same
    /// handler again has no effect.
    /// </summary>
    abstract class ProbeCheckEngine : MeasurementBase
    {
        /// <summary>
        /// These backing fields stay null until a first handler is added and become null again when
        /// the last one is removed.
        /// </summary>
        private ZALNERO.Common.GeneralHardware.Auxiliary.ProbeDataReadyDelegate probeDataReady;
        private ProbeCheckEngine.EndPreProbeCheckDelegate endPreProbeCheck;
        private ProbeCheckEngine.EndPostProbeCheckDelegate endPostProbeCheck;
        private ProbeCheckEngine.EndProbeCheckDelegate endProbeCheck;
        /// <summary>
        /// Before any Start this is false, so no data is skipped.
        /// </summary>
        private bool firstRun;
        private ProbeCheckType probeCheckType;
        public delegate void EndPostProbeCheckDelegate();

        public delegate void EndPreProbeCheckDelegate();

        public delegate void EndProbeCheckDelegate();
        public event ZALNERO.Common.GeneralHardware.Auxiliary.ProbeDataReadyDelegate ProbeDataReady
        {
            add
            {
                // The null test comes first because GetInvocationList cannot be called on a null
                // field. For example, adding handler h twice subscribes h on the first call and
                // skips it on the second, so h runs once.
                if (this.probeDataReady == null ||
                    !ContainsDelegate(this.probeDataReady.GetInvocationList(), value))
                {
                    this.probeDataReady += value;
                }
            }
            // Removing a handler that is not subscribed leaves the field unchanged.
            remove { this.probeDataReady -= value; }
        }

        public event ProbeCheckEngine.EndPreProbeCheckDelegate EndPreProbeCheck
        {
            add
            {
                if (this.endPreProbeCheck == null ||
                    !ContainsDelegate(this.endPreProbeCheck.GetInvocationList(), value))
                {
                    this.endPreProbeCheck += value;
                }
            }
            remove { this.endPreProbeCheck -= value; }
        }

        public event ProbeCheckEngine.EndPostProbeCheckDelegate EndPostProbeCheck
        {
            add
            {
                if (this.endPostProbeCheck == null ||
                    !ContainsDelegate(this.endPostProbeCheck.GetInvocationList(), value))
                {
                    this.endPostProbeCheck += value;
                }
            }
            remove { this.endPostProbeCheck -= value; }
        }

        public event ProbeCheckEngine.EndProbeCheckDelegate EndProbeCheck
        {
            add
            {
                if (this.endProbeCheck == null ||
                    !ContainsDelegate(this.endProbeCheck.GetInvocationList(), value))
                {
                    this.endProbeCheck += value;
                }
            }
            remove { this.endProbeCheck -= value; }
        }

        /// <summary>
        /// Delegate.Equals compares the target and the method, so the same method on different
        /// objects counts as different handlers.
        /// </summary>
        private static bool ContainsDelegate(IEnumerable<Delegate> list, Delegate value)
        {
            foreach (Delegate handler in list)
            {
                // Invocation list entries are single handlers, so a combined value never matches
                // one and is appended whole.
                if (handler.Equals(value))
                {
                    return true;
                }
            }
            return false;
        }

        public ProbeCheckEngine(IHardware hardware)
            : base(hardware)
        {
            // The explicit cast throws InvalidCastException when hardware does not implement
            // IGeneralHardware.
            ZALNERO.Common.GeneralHardware.IGeneralHardware generalHardware = (ZALNERO.Common.GeneralHardware.IGeneralHardware)hardware;
        }
        
        /// <summary>
        /// The first data after Start is dropped.
        /// </summary>
        private void OnRawProbeDataReady()
        {
            if (this.firstRun)
            {
                // The flag is cleared before returning, so only one call after each Start is
                // skipped.
                this.firstRun = false;
                return;
            }
        }
        
        private void Listen()
        {
        }
        
        /// <summary>
        /// Resets firstRun so that the first data after a new start is dropped again.
        /// </summary>
        public void Start(ProbeCheckType inProbeCheckType)
        {
            this.probeCheckType = inProbeCheckType;

            // Calling Start again re-arms the flag, so the next data is dropped again.
            this.firstRun = true;
        }
    }
}
