namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
	using ZALNERO.Common.GeneralSuiteAndModuleInterface;
	using Impedance.Enums;

	/// <summary>
	/// Records a detected reflex level together with the conditions it was measured under. The
	/// checks below decide whether it matches a new test.
	/// </summary>
	public class DetectedReflexInfo
	{
		private Output output;
		private Stimulus stimulus;
		private EarSide earSide;
		private int detectedReflexLevel;
		/// <summary>
		/// The defaults BOX, 5 and 80 are the same values that CanUseDetectedReflex requires.
		/// </summary>
		private TestStopCriteria testStopCriteria = TestStopCriteria.BOX;
		private int increaseLevel = 5;
		private int startLevel = 80;
        public DetectedReflexInfo()
        {
            this.detectedReflexLevel = 0;
            earSide = EarSide.left;
            this.output = Output.RELB;
            this.stimulus = Stimulus.SM;
        }
        /// <summary>
        /// Compares ear, output and stimulus with the arguments. The other three checks look only
        /// at the stored values: the criteria must be BOX, the increase at most 5 and the start
        /// level at most 80. tStopCriteria, increasLevel and stLevel are not read.
        /// </summary>
        public bool CanUseDetectedReflex(EarSide ear, Output outp, Stimulus stim, TestStopCriteria tStopCriteria, int increasLevel, int stLevel)
		{
            if (this.earSide != ear) return false;
			if (this.output != outp) return false; //RELB and REAC
		    if (this.stimulus != stim) return false; // wenn die Reize verschieden sind
		    if (TestStopCriteria.BOX != this.testStopCriteria) return false; //incr val test
            if (increaseLevel > 5) return false; //Letztes Level < Testlevel
            if (this.startLevel > 80) return false; //Start Pegel > Testlevel

            return true;
		}

        /// <summary>
        /// Ear, output, stimulus, criteria and increase must match exactly. The stored start level
        /// may be at or below stLevel, so a reflex found from 70 matches a test starting at 80.
        /// </summary>
        public bool HasDetectedReflex(EarSide ear, Output outp, Stimulus stim, TestStopCriteria tStopCriteria, int incrLevel, int stLevel)
		{
            if (this.earSide != ear) return false;
            if (this.output != outp) return false; //RELB and REAC
            if (this.stimulus != stim) return false; // wenn die Reize verschieden sind
            if (this.testStopCriteria != tStopCriteria) return false; //incr val test
            if (this.increaseLevel != incrLevel) return false; //Letztes Level < Testlevel
            if (this.startLevel > stLevel) return false; //Start Pegel > Testlevel

            return true;
		}

        /// <summary>
        /// Every field must match exactly, including the start level, unlike HasDetectedReflex.
        /// </summary>
        public bool IsEqual(EarSide ear, Output outp, Stimulus stim, TestStopCriteria tStopCriteria, int incrLevel, int stLevel)
		{
            if (this.earSide != ear) return false;
            if (this.output != outp) return false; //RELB and REAC
            if (this.stimulus != stim) return false; // wenn die Reize verschieden sind
            if (this.testStopCriteria != tStopCriteria) return false; //incr val test
            if (this.increaseLevel != incrLevel) return false;
            if (this.startLevel != stLevel) return false;

            return true;
		}

		/// <summary>
		/// Stop Criteria
		/// </summary>
		public TestStopCriteria TestStopCriteria
		{
			get { return testStopCriteria; }
			set { this.testStopCriteria = value; }
		}

		/// <summary>
		/// Increase Level
		/// </summary>
		public int IncreaseLevel
		{
			get { return increaseLevel; }
			set { this.increaseLevel = value; }
		}

		/// <summary>
		/// Start Level
		/// </summary>
		public int StartLevel
		{
			get { return startLevel; }
			set { this.startLevel = value; }
		}

		/// <summary>
		/// Output on wich the reflex is measured
		/// </summary>
		public Output Output
		{
			get { return output; }
			set { output = value; }
		}

		/// <summary>
		/// Stimulus of the reflex
		/// </summary>
		public Stimulus Stimulus
		{
			get { return stimulus; }
			set { stimulus = value; }
		}

		/// <summary>
		/// Test Side
		/// </summary>
		public EarSide EarSide
		{
			get { return earSide; }
			set { earSide = value; }
		}

		/// <summary>
		/// Detected reflex level
		/// </summary>
		public int DetectedReflexLevel
		{
			get { return detectedReflexLevel; }
			set { detectedReflexLevel = value; }
		}
	}
}
