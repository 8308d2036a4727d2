/*
 * Defines the Abris calibration group, which holds one transducer calibration page created with
 * the group. Every read of Controls yields that same instance, and ToString supplies the localized
 * group name shown to the user.
 */
using System.Collections.Generic;
using ZALNERO.Common.UI.CalibrationUi;
using ICalibrationControl = ZALNERO.Common.UI.CalibrationUi.ICalibrationControl;
using ZALNERO.Common.UI.CalibrationUi.Abris;

namespace ZALNERO.Titan.CalibrationTitan.CalibrationGroups
{
    class AbrisGroup : ICalibrationGroup
    {
        readonly TransducerCalibration transducerCalibration = new TransducerCalibration();

        public IEnumerable<ICalibrationControl> Controls
        {
            get
            {
                yield return transducerCalibration;
            }
        }

        public override string ToString()
        {
			return Seldavex.Titan.TitanPlatformCalibration.Properties.Resources.Abris;
        }
    }
}
