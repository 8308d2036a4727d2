using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware;

namespace ZALNERO.Common.UI.CalibrationUi
{
    /// <summary>
    /// A calibration page: it works on the instrument while it is active and tells when it has
    /// changed a calibration value.
    /// </summary>
    public interface ICalibrationControl
    {
        /// <summary>
        /// Starts the page on <paramref name="hardware"/>: reads its values and starts its
        /// measurement. Throws <see cref="System.NotSupportedException"/> when the instrument has
        /// no such calibration.
        /// </summary>
        void Activate(IGeneralHardware hardware);

        /// <summary>
        /// Stops the page's measurement and lets go of the instrument.
        /// </summary>
        void Deactivate();

        /// <summary>
        /// Stores what the page holds beyond the values already sent to the instrument.
        /// </summary>
        void Save();

        /// <summary>
        /// The page's control.
        /// </summary>
        Control Ui { get; }

        /// <summary>
        /// Raised when the page changed a calibration value.
        /// </summary>
        event ValuesChangedDelegate ValuesChanged;
    }
}
