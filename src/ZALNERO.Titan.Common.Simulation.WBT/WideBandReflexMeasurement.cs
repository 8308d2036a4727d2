/*
 * Simulates a wide band reflex measurement that produces synthetic data in place of hardware. The
 * properties only store settings in fields, and DoMeasurement reads those fields when a run
 * starts. For each stimulus level from StartLevel to MaxLevel, it raises NewReflexStart, then
 * fifteen NewMeasuredSignal events about 60 ms apart, then NewMeasurement and EndOfSubReflex. It
 * then clears the base class running flag and calls MeasurementEnded.
 */
using System;

using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralHardware.Impedance.WBT;

namespace ZALNERO.Titan.Common.Simulation.WBT
{
	using ReflexType = ZALNERO.Common.GeneralHardware.Impedance.WBT.ReflexType;
	internal class WideBandReflexMeasurement : Simulated.MeasurementBase, ZALNERO.Common.GeneralHardware.Impedance.WBT.IWideBandReflexMeasurement
	{
		private ReflexType reflexType;
		private SignalType stimulusType;
		private StartStopMode startStopMode;
		private double testPressure;
		private OutputType outputType;
		private bool extendedRange;
        private bool autoRun;

        private int stimulusFrequency = 1000;
        private int startLevel = 80;
        private int maxLevel = 90;
        private int levelStep = 5;

        private ZALNERO.Common.GeneralHardware.Impedance.WBT.Age clientAge = ZALNERO.Common.GeneralHardware.Impedance.WBT.Age.Young;

		public WideBandReflexMeasurement(Simulated.SimulatedHardware hardware) : base(hardware) {}

		public override bool Equals(object obj)
		{
			return base.Equals (obj);
		}
		/// <summary>
		/// Reports every feature name as supported.
		/// </summary>
		public override bool GetFeatureSupported(string name)
		{
			return true;
		}
		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}
		public override Type GetInterfaceType
		{
			get {return typeof(IWideBandReflexMeasurement);}
		}
		public override int MeasurementId
		{
			get { return 0x2000A; }
		}
		public override string ToString()
		{
			return base.ToString ();
		}

		public ReflexType ReflexType
		{
			get { return reflexType; }
			set { reflexType = value; }
		}
        public ZALNERO.Common.GeneralHardware.Impedance.SignalType SignalType
		{
			get { return stimulusType; }
			set { stimulusType = value; }
		}
        /// <summary>
        /// StartMode and StopMode read and write the same startStopMode field, so setting either
        /// one changes both.
        /// </summary>
        public ZALNERO.Common.GeneralHardware.Impedance.WBT.StartStopMode StartMode
		{
			get { return startStopMode; }
			set { startStopMode = value; }
		}
        public ZALNERO.Common.GeneralHardware.Impedance.WBT.StartStopMode StopMode
		{
			get { return startStopMode; }
			set { startStopMode = value; }
		}
		public bool Extendedrange
		{
			get { return extendedRange; }
			set { extendedRange = value; }
		}
		public OutputType Output
		{
			get { return outputType; }
			set { outputType = value; }
		}

		public int StimulusFrequency
		{
			get { return stimulusFrequency; }
			set { stimulusFrequency = value; }
		}
		public int StartLevel
		{
			get { return startLevel; }
			set { startLevel = value; }
		}
		public int MaxLevel
		{
			get { return maxLevel; }
			set { maxLevel = value; }
		}
		public int LevelStep
		{
			get { return levelStep; }
			set { levelStep = value; }
		}
		public double Pressure
		{
			get { return testPressure; }
			set { testPressure = value; }
		}

        public event NewWideBandReflexMeasurement NewMeasurement;
        public event NewWideBandRefelxSignal NewMeasuredSignal;
		public event ReflexStartDelegate NewReflexStart;
        public event EndOfSubReflexDelegate EndOfSubReflex;

        public Age ClientAge
		{
			get { return clientAge;  }
			set { clientAge = value; }
		}

