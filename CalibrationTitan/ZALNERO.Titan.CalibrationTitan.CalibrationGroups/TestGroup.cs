/*
 * Defines the test group, which collects five hardware test pages: pressure, colored diode,
 * volume, pure tone and electrode impedance. All five pages are created as field initializers when
 * the group is built. ToString supplies the localized group name.
 */
using System.Collections.Generic;
using ZALNERO.Common.UI.CalibrationUi;
using ICalibrationControl = ZALNERO.Common.UI.CalibrationUi.ICalibrationControl;
using ZALNERO.Common.UI.CalibrationUi.Impedance;
using ZALNERO.Common.UI.CalibrationUi.Test;
using ZALNERO.Titan.CalibrationTitan.Test;

namespace ZALNERO.Titan.CalibrationTitan.CalibrationGroups
{
    class TestGroup : ICalibrationGroup
    {
		readonly PressureTest pressureTest = new PressureTest();
		readonly ColoredDiodeTest diodeTest = new ColoredDiodeTest();
		readonly VolumeTest volumeTest = new VolumeTest();
		readonly PuretoneTest puretoneTest = new PuretoneTest();
        readonly ElectrodeImpedanceTest electrodeImpedanceTest = new ElectrodeImpedanceTest();
		
        /// <summary>
        /// Pages are yielded in a fixed order, and every enumeration returns the same five
        /// instances.
        /// </summary>
        public IEnumerable<ICalibrationControl> Controls
        {
            get
            {
                yield return pressureTest;
				yield return diodeTest;
                yield return volumeTest;
				yield return puretoneTest;
                yield return electrodeImpedanceTest;
            }
        }

        public override string ToString()
        {
			return Seldavex.Titan.TitanPlatformCalibration.Properties.Resources.Test;
        }
    }
}
