using System.Collections.Generic;

namespace ZALNERO.Common.UI.CalibrationUi
{
    /// <summary>
    /// A group of calibration pages shown under one heading; ToString gives the heading.
    /// </summary>
    public interface ICalibrationGroup
    {
        /// <summary>
        /// The pages of the group, in the order they are shown; an entry may be null when a page
        /// is not available.
        /// </summary>
        IEnumerable<ICalibrationControl> Controls { get; }
    }
}
