/*
 * Defines the hardware calibration group, which holds one OutputCalibration2 page created with the
 * group. Every read of Controls yields that same instance, and ToString supplies the localized
 * group name.
 */
using System.Collections.Generic;
using ZALNERO.Common.UI.CalibrationUi;
using ICalibrationControl = ZALNERO.Common.UI.CalibrationUi.ICalibrationControl;
using ZALNERO.Common.UI.CalibrationUi.Hardware;

namespace ZALNERO.Titan.CalibrationTitan.CalibrationGroups
{
    class HardwareGroup : ICalibrationGroup
    {
		readonly OutputCalibration2 outputCalibration = new OutputCalibration2();

        public IEnumerable<ICalibrationControl> Controls
        {
            get
            {
                yield return outputCalibration;
            }
        }

        public override string ToString()
        {
			return Seldavex.Titan.TitanPlatformCalibration.Properties.Resources.Hardware;
        }
    }
}
