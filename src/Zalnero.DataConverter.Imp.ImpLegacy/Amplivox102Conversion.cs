/*
 * Converts one parsed AmpliVox102Struct record into tympanometry and acoustic-reflex measurements
 * held by the ImpedanceDataManager given at construction. Load handles each ear on its own. When
 * an ear's tymp flag is 1 and its start offset is in range, it adds one measurement to the 226
 * set, copies the sweep settings and adds up to 100 points whose pressures step linearly from the
 * start pressure toward the stop pressure. When an ear's stapedial flag is 1, it adds four reflex
 * measurements, one per tone, each filled with 25 points cut from one 100-entry array.
 * Measurements are requested in the order left tymp, right tymp, left reflexes, right reflexes,
 * and the class holds no state of its own beyond the manager reference.
 */
using Zalnero.DataConverter.Imp.DataClasses;
using System;


namespace Zalnero.DataConverter.Imp.ImpLegacy
{
    internal class Amplivox102Conversion: IConversion
    {
        /// <summary>
        /// The manager whose tympDataSet226 and reflexDataSet receive every measurement built here;
        /// nothing is returned, so results reach the caller only through these shared data sets.
        /// </summary>
        private readonly ImpedanceDataManager impDataManager;

        internal Amplivox102Conversion(ImpedanceDataManager impDataManager)
        {
            this.impDataManager = impDataManager;
        }

