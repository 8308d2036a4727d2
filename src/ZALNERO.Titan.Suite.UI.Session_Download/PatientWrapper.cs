/*
 * Builds and tracks the per-patient rows of a session download list. A PatientWrapper adds a bold
 * patient label, then one indented session label and one copy checkbox per combined session, into
 * a shared control list supplied by the caller. Checked boxes decide which sessions are copied or
 * removed, and their combined state is reported as a single CheckState, with an event raised on
 * every change. Once a database patient is assigned, its sorted session dates let the wrapper
 * check whether all selected sessions already exist in the database. Checkbox state can be carried
 * over from an older wrapper when the list is rebuilt.
 */
namespace ZALNERO.Titan.Suite.UI.Session_Download {
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using System.Linq;
    using System.Windows.Forms;
    using ZALNERO.Common.GeneralHardware.DeviceSync;
    using SELDAVEX.Common.DatabaseInterface;
    using ZALNERO.Common.UI;
    using SuiteCommon.SuiteResources.Properties;
    using Label = ZALNERO.Common.UI.Label;
    using IPatient = SELDAVEX.Common.DatabaseInterface.IPatient;
    using ISession = SELDAVEX.Common.DatabaseInterface.ISession;

    internal class PatientWrapper {
        private readonly IList masterControls;
        /// <summary>
        /// One entry per combined session, in the order the checkboxes were added to the shared
        /// control list.
        /// </summary>
        private readonly List<CheckBoxWrapper> checkBoxWrappers =
            new List<CheckBoxWrapper>();
        private IPatient databaseClient;
        /// <summary>
        /// Kept sorted by ReadDatabaseSessionDates so that BinarySearch in
        /// SessionsToDeleteInDatabase gives correct results.
        /// </summary>
        private readonly List<DateTime> sessionDates = new List<DateTime>();

        /// <summary>
        /// Each session adds a label followed by a checkbox, so the caller's list receives controls
        /// in label, checkbox pairs after two leading labels.
        /// </summary>
        public PatientWrapper(IList masterControls, ZALNERO.Common.GeneralHardware.DeviceSync.IPatient patient) {
            this.masterControls = masterControls;
            Patient = patient;
            AddBlackLabel(patient.ToString(), AnchorStyles.Left, true);
            AddBlackLabel("", AnchorStyles.Left, true);
            foreach (ICombinedSession combinedSession in patient.CombinedSessions) {
                AddBlackLabel("    " + ToString(combinedSession), AnchorStyles.Left, false);
                AddCopyCheckBox(patient, combinedSession);
            }
            this.masterControls = null; // no longer needed
        }

        public IPatient DatabaseClient {
            get => databaseClient;
            // Assigning the client reloads the cached dates, and assigning null empties them.
            set {
                databaseClient = value;
                ReadDatabaseSessionDates();
            }
        }

        public ZALNERO.Common.GeneralHardware.DeviceSync.IPatient Patient { get; }

        public IEnumerable<ICombinedSession> CombinedSessionsToCopy {
            get {
                foreach (CheckBoxWrapper wrapper in checkBoxWrappers) {
                    if (wrapper.Checkbox.Checked) {
                        yield return wrapper.Session;
                    }
                }
            }
        }

        public IEnumerable<ICombinedSession> CombinedSessionsToRemove {
            get {
                foreach (CheckBoxWrapper wrapper in checkBoxWrappers) {
                    // Unlike CombinedSessionsToCopy, a checked entry without a session is skipped.
                    if (wrapper.Checkbox.Checked && wrapper.Session != null) {
                        yield return wrapper.Session;
                    }
                }
            }
        }

