using System;
using System.Collections.Generic;
using System.Linq;
using ZALNERO.Common.GeneralHardware;

namespace Seldavex.Common.HardwareTools.Auxillary
{
    /// <summary>
    /// The actions to run once the DSP has booted a measurement group's program, kept per group and
    /// run in the order of their priority (lowest number first; equal priorities in the order they
    /// were registered).
    /// </summary>
    public class BootedActions
    {
        private readonly List<Registration> registrations = new List<Registration>();

        /// <summary>
        /// Registers an action to run each time the DSP has booted for <paramref name="activeGroup"/>.
        /// </summary>
        public void RegisterDspBooted(MeasurementGroup activeGroup, BootPriority priority, Action action)
        {
            lock (registrations)
            {
                registrations.Add(new Registration(activeGroup, priority, action));
            }
        }

        /// <summary>
        /// Runs the actions registered for the group that has booted.
        /// </summary>
        public void ReportBooted(MeasurementGroup bootedGroup)
        {
            List<Registration> toRun;
            lock (registrations)
            {
                toRun = registrations.Where(r => r.Group == bootedGroup).OrderBy(r => (int)r.Priority).ToList();
            }

            foreach (Registration registration in toRun)
            {
                registration.Action();
            }
        }

        /// <summary>
        /// One registered action.
        /// </summary>
        private class Registration
        {
            public Registration(MeasurementGroup group, BootPriority priority, Action action)
            {
                Group = group;
                Priority = priority;
                Action = action;
            }

            public MeasurementGroup Group { get; }

            public BootPriority Priority { get; }

            public Action Action { get; }
        }
    }
}
