/*
 * Defines the TEOAE calibration group, which holds one TeoaeCalibration page created with the
 * group and yields that same instance from Controls. ToString supplies the localized group name.
 */
using System.Collections.Generic;
using ZALNERO.Common.UI.CalibrationUi;
using ICalibrationControl = ZALNERO.Common.UI.CalibrationUi.ICalibrationControl;
using ZALNERO.Common.UI.CalibrationUi.TEOAE;

namespace ZALNERO.Titan.CalibrationTitan.CalibrationGroups
{
    class TeoaeGroup : ICalibrationGroup
    {
		readonly TeoaeCalibration teoaeCalibration = new TeoaeCalibration();

        public IEnumerable<ICalibrationControl> Controls
        {
            get
            {
                yield return teoaeCalibration;
            }
        }

        public override string ToString()
        {
			return Seldavex.Titan.TitanPlatformCalibration.Properties.Resources.Teoae;
        }
    }
}
