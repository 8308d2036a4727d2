/*
 * Contract for a tube calibration: waveforms for each tube length and diameter are supplied
 * through AddData or the setters, MainReflWin runs the calibration, and the stored tube data can
 * be read back.
 */
using System.Numerics;
using ZALNERO.Titan.Common.Hardware.Structures;
using ZALNERO.Titan.Common.TitanHardware.CalibrationStructures;


namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
	public interface ICalibration
	{
		CalibrationOutput MainReflWin(bool useLargeDiameter);

		bool LargeDiameterTube { get; set; }

		double[] WaveFormTube1 { set; }

		double[] WaveFormTube2 { set; }

		double[] LongTubeData(bool largeDiameter);

		double[] ShortTubeData(bool largeDiameter);
		
		int Offset { set; }

		void AddData(double[] data, bool longTube, bool largeDiameter);

		bool Simulation { set; }
	}
}
