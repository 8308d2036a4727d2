using ZALNERO.SuiteCommon.SuiteCommonLibrary.Enums;
using SELDAVEX.Common.DatabaseInterface;
using System.ComponentModel;
using System.Xml;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    /// <summary>
    /// Settings for the tester to use when running a suite.
    /// </summary>
    public interface ISuiteTesterSetting
    {
        /// <summary>
        /// How to choose an examiner at suite start up.
        /// </summary>
        ExaminerChoice ExaminerChoice { get; set; }

        /// <summary>
        /// Indicates unsaved settings.
        /// </summary>
        bool HasUnsavedSettings { get; set; }

        /// <summary>
        /// Last used tester.
        /// </summary>
        string LastTesterKey { get; set; }

        /// <summary>
        /// INotifyPropertyChanged options.
        /// </summary>
        event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Loads the suite tester setting from a xml element.
        /// </summary>
        void LoadFromXml(XmlElement root);

        /// <summary>
        /// Saves the current settings to a xml element.
        /// </summary>
        void SaveToXml(XmlElement root);
    }
}
