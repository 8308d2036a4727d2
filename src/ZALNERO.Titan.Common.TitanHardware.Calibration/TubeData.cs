namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    /// <summary>
    /// All lengths are in meters. A default TubeData has every number at zero and both tube id
    /// strings null.
    /// </summary>
    public struct TubeData
    {
        /// <summary>
        /// length of long tube in meters
        /// </summary>
        public double LongTubeLength;
        /// <summary>
        /// length of large long tube in meters
        /// </summary>
        public double LargeLongTubeLength;
        /// <summary>
        /// length of small long tube in meters
        /// </summary>
        public double SmallLongTubeLength;

        /// <summary>
        /// length of short tube in meters
        /// </summary>
        public double ShortTubeLength;

        /// <summary>
        /// length of large short tube in meters
        /// </summary>
        public double LargeShortTubeLength;

        /// <summary>
        /// length of small short tube in meters
        /// </summary>
        public double SmallShortTubeLength;

        /// <summary>
        /// Unlike the other fields, TubeDiam can hold an index rather than a diameter, so do not
        /// scale or convert it without knowing which meaning applies.
        /// </summary>
        public double TubeDiam;        // diameter of waveform tubes, or special shaped index in case of UI3, UI4 and CALL.
        public double SmallTubeDiameter;       // diameter of the ear tips
        public double LargeTubeDiameter;       // diameter of the ear tips for the large size numbers
        /// <summary>
        /// The Start/EndIncident/EndAmp triple comes in three sets: default, Large and Small. Keep
        /// all three in step when adding or changing one.
        /// </summary>
        public double StartAmp;        // amplitude before filtering at which waveform is used starting 25
        public double EndIncident;     // amplitude before filtering at which waveform stops 45
        public double EndAmp;          // amplitude before filtering at which the incident wave reaches 0.0391*EndIncident ~= 1.75000
        public double LargeStartAmp;        // amplitude before filtering at which waveform is used starting 25 for large size earpieces
        public double LargeEndIncident;     // amplitude before filtering at which waveform stops 45 for large size earpieces
        public double LargeEndAmp;          // amplitude before filtering at which the incident wave reaches 0.0391*EndIncident ~= 1.75000 for large size earpieces
        public double SmallStartAmp;        // amplitude before filtering at which waveform is used starting 25 for small size earpieces
        public double SmallEndIncident;     // amplitude before filtering at which waveform stops 45 for small size earpieces
        public double SmallEndAmp;          // amplitude before filtering at which the incident wave reaches 0.0391*EndIncident ~= 1.75000 for small size earpieces

        /// <summary>
        /// Threhold value to calc ThresholdEndSample based on window amplitude threshold.  36 for TITAN and 35 for UI3, UI4 and CALL.
        /// </summary>
        public int ThresholdEndSample;

        /// <summary>
        /// Multipliers used in some cases that the last samples of the reflection and the incident is close to the same.
        /// 1.05 for TITAN and 1.075 for UI3, UI4 and CALL.
        /// </summary>
        public double Mult1;

        /// <summary>
        /// 1.03 for TITAN and 1.02 for UI3, UI4 and CALL.
        /// </summary>
        public double Mult2;

        /// <summary>
        /// 3.25 for TITAN and 3.0 for UI3, UI4 and CALL.
        /// </summary>
        public double Mult3;

        /// <summary>
        /// nm1, nm2 and nh also come in default, Large and Small variants; the per-product values
        /// in these comments are the same in all three.
        /// </summary>
        public int nm1;      // number of averaged samples for the last part of the incident waveform (end of the acoustic source) 1 for TITAN and CALL and UI3 and UI4.
        public int nm2;      // number of averaged samples for the last part of the response waveform. 4 for TITAN, and CALL and 1 for UI3 and UI4.
        public int nh;               // number of samples to ignore between both averages. 3 for TITAN and CALL, and 4 for UI3 and UI4.
        public int nm1Large;      // number of averaged samples for the last part of the incident waveform (end of the acoustic source) 1 for TITAN and CALL and UI3 and UI4 for large size earpieces.
        public int nm2Large;      // number of averaged samples for the last part of the response waveform. 4 for TITAN, and CALL and 1 for UI3 and UI4 for large size earpieces.
        public int nhLarge;               // number of samples to ignore between both averages. 3 for TITAN and CALL, and 4 for UI3 and UI4 for large size earpieces.
        public int nm1Small;      // number of averaged samples for the last part of the incident waveform (end of the acoustic source) 1 for TITAN and CALL and UI3 and UI4 for small size earpieces.
        public int nm2Small;      // number of averaged samples for the last part of the response waveform. 4 for TITAN, and CALL and 1 for UI3 and UI4 for small size earpieces.
        public int nhSmall;               // number of samples to ignore between both averages. 3 for TITAN and CALL, and 4 for UI3 and UI4 for small size earpieces.

        /// <summary>
        /// is the desired SPL.  TITAN ? CALL and UI3 and UI4.
        /// </summary>
        public double SPLDesired;

        /// <summary>
        /// 40 loops - Minimize CHI inside the loop with approximations
        /// </summary>
        public double Chi;

        /// <summary>
        /// Sweep to choose minimization options.  3-gh_search, 2-bisection and 1-vanna
        /// </summary>
        public int chiSW;

        /// <summary>
        /// ChiMin and ChiMax are separate from Chi and chiSW; nothing here enforces ChiMin &lt;=
        /// ChiMax.
        /// </summary>
        public double ChiMin;
        public double ChiMax;
        public double ErrRefl;

        //Strings used to identify the calibration tubes that can change over time.
        public string ShortTubeId;
        public string LongTubeId;
    }
}
