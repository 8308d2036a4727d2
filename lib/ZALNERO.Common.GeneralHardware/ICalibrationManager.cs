/*
 * Declares the calibration operations of an instrument: connecting, calibration mode, XML import
 * and export, reloading, saving, and the flags that record what failed on save.
 */
using System.Xml;
using ZALNERO.Common.GeneralHardware.Common.Calibration;
using ZALNERO.Common.GeneralHardware.Measurement;

namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// The calibration manager of an instrument.
    /// </summary>
    public interface ICalibrationManager
    {
        void Connect();

        void Disconnect();

        void SetCalibrationMode(bool calibrationModeOn);

        void Import(XmlElement root, ImportExportOption options);

        XmlDocument Export(ImportExportOption options);

        void Reload();

        void Save();

        /// <summary>
        /// These are flags that can combine; for example, ProbeError (1) with CableBoxError (4)
        /// gives 5.
        /// </summary>
        ErrorCodeSave ErrorCodeSave { get; set; }
    }
}
