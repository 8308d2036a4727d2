using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.TEOAE;
using ZALNERO.Titan.Common.Simulated;

namespace ZALNERO.Titan.Common.TitanHardware.Simulation.TEOAE
{
    /// <summary>
    /// The simulated instrument's TEOAE test. Each 100 ms block averages
    /// <see cref="SweepsPerBlock"/> sweeps of the <see cref="SimulatedEar"/> (none rejected) and
    /// reports the running state (<see cref="onTEDataReady"/>); every second the bands report
    /// their emission and noise (<see cref="onTEBandData"/>). A band passes when its emission is
    /// at least its SNR above the noise. The test runs for its duration (seconds, or sweeps when
    /// <see cref="DurationAsSeconds"/> is false; 10 s when none is set) or, with the stop
    /// criteria on, until enough bands passed after the minimum sweeps; it holds while paused,
    /// and ends with the waveforms and spectra (<see cref="onTEBulkData"/>) and the end result
    /// (<see cref="onTEEndTest"/>), then <see cref="IMeasurement.EndMeasurement"/>.
    /// </summary>
    internal class TeoaeMeasurement : ZALNERO.Titan.Common.Simulated.MeasurementBase, ITEOAEMeasurement
    {
        /// <summary>The sweeps averaged in a block of 100 ms.</summary>
        public const int SweepsPerBlock = 8;

        private const int BlockTime = 100;
        private const int DefaultDurationSeconds = 10;
        private const short SamplingRate = 30000;
        private const int FftSize = 256;
        private readonly ManualResetEvent notPaused = new ManualResetEvent(true);
        private readonly List<TEBandSettings> bands = new List<TEBandSettings>();
        private volatile bool timerDisabled;
        private volatile int extensions;

        /// <summary>Creates the test on the simulated instrument.</summary>
        public TeoaeMeasurement(IHardware hardware)
            : base(hardware)
        {
            StimulusLevel = 80;
            RecordingWindowsStart = 4;
            RecordingWindowsEnd = 18;
        }

        /// <inheritdoc />
        public override int MeasurementId => 0x00080001;

        /// <inheritdoc />
        public override Type GetInterfaceType => typeof(ITEOAEMeasurement);

        public StimulusType StimulusType { get; set; }

        public int StimulusTolerance { get; set; }

        public int WaveReproducability { get; set; }

        public double WaveReproducabilityStart { get; set; }

        public double WaveReproducabilityEnd { get; set; }

        public int TestDuration { get; set; }

        public bool DurationAsSeconds { get; set; }

        public int StimulusLevel { get; set; }

        public int Pressure { get; set; }

        public int MinSweepCount { get; set; }

        public int MinTotalOAE { get; set; }

        public int MinOAE { get; set; }

        public Ear EarSide { get; set; }

        public int MaxNoiseLevel { get; set; }

        public bool ForcedStart { get; set; }

        public int TestIndex { get; set; }

        public double RecordingWindowsStart { get; set; }

        public double RecordingWindowsEnd { get; set; }

        public int HiPassFilter { get; set; }

        public bool PassReferEnabled { get; set; }

        public bool StopCriteriaEnabled { get; set; }

        public int NoOfBandsToPass { get; set; }

        public bool AmbPressure { get; set; }

        public bool ShowSNROnBar { get; set; }

        public event OnTEDataReadyDelegate onTEDataReady;

        public event OnTEOAEBulkDataDelegate onTEBulkData;

        public event OnTEBandDataDelegate onTEBandData;

        public event OnEndTestDelegate onTEEndTest;

        public event OnTEOAEProbeDelegate onTEProbeStatus;

        public event OnTEOAESyncDelegate onTEOAESync;

        /// <summary>Returns false: the simulation has no optional features.</summary>
        public override bool GetFeatureSupported(string name) => false;

        /// <summary>Removes the band criteria.</summary>
        public void ClearCriteria()
        {
            lock (bands)
            {
                bands.Clear();
            }
        }

        /// <summary>Adds the criteria of a band.</summary>
        public void AddbandCriteria(TEBandSettings set)
        {
            lock (bands)
            {
                bands.Add(set);
            }
        }

        /// <summary>Lets a running test go on for its duration once more.</summary>
        public void Extend() => extensions++;

        /// <summary>Sets the highest noise level a sweep may have.</summary>
        public void NewMaxNoiseLevel(int level) => MaxNoiseLevel = level;