        /// <summary>
        /// True only when every checked session has a creation date present in the database. Dates
        /// are re-read first so the check reflects the current database. With no checked sessions
        /// it returns true even without a database client, while any checked session with a null
        /// client returns false.
        /// </summary>
        internal bool SessionsToDeleteInDatabase {
            get {
                ReadDatabaseSessionDates();
                foreach (ICombinedSession session in CombinedSessionsToRemove) {
                    if (databaseClient == null) {
                        return false;
                    }
                    if (sessionDates.BinarySearch(session.CreateDate) < 0) {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Reads Unchecked when no box is checked, which includes the case of no boxes at all.
        /// </summary>
        public CheckState CopyState {
            get => GetCheckedState(checkBoxWrappers);
            set {
                foreach (CheckBoxWrapper wrapper in checkBoxWrappers) {
                    // Disabled boxes are forced to Unchecked whatever value is set. Each box whose
                    // state changes raises CopyStateChanged through its handler.
                    wrapper.Checkbox.CheckState = wrapper.Checkbox.Enabled ? value : CheckState.Unchecked;
                }
            }
        }

        internal delegate void CheckStateDelegate();
        public event CheckStateDelegate CopyStateChanged;

        /// <summary>
        /// Two wrappers are equal when they wrap equal device patients, regardless of checkbox
        /// state.
        /// </summary>
        public override bool Equals(object obj) {
            PatientWrapper other = obj as PatientWrapper;
            if (other == null) {
                return false;
            }
            return Patient.Equals(other.Patient);
        }

        public override int GetHashCode() {
            return Patient.GetHashCode();
        }

        /// <summary>
        /// Builds a read-only view with no checkboxes: labels use the parent-based paint type
        /// rather than the black one, and nothing is tracked by a wrapper.
        /// </summary>
        public static Control[] AddSimpleView(ZALNERO.Common.GeneralHardware.DeviceSync.IPatient patient, IEnumerable<ICombinedSession> sessions) {
            List<Control> controls = new List<Control>();
            Label label = CreateLabel(patient.ToString(), AnchorStyles.Left, Label.PaintTypes.BaseOnParent);
            controls.Add(label);
            foreach (ICombinedSession session in sessions) {
                label = CreateLabel("    " + ToString(session), AnchorStyles.Left, Label.PaintTypes.BaseOnParent);
                controls.Add(label);
            }
            return controls.ToArray();
        }

        private void ReadDatabaseSessionDates() {
            sessionDates.Clear();
            if (databaseClient != null) {
                foreach (ISession session in databaseClient.Sessions) {
                    sessionDates.Add(session.CreateDate);
                }
                sessionDates.Sort();
            }
        }

        /// <summary>
        /// A creation date with year 1 is the default DateTime, which is treated as unknown. For a
        /// format such as "{0} {1:d} {1:t}", the time placeholder is dropped and the date
        /// placeholder becomes the unknown-date text, leaving only the protocol name as a format
        /// argument in use.
        /// </summary>
        internal static string ToString(ICombinedSession combinedSession) {
            string sessionFormat = GetSessionFormat(combinedSession.Side);
            if (combinedSession.CreateDate.Year == 1) {
                sessionFormat = sessionFormat.Replace("{1:t}", "");
                sessionFormat = sessionFormat.Replace("{1:d}", Resources.SessionDateTimeUnknown);
                sessionFormat = sessionFormat.Replace("{1:T}", "");
                sessionFormat = sessionFormat.Replace("{1:D}", Resources.SessionDateTimeUnknown);
            }
            return String.Format(sessionFormat, combinedSession.ProtocolName, combinedSession.CreateDate);
        }

        /// <summary>
        /// Only Left, Right and Both have a format; any other value throws.
        /// </summary>
        internal static string GetSessionFormat(Side side) {
            switch (side) {
                case Side.Left:
                    return Resources.SessionListView_Left;
                case Side.Right:
                    return Resources.SessionListView_Right;
                case Side.Both:
                    return Resources.SessionListView_Both;
                default:
                    throw new ArgumentException("Side not correct.");
            }
        }

        private static Label CreateLabel(
            string text, AnchorStyles anchor, Label.PaintTypes paintType) {
            return new Label {
                Text = text,
                AutoSize = true,
                Anchor = anchor,
                PaintType = paintType,
                Margin = new Padding(6, 6, 6, 6)
            };
        }

        /// <summary>
        /// Writes to masterControls, which the constructor clears, so this and AddCopyCheckBox can
        /// only run during construction.
        /// </summary>
        private void AddBlackLabel(string text, AnchorStyles anchor, bool isPatient) {
            Label label = CreateLabel(text, anchor, Label.PaintTypes.Black);
            if (isPatient) {
                label.Font = new System.Drawing.Font(label.Font, System.Drawing.FontStyle.Bold);
            }
            masterControls.Add(label);
        }

        private void AddCopyCheckBox(ZALNERO.Common.GeneralHardware.DeviceSync.IPatient patient, ICombinedSession session) {
            ZALNERO.Common.UI.CheckBox checkBox = new ZALNERO.Common.UI.CheckBox {Anchor = AnchorStyles.None, AutoSize = true, Checked = false};
            checkBoxWrappers.Add(new CheckBoxWrapper(patient, session, checkBox));
            // Every checked change is forwarded so listeners can re-read CopyState.
            checkBox.CheckedChanged += checkBox_CopyCheckedChanged;
            masterControls.Add(checkBox);
        }

        private static CheckState GetCheckedState(ICollection<CheckBoxWrapper> checkBoxes) {
            IEnumerable<CheckBoxWrapper> wrappers = checkBoxes as CheckBoxWrapper[]
                                                    ?? checkBoxes.ToArray();
            // Checked is tested before unchecked, so an empty collection yields Unchecked rather
            // than Checked.
            if (wrappers.Select(x => x).Count(x => x.Checkbox.Checked) == 0) {
                return CheckState.Unchecked;
            }
            if (wrappers.Select(x => x).Count(x => !x.Checkbox.Checked) == 0) {
                return CheckState.Checked;
            }
            return CheckState.Indeterminate;
        }

        private void checkBox_CopyCheckedChanged(object sender, EventArgs e) {
            CopyStateChanged?.Invoke();
        }

        /// <summary>
        /// IndexOf relies on CheckBoxWrapper.Equals, so boxes are matched by patient and session
        /// creation date, not by checkbox instance. Boxes with no match in the old wrapper keep
        /// their current state.
        /// </summary>
        internal void CopyCheckBoxesStatus(PatientWrapper oldWrapper) {
            foreach (CheckBoxWrapper wrapper in checkBoxWrappers) {
                int index = oldWrapper.checkBoxWrappers.IndexOf(wrapper);
                if (index != -1) {
                    wrapper.Checkbox.Checked = oldWrapper.checkBoxWrappers[index].Checkbox.Checked;
                }
            }
        }

        /// <summary>
        /// Ties a session and its checkbox to the patient it was created for; equality ignores the
        /// checkbox itself.
        /// </summary>
        private struct CheckBoxWrapper {
            private readonly ZALNERO.Common.GeneralHardware.DeviceSync.IPatient patient;
            public readonly ICombinedSession Session;
            public readonly ZALNERO.Common.UI.CheckBox Checkbox;

            public CheckBoxWrapper(ZALNERO.Common.GeneralHardware.DeviceSync.IPatient patient, ICombinedSession session, ZALNERO.Common.UI.CheckBox checkbox) {
                this.patient = patient;
                this.Session = session;
                this.Checkbox = checkbox;
            }

            public override bool Equals(object obj) {
                if (obj.GetType() != typeof(CheckBoxWrapper)) {
                    return false;
                }
                CheckBoxWrapper other = (CheckBoxWrapper) obj;
                // Without a session only the patients are compared.
                if (Session == null) {
                    return patient.Equals(other.patient);
                }
                // Without a patient only the session creation dates are compared; otherwise both
                // must match.
                if (patient == null) {
                    return Session.CreateDate == other.Session.CreateDate;
                }
                return patient.Equals(other.patient) && Session.CreateDate == other.Session.CreateDate;
            }

            public override int GetHashCode() {
                return base.GetHashCode();
            }
        }
    }
};