        /// <summary>
        /// Each of the four sections (left tymp, right tymp, left reflex, right reflex) is gated by
        /// its own flag, so one record yields between zero and two tymps and between zero and eight
        /// reflex measurements.
        /// </summary>
        internal void Load(AmpliVox102Struct data)
        {
            // Only a flag of exactly 1 counts; an offset of zero uses the whole sample array, an
            // offset from 1 to 99 that fits the array skips leading samples, and any other offset
            // adds no left tymp.
            if (data.leftData.TympArrayProcessed == 1)//Tymps are included
            {
                if (data.leftData.TympStartOffset == 0)
                {
                    var myTymp = impDataManager.tympDataSet226.AddTympMeasurement(0, 226);
                    myTymp.Ear = 1;
                    myTymp.Gradient = data.leftData.Gradient;
                    myTymp.GradientUnit = 0; //Not used in convertion, all integrate.

                    // The point count is fixed at 100 rather than taken from the array, so on this
                    // path indices 0 to 99 of TympArray are read directly.
                    myTymp.NumberOfPoints = 100;
                    myTymp.Pressure = data.leftData.peakPressure;
                    myTymp.ProbeToneFrequency = data.leftData.TympToneFrequencyUsed;
                    myTymp.StartPressure = data.leftData.NominalSweepStartPressure;
                    myTymp.StopPressure = data.leftData.NominalSweepEndPressure;
                    myTymp.Volume = data.leftData.EarCanalVolume;
                    myTymp.Compliance = data.leftData.MaximumCompliance;

                    //Tymp points
                    double pressureFactor = 0.01 * Math.Abs(myTymp.StartPressure - myTymp.StopPressure);
                    // The step is one hundredth of the sweep span, negated when the sweep runs
                    // downward; start 200 and stop -400 give a span of 600, a step of 6, flipped
                    // to -6.
                    if (myTymp.StartPressure > myTymp.StopPressure)
                    {
                        pressureFactor = pressureFactor * -1;
                    }

                    // Point i sits at StartPressure plus i steps; with start 200 and step -6, i =
                    // 0 gives 200 and i = 99 gives -394, one step short of the stop pressure.
                    for (var i = 0; i < myTymp.NumberOfPoints; i++)
                    {
                        // Each stored admittance is the raw sample plus EarCanalVolume, not the
                        // array value alone.
                        var admittance = data.leftData.TympArray[i] + myTymp.Volume;
                        // The int cast truncates toward zero: start -200, stop 199 gives a step of
                        // 3.99, and i = 1 yields -196.01, stored as -196.
                        var pressure = (int) (myTymp.StartPressure + (i * pressureFactor));
                        myTymp.TympPoints.Add(new TympPoint(pressure, admittance));
                    }
                }
                else if (0 < data.leftData.TympStartOffset && data.leftData.TympStartOffset < 100 && data.leftData.TympStartOffset < data.leftData.TympArray.Length)
                {
                    var myTymp = impDataManager.tympDataSet226.AddTympMeasurement(0, 226);
                    myTymp.Ear = 1;
                    myTymp.Gradient = data.leftData.Gradient;
                    myTymp.GradientUnit = 0;                   //Not used in convertion, all integrate.

                    // NumberOfPoints still records 100 here although only 100 minus the offset
                    // points are added to TympPoints.
                    myTymp.NumberOfPoints = 100;
                    myTymp.Pressure = data.leftData.peakPressure;
                    myTymp.ProbeToneFrequency = data.leftData.TympToneFrequencyUsed;
                    myTymp.StartPressure = data.leftData.NominalSweepStartPressure;
                    myTymp.StopPressure = data.leftData.NominalSweepEndPressure;
                    myTymp.Volume = data.leftData.EarCanalVolume;
                    myTymp.Compliance = data.leftData.MaximumCompliance;

                    //Tymp points
                    double pressureFactor = 0.01 * Math.Abs(myTymp.StartPressure - myTymp.StopPressure);
                    if (myTymp.StartPressure > myTymp.StopPressure)
                    {
                        pressureFactor = pressureFactor * -1;
                    }

                    // Reads indices from the offset through 99, so offset 1 gives 99 points and
                    // offset 99 gives one.
                    for (var i = data.leftData.TympStartOffset; i < myTymp.NumberOfPoints; i++)
                    {
                        var admittance = data.leftData.TympArray[i] + myTymp.Volume;
                        var pressure = (int) (myTymp.StartPressure + (i * pressureFactor));
                        myTymp.TympPoints.Add(new TympPoint(pressure, admittance));
                    }
                }
            }

            // The right ear takes the same offsets as the left: samples before the offset are
            // skipped, and pressure still uses the absolute index.
            if (data.rightData.TympArrayProcessed == 1 && 0 <= data.rightData.TympStartOffset && data.rightData.TympStartOffset < 100 && data.rightData.TympStartOffset < data.rightData.TympArray.Length)
            {
                var myTymp = impDataManager.tympDataSet226.AddTympMeasurement(1, 226);
                myTymp.Ear = 0;
                myTymp.Gradient = data.rightData.Gradient;
                myTymp.GradientUnit = 0;                                             //Not used in convertion, all integrate.

                // As on the left, this stays 100 even when an offset shortens TympPoints.
                myTymp.NumberOfPoints = 100;
                myTymp.Pressure = data.rightData.peakPressure;
                myTymp.ProbeToneFrequency = data.rightData.TympToneFrequencyUsed;
                myTymp.StartPressure = data.rightData.NominalSweepStartPressure;
                myTymp.StopPressure = data.rightData.NominalSweepEndPressure;
                myTymp.Volume = data.rightData.EarCanalVolume;
                myTymp.Compliance = data.rightData.MaximumCompliance;

                //Tymp points
                double pressureFactor = 0.01 * Math.Abs(myTymp.StartPressure - myTymp.StopPressure);
                if (myTymp.StartPressure > myTymp.StopPressure)
                {
                    pressureFactor = pressureFactor * -1;
                }

                for (var i = data.rightData.TympStartOffset; i < myTymp.NumberOfPoints; i++)
                {
                    var admittance = data.rightData.TympArray[i] + myTymp.Volume;
                    var pressure = (int) (myTymp.StartPressure + (i * pressureFactor));
                    myTymp.TympPoints.Add(new TympPoint(pressure, admittance));
                }
            }

            // The x spacing for reflex points: 25 points per tone, 50 apart, give values 0, 50, up
            // to 1200 for both ears.
            var increment = 50.0;

            // With the flag at 1, four left-ear reflex measurements are made, one per entry 0 to 3
            // of StapToneFrequenciesUsed, each with Type 13, on time 0, off time 1500 and the
            // shared PressureAtWhichReflexWasPerformed.
            if (data.leftData.StapResultsProcessed == 1)
            {
                var leftReflex1 = impDataManager.reflexDataSet.AddReflexMeasurement();
                leftReflex1.Type = 13;
                leftReflex1.Frequency = data.leftData.StapToneFrequenciesUsed[0];
                // For tones 1 to 3, a lowest level of 0 is replaced by StapToneDbLevelUsed[3], the
                // fourth used level, whatever the tone.
                leftReflex1.Level = data.leftData.ReflexResultsPerTone1.LowestSPLAtWhichReflexFound;

                if (leftReflex1.Level == 0)
                {
                    leftReflex1.Level = data.leftData.StapToneDbLevelUsed[3];
                }
                leftReflex1.Pressure = data.leftData.PressureAtWhichReflexWasPerformed;

                leftReflex1.Ear = 1; //Left
                leftReflex1.Testid = 0; //Not use since it a new  measurement

                leftReflex1.OnTime = 0;
                leftReflex1.OffTime = 1500;

                // ReflexDetected is only ever set to true here; for any other flag value it keeps
                // whatever AddReflexMeasurement gave it.
                if (data.leftData.ReflexResultsPerTone1.AtLeastOneReflexDetected == 1)
                {
                    leftReflex1.ReflexDetected = true;
                }

                var leftReflex2 = impDataManager.reflexDataSet.AddReflexMeasurement();
                leftReflex2.Type = 13;
                leftReflex2.Frequency = data.leftData.StapToneFrequenciesUsed[1];
                leftReflex2.Level = data.leftData.ReflexResultsPerTone2.LowestSPLAtWhichReflexFound;

                if (leftReflex2.Level == 0)
                {
                    leftReflex2.Level = data.leftData.StapToneDbLevelUsed[3];
                }
                leftReflex2.Pressure = data.leftData.PressureAtWhichReflexWasPerformed;

                leftReflex2.Ear = 1; //Left
                leftReflex2.Testid = 0; //Not use since it a new measurement

                leftReflex2.OnTime = 0;
                leftReflex2.OffTime = 1500;

                if (data.leftData.ReflexResultsPerTone2.AtLeastOneReflexDetected == 1)
                {
                    leftReflex2.ReflexDetected = true;
                }

                var leftReflex3 = impDataManager.reflexDataSet.AddReflexMeasurement();
                leftReflex3.Type = 13;
                leftReflex3.Frequency = data.leftData.StapToneFrequenciesUsed[2];
                leftReflex3.Level = data.leftData.ReflexResultsPerTone3.LowestSPLAtWhichReflexFound;

                if (leftReflex3.Level == 0)
                {
                    leftReflex3.Level = data.leftData.StapToneDbLevelUsed[3];
                }
                leftReflex3.Pressure = data.leftData.PressureAtWhichReflexWasPerformed;

                leftReflex3.Ear = 1; //Left
                leftReflex3.Testid = 0; //Not use since it a new measurement

                leftReflex3.OnTime = 0;
                leftReflex3.OffTime = 1500;

                if (data.leftData.ReflexResultsPerTone3.AtLeastOneReflexDetected == 1)
                {
                    leftReflex3.ReflexDetected = true;
                }

                var leftReflex4 = impDataManager.reflexDataSet.AddReflexMeasurement();
                leftReflex4.Type = 13;
                leftReflex4.Frequency = data.leftData.StapToneFrequenciesUsed[3];
                leftReflex4.Level = data.leftData.ReflexResultsPerTone4.LowestSPLAtWhichReflexFound;

                // For the fourth tone at 4000, a zero level is chosen from the gap between the
                // first two used levels: a gap of 10 gives 90, a gap of 5 gives 95, and anything
                // else falls back to StapToneDbLevelUsed[3]; used levels 70 and 80 give 90, and
                // any other frequency takes the fallback directly.
                if (leftReflex4.Level == 0)
                {
                    if (leftReflex4.Frequency == 4000)
                    {
                        if (data.leftData.StapToneDbLevelUsed[1] - data.leftData.StapToneDbLevelUsed[0] == 10) //Start even
                        {
                            leftReflex4.Level = 90;
                        }
                        else if (data.leftData.StapToneDbLevelUsed[1] - data.leftData.StapToneDbLevelUsed[0] == 5) //Start old
                        {
                            leftReflex4.Level = 95;
                        }
                        else
                        {
                            leftReflex4.Level = data.leftData.StapToneDbLevelUsed[3];
                        }
                    }
                    else
                    {
                        leftReflex4.Level = data.leftData.StapToneDbLevelUsed[3];
                    }
                }

                leftReflex4.Pressure = data.leftData.PressureAtWhichReflexWasPerformed;

                leftReflex4.Ear = 1; //Left
                leftReflex4.Testid = 0; //Not use since it a new measurement

                leftReflex4.OnTime = 0;
                leftReflex4.OffTime = 1500;

                if (data.leftData.ReflexResultsPerTone4.AtLeastOneReflexDetected == 1)
                {
                    leftReflex4.ReflexDetected = true;
                }

                // StapedialProcessedDataArray is read as four consecutive blocks of 25, one per
                // tone, so 100 entries are read and block i goes to reflex i + 1; i = 2, j = 4
                // reads index 54 and stores it on the third reflex with x value 200.
                for (var i = 0; i < 4; i++)
                {
                    for (var j = 0; j < 25; j++)
                    {
                        var index = 25*i + j;
                        var admittance = data.leftData.StapedialProcessedDataArray[index];
                        var pressure = (int) (Math.Round(j*increment));

                        if (i == 0)
                        {
                            // ReflexPoint takes the admittance first and the stepped value second,
                            // the reverse of the TympPoint argument order above, so swapping them
                            // would mix the axes without any error.
                            leftReflex1.ReflexPoints.Add(new ReflexPoint(admittance, pressure));

                        }
                        else if (i == 1)
                        {
                            leftReflex2.ReflexPoints.Add(new ReflexPoint(admittance, pressure));

                        }
                        else if (i == 2)
                        {
                            leftReflex3.ReflexPoints.Add(new ReflexPoint(admittance, pressure));

                        }
                        else if (i == 3)
                        {
                            leftReflex4.ReflexPoints.Add(new ReflexPoint(admittance, pressure));

                        }
                    }
                }
            }

            // Mirrors the left-ear block with Ear 0 and the right-ear fields, so a change to one
            // side's level rules or point layout must be made on both.
            if (data.rightData.StapResultsProcessed == 1)
            {
                var rightReflex1 = impDataManager.reflexDataSet.AddReflexMeasurement();
                rightReflex1.Type = 13;
                rightReflex1.Frequency = data.rightData.StapToneFrequenciesUsed[0];
                rightReflex1.Level = data.rightData.ReflexResultsPerTone1.LowestSPLAtWhichReflexFound;

                if (rightReflex1.Level == 0)
                {
                    rightReflex1.Level = data.rightData.StapToneDbLevelUsed[3];
                }
                rightReflex1.Pressure = data.rightData.PressureAtWhichReflexWasPerformed;

                rightReflex1.Ear = 0; 
                rightReflex1.Testid = 0; //Not use since it a new measurement

                rightReflex1.OnTime = 0;
                rightReflex1.OffTime = 1500;

                if (data.rightData.ReflexResultsPerTone1.AtLeastOneReflexDetected == 1)
                {
                    rightReflex1.ReflexDetected = true;
                }

                var rightReflex2 = impDataManager.reflexDataSet.AddReflexMeasurement();
                rightReflex2.Type = 13;
                rightReflex2.Frequency = data.rightData.StapToneFrequenciesUsed[1];
                rightReflex2.Level = data.rightData.ReflexResultsPerTone2.LowestSPLAtWhichReflexFound;

                if (rightReflex2.Level == 0)
                {
                    rightReflex2.Level = data.rightData.StapToneDbLevelUsed[3];
                }
                rightReflex2.Pressure = data.rightData.PressureAtWhichReflexWasPerformed;

                rightReflex2.Ear = 0; 
                rightReflex2.Testid = 0; //Not use since it a new measurement

                rightReflex2.OnTime = 0;
                rightReflex2.OffTime = 1500;

                if (data.rightData.ReflexResultsPerTone2.AtLeastOneReflexDetected == 1)
                {
                    rightReflex2.ReflexDetected = true;
                }

                var rightReflex3 = impDataManager.reflexDataSet.AddReflexMeasurement();
                rightReflex3.Type = 13;
                rightReflex3.Frequency = data.rightData.StapToneFrequenciesUsed[2];
                rightReflex3.Level = data.rightData.ReflexResultsPerTone3.LowestSPLAtWhichReflexFound;

                if (rightReflex3.Level == 0)
                {
                    rightReflex3.Level = data.rightData.StapToneDbLevelUsed[3];
                }
                rightReflex3.Pressure = data.rightData.PressureAtWhichReflexWasPerformed;

                rightReflex3.Ear = 0;
                rightReflex3.Testid = 0; //Not use since it a new measurement

                rightReflex3.OnTime = 0;
                rightReflex3.OffTime = 1500;

                if (data.rightData.ReflexResultsPerTone3.AtLeastOneReflexDetected == 1)
                {
                    rightReflex3.ReflexDetected = true;
                }

                var rightReflex4 = impDataManager.reflexDataSet.AddReflexMeasurement();
                rightReflex4.Type = 13;
                rightReflex4.Frequency = data.rightData.StapToneFrequenciesUsed[3];
                rightReflex4.Level = data.rightData.ReflexResultsPerTone4.LowestSPLAtWhichReflexFound;

                // The same 4000 rule as on the left applies, using the right ear's first two used
                // levels.
                if (rightReflex4.Level == 0)
                {
                    if (rightReflex4.Frequency == 4000)
                    {
                        if (data.rightData.StapToneDbLevelUsed[1] - data.rightData.StapToneDbLevelUsed[0] == 10) //Start even
                        {
                            rightReflex4.Level = 90;
                        }
                        else if (data.rightData.StapToneDbLevelUsed[1] - data.rightData.StapToneDbLevelUsed[0] == 5) //Start old
                        {
                            rightReflex4.Level = 95;
                        }
                        else
                        {
                            rightReflex4.Level = data.rightData.StapToneDbLevelUsed[3];
                        }
                    }
                    else
                    {
                        rightReflex4.Level = data.rightData.StapToneDbLevelUsed[3];
                    }
                }
                rightReflex4.Pressure = data.rightData.PressureAtWhichReflexWasPerformed;

                rightReflex4.Ear = 0;
                rightReflex4.Testid = 0; //Not use since it a new measurement

                rightReflex4.OnTime = 0;
                rightReflex4.OffTime = 1500;

                if (data.rightData.ReflexResultsPerTone4.AtLeastOneReflexDetected == 1)
                {
                    rightReflex4.ReflexDetected = true;
                }

                // Same 25-per-tone slicing as the left ear, read from the right ear's array.
                for (var i = 0; i < 4; i++)
                {
                    for (var j = 0; j < 25; j++)
                    {
                        var index = 25 * i + j;
                        var admittance = data.rightData.StapedialProcessedDataArray[index];
                        var pressure = (int)(Math.Round(j * increment));

                        if (i == 0)
                        {
                            rightReflex1.ReflexPoints.Add(new ReflexPoint(admittance, pressure));

                        }
                        else if (i == 1)
                        {
                            rightReflex2.ReflexPoints.Add(new ReflexPoint(admittance, pressure));

                        }
                        else if (i == 2)
                        {
                            rightReflex3.ReflexPoints.Add(new ReflexPoint(admittance, pressure));

                        }
                        else if (i == 3)
                        {
                            rightReflex4.ReflexPoints.Add(new ReflexPoint(admittance, pressure));

                        }
                    }
                }
            }
        }
    }
}
