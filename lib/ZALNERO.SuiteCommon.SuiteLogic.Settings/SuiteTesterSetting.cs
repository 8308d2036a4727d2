/*
 * Holds how the suite picks its examiner and the key of the last tester, and saves both as values
 * in the given XML element. Each setter ignores an unchanged value. On a real change, MarkChanged
 * raises PropertyChanged for the property and then sets HasUnsavedSettings, which raises its own.
 * Loading and saving clear the flag through the field, so neither raises an event.
 */
using System.ComponentModel;
using System.Xml;
using ZALNERO.Common.XmlTools;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Enums;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;

namespace ZALNERO.SuiteCommon.SuiteLogic.Settings
{
    /// <summary>
    /// How the suite chooses its examiner, and the examiner chosen last.
    /// </summary>
    public class SuiteTesterSetting : ISuiteTesterSetting
    {
        private ExaminerChoice examinerChoice;

        /// <summary>
        /// Starts empty, not null.
        /// </summary>
        private string lastTesterKey = string.Empty;

        private bool hasUnsavedSettings;

        public event PropertyChangedEventHandler PropertyChanged;

        public ExaminerChoice ExaminerChoice
        {
            get => examinerChoice;
            set
            {
                if (examinerChoice == value)
                {
                    return;
                }

                examinerChoice = value;
                MarkChanged(nameof(ExaminerChoice));
            }
        }

        public string LastTesterKey
        {
            get => lastTesterKey;
            set
            {
                // String == compares by content, so assigning an equal string does nothing.
                if (lastTesterKey == value)
                {
                    return;
                }

                lastTesterKey = value;
                MarkChanged(nameof(LastTesterKey));
            }
        }

        public bool HasUnsavedSettings
        {
            get => hasUnsavedSettings;
            set
            {
                // Raised on every assignment, even when the value did not change.
                hasUnsavedSettings = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HasUnsavedSettings)));
            }
        }

        /// <summary>Reads the values from the settings' TesterSettings element; a missing element keeps the defaults.</summary>
        public void LoadFromXml(XmlElement root)
        {
            // A null root leaves both values as they are; only the unsaved flag is cleared.
            if (root != null)
            {
                examinerChoice = root.ReadValue("ExaminerChoice", ExaminerChoice.Undefined);
                // Missing values fall back to Undefined and an empty key.
                lastTesterKey = root.ReadValue("LastTesterKey", string.Empty);
            }

            hasUnsavedSettings = false;
        }

        /// <summary>Writes the values into the TesterSettings element.</summary>
        public void SaveToXml(XmlElement root)
        {
            root.WriteValue("ExaminerChoice", examinerChoice);
            // A null key is written as an empty string, the same value loading falls back to.
            root.WriteValue("LastTesterKey", lastTesterKey ?? string.Empty);
            hasUnsavedSettings = false;
        }

        private void MarkChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            HasUnsavedSettings = true;
        }
    }
}