        /// <summary>Pauses a running test after the current block.</summary>
        public void Pause() => notPaused.Reset();

        /// <summary>Resumes a paused test.</summary>
        public void Resume() => notPaused.Set();

        /// <summary>Makes the test ready; the simulation needs nothing for it.</summary>
        public void Activate()
        {
        }

        /// <summary>Leaves the test mode; nothing to do in the simulation.</summary>
        public void DeActivate()
        {
        }

        /// <summary>Stops a running test.</summary>
        public void Disconnect()
        {
            if (Running)
            {
                Stop();
            }
        }

        /// <summary>Removes the time limit: the test then runs until stopped or its criteria are met.</summary>
        public void DisableTimer() => timerDisabled = true;

        /// <summary>Stops the test; a paused test is released first so that it can end.</summary>
        public override void Stop()
        {
            quitHandle.Set();
            notPaused.Set();
            base.Stop();
        }

        /// <inheritdoc />
        protected override void DoMeasurement()
        {
            TEBandSettings[] testBands;
            lock (bands)
            {
                testBands = bands.ToArray();
            }

            extensions = 0;
            int blocksPerRun = TestDuration <= 0
                ? DefaultDurationSeconds * 1000 / BlockTime
                : DurationAsSeconds ? TestDuration * 1000 / BlockTime : Math.Max(1, TestDuration / SweepsPerBlock);
            var running = new RunningData();
            var bandData = new BandData();
            bool[] passed = new bool[testBands.Length];
            int accepted = 0;
            int block = 0;
            bool stopped = false;
            while (timerDisabled && !syncMode || block < blocksPerRun * (1 + extensions))
            {
                if (!Wait())
                {
                    stopped = true;
                    break;
                }

                block++;
                accepted += SweepsPerBlock;
                double noise = SimulatedEar.TeoaeNoise(1500, accepted);
                double total = testBands.Length == 0 ? SimulatedEar.TeoaeLevel(1500, StimulusLevel) : PowerSum(testBands.Select(b => SimulatedEar.TeoaeLevel(Centre(b), StimulusLevel)));
                running.time = block * BlockTime / 1000.0;
                running.stimLevel = StimulusLevel;
                running.noiselevel = (short)Math.Round(noise);
                running.accepted = (short)accepted;
                running.rejected = 0;
                running.okSweepPCT = 100;
                running.stabilityPCT = 98;
                running.stabilityStart = 0;
                running.waverepro = (short)Math.Round(100 * (1 - Math.Pow(10, (noise - total) / 10) / (1 + Math.Pow(10, (noise - total) / 10))));
                running.fmp = (short)Math.Round(Math.Max(0, total - noise));
                running.peakPressure = (short)Pressure;
                running.ABMean = total;
                running.ABDiff = noise;
                running.totalOAEResponse = total;
                running.overload = false;
                onTEDataReady?.Invoke(running);

                if (block % (1000 / BlockTime) == 0)
                {
                    ReportBands(testBands, bandData, passed, accepted);
                }

                int passedCount = passed.Count(p => p);
                bool mandatoryPassed = testBands.Where((b, i) => b.mandatory && !passed[i]).Count() == 0;
                if (StopCriteriaEnabled && accepted >= MinSweepCount && testBands.Length > 0
                    && passedCount >= Math.Max(1, NoOfBandsToPass) && mandatoryPassed)
                {
                    break;
                }
            }

            if (!stopped)
            {
                ReportBands(testBands, bandData, passed, accepted);
                onTEBulkData?.Invoke(Bulk(testBands, accepted));
                var end = new EndTestData
                {
                    time = (short)(block * BlockTime / 1000),
                    pressure = (short)Pressure,
                    stimType = (short)StimulusType,
                    stimAvgLevel = StimulusLevel,
                    stimStability = 98,
                    stimFFTCorr = 95,
                    acceptedSweeps = (short)accepted,
                    rejectedSweeps = 0,
                    reproducability = running.waverepro,
                    fmp = running.fmp,
                    ABMean = running.ABMean,
                    ABDiff = running.ABDiff,
                    totalOAEResponse = running.totalOAEResponse,
                    dbScaleValue = 1.0,
                    actualForcedStart = ForcedStart,
                };
                onTEEndTest?.Invoke(end);
            }

            lock (this)
            {
                this.running = false;
            }

            MeasurementEnded();
        }

        private static double Centre(TEBandSettings band)
        {
            return band.centerFreq > 0 ? band.centerFreq : (band.startFreq + band.stopFreq) / 2.0;
        }