        public bool AutoStart
        {
            get { return autoRun; }
            set { autoRun = value; }
        }
		protected override void DoMeasurement ()
		{
			// These arrays are allocated once and overwritten in place at each step, so event
			// handlers receive the same instances every time.
			double[] maximumSignal = new double[120];
			double[] minimumSignal = new double[120];
			double[] averageFrequency;
			double[] absorbanceTime = new double[248];
			double[] averageAbsorbanceFrequency;

			double[] absorbanceFrequency = new double[64 * 4];

			bool readyToRun = true;
			WideBandAbsorbanceAndFrequencyConverter converter = new WideBandAbsorbanceAndFrequencyConverter();

			// When reflexType has its zero value, this overwrites the stored step for later runs
			// as well. With the defaults 80 to 90, the levels become 80 through 90, eleven in all,
			// instead of 80, 85 and 90.
			if (reflexType == default(ReflexType))
				levelStep = 1;

			int level = startLevel;
			// The loop only ends if levelStep is positive.
			while (level <= maxLevel)
			{
				readyToRun = true;
				if (NewReflexStart != null)
				{
					NewReflexStart(level, testPressure);
				}

				// readyToRun starts each level true, so odd subs emit a narrow pulse of ±1.0 at
				// samples 51–59. Even subs emit the wider level-scaled band at samples 11–99.
				for (int sub = 1; sub < 10; sub++)
				{
					System.Threading.Thread.Sleep(60);
					if (readyToRun)
					{
						readyToRun = false;
						for (int j = 0; j < maximumSignal.Length; j++)
						{
							if (j > 50 && j < 60)
							{
								maximumSignal[j] = 1.0;
								minimumSignal[j] = -1.0;
							}
							else
							{
								maximumSignal[j] = 0.0;
								minimumSignal[j] = 0.0;
							}
						}
					}
					else
					{
						readyToRun = true;
						for (int j = 0; j < maximumSignal.Length; j++)
						{
							if (j > 10 && j < 100)
							{
								// At level 80 this gives a maximum of 1.0 and a minimum of -1.0; at 90 it gives
								// 1.5 and -1.5.
								maximumSignal[j] = level * 0.05 - 3;
								minimumSignal[j] = 3 - level * 0.05;
							}
							else
							{
								maximumSignal[j] = 0.0;
								minimumSignal[j] = 0.0;
							}
						}
					}
					if (NewMeasuredSignal != null)
					{
						// The two leading arguments bound each sub window: sub 1 gives 0 and 100,
						// and sub 9 gives 800 and 900.
						NewMeasuredSignal(sub * 100 - 100, sub * 100, minimumSignal, maximumSignal, level);
					}
				}

				// Subs 10 to 15 continue the windows up to 1400–1500 with flat zero traces.
				for (int sub = 10; sub < 16; sub++)
				{
					System.Threading.Thread.Sleep(60);
					for (int j = 0; j < maximumSignal.Length; j++)
					{
						maximumSignal[j] = 0.0;
						minimumSignal[j] = 0.0;
					}
					if (NewMeasuredSignal != null)
					{
						NewMeasuredSignal(sub * 100 - 100, sub * 100, minimumSignal, maximumSignal, level);
					}
				}

				bool reflexDetected = false;

				// With the default MaxLevel of 90, this is never true.
				if (level > 90)
					reflexDetected = true;

				for (int j = 0; j < absorbanceTime.Length; j++)
				{
					// Writes one sine period (6.28 as 2π) over the 248 samples. Its amplitude is
					// level*0.05-3, which is 1.0 at level 80.
					absorbanceTime[j] = (level * 0.05 - 3) * Math.Sin(j / (double)absorbanceTime.Length * 6.28);
				}
				for (int j = 0; j < absorbanceFrequency.Length; j++)
				{
					// Only bins 50 to 200 get a value: 20 at level 80 and 25 at level 90.
					if (j < 50 || j > 200)
					{
						absorbanceFrequency[j] = 0.0;
					}
					else
					{
						absorbanceFrequency[j] = (level * 0.05 - 2) * 10;
					}
				}
				converter.CalculateFrequenciesForOctaveAveraging(24, out averageFrequency);
				// The averaged absorbance comes from the time-domain sine. The flat-band
				// absorbanceFrequency array is passed to NewMeasurement unchanged.
				converter.CalculateOctaveAveragedAbsorbances(24, absorbanceTime, out averageAbsorbanceFrequency);

				if (NewMeasurement != null)
					NewMeasurement(averageFrequency, averageAbsorbanceFrequency, -2, 8, absorbanceFrequency, level);
				if (EndOfSubReflex != null)
					EndOfSubReflex(reflexDetected, level / 70, 0.1);

				level += levelStep;
			}
			// Clears running under the object lock before MeasurementEnded is called.
			lock (this)
			{
				running = false;
			}
			MeasurementEnded();
		}
    }
}
