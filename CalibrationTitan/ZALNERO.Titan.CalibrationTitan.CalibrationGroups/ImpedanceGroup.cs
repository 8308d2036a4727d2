/*
 * Defines the impedance calibration group, which builds six calibration pages once in its
 * constructor and hands them out through Controls. The pages cover transducer, probe speaker,
 * pressure, volume and two wide band calibrations. ToString supplies the localized group name.
 */
using System.Collections.Generic;
using ZALNERO.Common.UI.CalibrationUi;
using ICalibrationControl = ZALNERO.Common.UI.CalibrationUi.ICalibrationControl;
using ZALNERO.Common.UI.CalibrationUi.Impedance;

namespace ZALNERO.Titan.CalibrationTitan.CalibrationGroups
{
    class ImpedanceGroup : ICalibrationGroup
    {
		readonly TransducerCalibration transducerCalibration;
		readonly ProbeSpeakerCalibration probeSpeakerCalibration;
		readonly PressureCalibration pressureCalibration;
		readonly VolumeCalibration volumeCalibration;
		readonly WideBandCalibration wideBandcalibration;
        readonly WideBandCalibration2 wideBandcalibration2;

        public ImpedanceGroup()
        {
			transducerCalibration = new TransducerCalibration();
			probeSpeakerCalibration = new ProbeSpeakerCalibration();
			pressureCalibration = new PressureCalibration();
			volumeCalibration = new VolumeCalibration();
            wideBandcalibration = new WideBandCalibration();
            wideBandcalibration2 = new WideBandCalibration2();
        }

        /// <summary>
        /// Pages are yielded in a fixed order: transducer, probe speaker, pressure, volume, then
        /// the two wide band pages. Because yield return is used, each enumeration walks the same
        /// instances again without creating new ones.
        /// </summary>
        public IEnumerable<ICalibrationControl> Controls
        {
            get
            {
                yield return transducerCalibration;
                yield return probeSpeakerCalibration;
                yield return pressureCalibration;
                yield return volumeCalibration;
                yield return wideBandcalibration;
                yield return wideBandcalibration2;
            }
        }

        public override string ToString()
        {
            return Seldavex.Titan.TitanPlatformCalibration.Properties.Resources.Impedance;
        }
    }
}