        private static double PowerSum(IEnumerable<double> levels)
        {
            double sum = levels.Sum(l => Math.Pow(10, l / 10));
            return sum > 0 ? 10 * Math.Log10(sum) : double.NaN;
        }

        private void ReportBands(TEBandSettings[] testBands, BandData bandData, bool[] passed, int accepted)
        {
            for (int i = 0; i < testBands.Length; i++)
            {
                TEBandSettings band = testBands[i];
                double signal = SimulatedEar.TeoaeLevel(Centre(band), StimulusLevel);
                double noise = SimulatedEar.TeoaeNoise(Centre(band), accepted);
                passed[i] = signal - noise >= band.SNR;
                bandData.band = band.bandNumber > 0 ? band.bandNumber : i + 1;
                bandData.start = band.startFreq;
                bandData.end = band.stopFreq;
                bandData.signal = Math.Round(signal, 1);
                bandData.noise = Math.Round(noise, 1);
                bandData.pass = passed[i];
                bandData.sumconfidence = (short)(passed[i] ? 99 : Math.Max(0, Math.Min(98, 50 + 10 * (signal - noise))));
                onTEBandData?.Invoke(bandData);
            }
        }

        /// <summary>
        /// The averaged waveforms (buffers A and B: the emission, a decaying tone burst of the
        /// bands, with independent residual noise), the stimulus, and the spectra of emission,
        /// noise and stimulus.
        /// </summary>
        private BulkData Bulk(TEBandSettings[] testBands, int accepted)
        {
            const int bufferSamples = 600;
            const int spikeSamples = 150;
            short start = (short)(RecordingWindowsStart * SamplingRate / 1000);
            var random = new Random(TestIndex * 31 + accepted);
            double noiseScale = Math.Pow(10, (SimulatedEar.TeoaeNoise(1500, accepted) - 20) / 20);
            double signalScale = Math.Pow(10, (SimulatedEar.TeoaeLevel(1500, StimulusLevel) - 20) / 20);
            var bulk = new BulkData
            {
                version = 3,
                iD = (short)TestIndex,
                samplingRate = SamplingRate,
                abBufSampCount = bufferSamples,
                abBufSampRate = SamplingRate,
                T0ABbufStart = start,
                spikeSampCount = spikeSamples,
                fFTsizeSignalNoise = FftSize,
                fFTsizeSpike = FftSize,
                aBuffer = new double[bufferSamples],
                bBuffer = new double[bufferSamples],
                spikeTime = new double[spikeSamples],
                movingSpike = new double[FftSize],
                oaeList = new double[FftSize],
                noiseList = new double[FftSize],
            };
            for (int i = 0; i < bufferSamples; i++)
            {
                double t = (start + i) / (double)SamplingRate;
                // Later latencies carry lower frequencies: the tone glides from 4 kHz to 1 kHz.
                double frequency = 4000 * Math.Pow(0.25, i / (double)bufferSamples);
                double emission = signalScale * Math.Exp(-t / 0.008) * Math.Sin(2 * Math.PI * frequency * t);
                bulk.aBuffer[i] = emission + noiseScale * (random.NextDouble() - 0.5);
                bulk.bBuffer[i] = emission + noiseScale * (random.NextDouble() - 0.5);
            }

            for (int i = 0; i < spikeSamples; i++)
            {
                double t = i / (double)SamplingRate;
                bulk.spikeTime[i] = Math.Exp(-t / 0.0003) * Math.Cos(2 * Math.PI * 3000 * t);
            }

            for (int k = 0; k < FftSize; k++)
            {
                double frequency = k * SamplingRate / (2.0 * FftSize);
                bulk.movingSpike[k] = StimulusLevel - 10 - 3 * Math.Abs(Math.Log(Math.Max(frequency, 100) / 2000.0, 2));
                bulk.oaeList[k] = SimulatedEar.TeoaeLevel(frequency, StimulusLevel) - 10;
                bulk.noiseList[k] = SimulatedEar.TeoaeNoise(frequency, accepted) - 10;
            }

            return bulk;
        }

        /// <summary>Waits for a block, holding while paused; false when the test was stopped.</summary>
        private bool Wait()
        {
            while (!notPaused.WaitOne(10, false))
            {
                if (quitHandle.WaitOne(0, false))
                {
                    return false;
                }
            }

            bool go = WaitForNextMeasurement(BlockTime);
            ResetStartTime();
            return go;
        }
    }
}
