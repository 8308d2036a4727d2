/*
 * Defines the general calibration group, whose pages are a transducer setup page and a click
 * monitor calibration page. Only the transducer setup page depends on the service-mode flag given
 * to the constructor.
 */
using System.Collections.Generic;
using ZALNERO.Common.UI.CalibrationUi;
using ICalibrationControl = ZALNERO.Common.UI.CalibrationUi.ICalibrationControl;
using ZALNERO.Titan.CalibrationTitan.General;
using Seldavex.Titan.TitanPlatformCalibration.General;

namespace ZALNERO.Titan.CalibrationTitan.CalibrationGroups
{
    class GeneralGroup : ICalibrationGroup
    {
	    readonly TransducerSetup transducerSetup;
        readonly ClickMonitorCalibration clickMonitorCalibration = new ClickMonitorCalibration();

        public GeneralGroup(bool serviceMode)
        {
			transducerSetup = new TransducerSetup(serviceMode);
        }

        public IEnumerable<ICalibrationControl> Controls
        {
            get
            {
				// The transducer setup page is yielded first and the click monitor page second,
				// and the same two instances are returned on every enumeration.
				yield return transducerSetup;
                yield return clickMonitorCalibration;
            }
        }

        public override string ToString()
        {
            return Seldavex.Titan.TitanPlatformCalibration.Properties.Resources.General;
        }
    }
}
