/*
 * Defines the Dpoae calibration group, which holds one transducer calibration page from the Dpoae
 * namespace, created with the group. Every read of Controls yields that same instance, and
 * ToString supplies the localized group name.
 */
using System.Collections.Generic;
using ZALNERO.Common.UI.CalibrationUi;
using ICalibrationControl = ZALNERO.Common.UI.CalibrationUi.ICalibrationControl;
using ZALNERO.Common.UI.CalibrationUi.Dpoae;

namespace ZALNERO.Titan.CalibrationTitan.CalibrationGroups
{
    class DpGroup : ICalibrationGroup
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
			return Seldavex.Titan.TitanPlatformCalibration.Properties.Resources.Dpoae;
        }
    }
}
