/*
 * Drives a TEOAE measurement on Titan hardware and turns its replies into events for the
 * application. Outgoing commands (setup, band setup, start/stop, ear, noise limit, pressure) are
 * built under a shared lock and sent over the hardware communication object. Incoming hardware
 * events are parsed on the communication side into shared fields, each parse queues an event type,
 * and a background worker drains that queue and raises the matching public events. Activate must
 * run before events flow, because it starts the worker and registers the receivers. DeActivate
 * removes the receivers and stops the worker. A stored measurement record is decoded separately
 * and reported through the sync event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Threading;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Common.GeneralHardware.TEOAE;

namespace ZALNERO.Titan.Common.TitanHardware.TEOAE
{
    using ProbeStatus = ZALNERO.Common.GeneralHardware.TEOAE.ProbeStatus;
    partial class TeoaeMeasurement : MeasurementBase, ITEOAEMeasurement
    {
        /// <summary>
        /// Static, so every instance of this class locks on the same object; send methods, event
        /// parsers, the event queue and the worker's dispatch loop are all serialized by it.
        /// </summary>
        private static readonly object LockObject = new object();

		#region Events

        /// <summary>
        /// Raised only from the background worker, with the running-status values last parsed into
        /// eventReadyData.
        /// </summary>
        public event OnTEDataReadyDelegate onTEDataReady;

        public event OnEndTestDelegate onTEEndTest;

        /// <summary>
        /// Raised from the worker with a ProbeStatus decoded from the low 16 bits of
        /// eventProbeStatus.
        /// </summary>
        public event OnTEOAEProbeDelegate onTEProbeStatus;

        public event OnTEOAEBulkDataDelegate onTEBulkData;

        /// <summary>
        /// Unlike the other events, this one is raised directly by ProcessHardwareMeasurement on
        /// the caller's thread, not through the worker queue.
        /// </summary>
        public event OnTEOAESyncDelegate onTEOAESync;

        public event OnTEBandDataDelegate onTEBandData;

		#endregion

        #region Threading

        /// <summary>
        /// Runs the dispatch loop in eventBackgroundWorker_DoWork; started by Activate and ended by
        /// DeActivate.
        /// </summary>
        private readonly BackgroundWorker eventBackgroundWorker = new BackgroundWorker();
        /// <summary>
        /// Signalled by AddEvent when the queue gains an entry and by DeActivate to wake the worker
        /// so it can exit; reset by the worker after each drain.
        /// </summary>
        private readonly ManualResetEvent eventReady = new ManualResetEvent(false);

        /// <summary>
        /// Shared by the live bulk-data parser and the stored-record decoder; the worker hands
        /// whatever it holds at dispatch time to onTEBulkData.
        /// </summary>
        private BulkData eventBulkData;
        /// <summary>
        /// Filled by the test-ended parser and by the stored-record decoder, then passed to
        /// onTEEndTest or onTEOAESync.
        /// </summary>
        private EndTestData eventEndResult;
        private Ear earside;
        /// <summary>
        /// Loop flag for the worker; DeActivate clears it, and the completion handler clears it
        /// again once the worker has returned.
        /// </summary>
        private bool eventThreadRunning = true;
        /// <summary>
        /// Set by Pause and cleared by Resume; Resume only sends its command while this is set.
        /// </summary>
        private bool paused;
        /// <summary>
        /// Set between Activate and DeActivate; SendSetEarside does nothing while it is false.
        /// </summary>
        private bool active;

        /// <summary>
        /// Runs after DoWork returns, so a later Activate starts from a cleared flag until DoWork
        /// sets it again.
        /// </summary>
        private void eventBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            eventThreadRunning = false;
        }

        /// <summary>
        /// Dispatch loop: wait for the signal, then under LockObject raise one public event per
        /// queued entry in queue order, clear the queue and reset the signal. Because handlers run
        /// while the lock is held, hardware event parsers and send methods on other threads block
        /// until the handlers return; a handler that calls a send method on this thread re-enters
        /// the lock without blocking.
        /// </summary>
        private void eventBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            eventThreadRunning = true;
            while (eventThreadRunning)
            {
                // Blocks until AddEvent or DeActivate sets eventReady.
                eventReady.WaitOne();
                // DeActivate clears the flag before setting the event, so the woken worker exits
                // here without dispatching what is left in the queue.
                if (!eventThreadRunning)
                {
                    return;
                }

                lock (LockObject)
                {
                    // Entries can repeat, and each one raises its event again with the current
                    // shared data. For example, two TeDataReady entries queued before the worker
                    // wakes call onTEDataReady twice, both times with the latest running values.
                    foreach (ThreadEventType type in eventList)
                    {
                        if ((type == ThreadEventType.TeProbeStatus) && (onTEProbeStatus != null))
                        {
                            // The parsers store a sign-extended short, so the mask restores the
                            // raw 16 bits. For example, a device word of 0x8000 is read as -32768,
                            // masks to 0x8000 and maps to ToneCheckCancelByUser.
                            int status = eventProbeStatus & 0xFFFF;
                            ProbeStatus probeStatus;

                            switch (status)
                            {
                                case 0x00: probeStatus = ProbeStatus.ProbeOk; break;
                                case 0x01: probeStatus = ProbeStatus.ProbeNotFound; break;
                                case 0x02: probeStatus = ProbeStatus.ShouldBoxNotFound; break;
                                case 0x04: probeStatus = ProbeStatus.CavityCheckNotStarted; break;
                                case 0x08: probeStatus = ProbeStatus.CavityCheckClosedCavity; break;
                                case 0x10: probeStatus = ProbeStatus.CavityCheckLowAmplitude; break;
                                case 0x20: probeStatus = ProbeStatus.CavityCheckCalibrationMode; break;
                                case 0x40: probeStatus = ProbeStatus.ToneCheck; break;
                                case 0x80: probeStatus = ProbeStatus.ToneCheckWaveRepTestDone; break;
                                case 0x100: probeStatus = ProbeStatus.ToneCheckStabilityTestOngoing; break;
                                case 0x200: probeStatus = ProbeStatus.ToneCheckStabilityTestDone; break;
                                case 0x400: probeStatus = ProbeStatus.ToneCheckStimulusTestFailed; break;
                                case 0x800: probeStatus = ProbeStatus.ToneCheckTooMuchNoise; break;
                                case 0x1000: probeStatus = ProbeStatus.ToneCheckHighAmplitude; break;
                                case 0x2000: probeStatus = ProbeStatus.SignalSpikeTooLow; break;
                                case 0x4000: probeStatus = ProbeStatus.ToneCheckStimPressureTooHigh; break;
                                case 0x8000: probeStatus = ProbeStatus.ToneCheckCancelByUser; break;
                                // Only exact single-bit values match a case, so a combined value
                                // such as 0x0C falls here and is reported as ProbeOk.
                                default: probeStatus = ProbeStatus.ProbeOk; break;
                            }

                            onTEProbeStatus(probeStatus);
                        }

                        if ((type == ThreadEventType.TeDataReady) && (onTEDataReady != null))
                        {
                            onTEDataReady(eventReadyData);
                        }

                        if ((type == ThreadEventType.TeBulkData) && (onTEBulkData != null))
                        {
                            onTEBulkData(eventBulkData);
                        }

                        if ((type == ThreadEventType.TeEndTest) && (onTEEndTest != null))
                        {
                            onTEEndTest(eventEndResult);
                        }

                        if ((type == ThreadEventType.TeBandData) && (onTEBandData != null))
                        {
                            onTEBandData(eventBandData);
                        }
                    }

                    // Clearing and resetting inside the same lock that AddEvent takes means no
                    // event can be added between the drain and the reset and then be lost.
                    eventList.Clear();
                    eventReady.Reset();
                }
            }
        }

        /// <summary>
        /// Queue tags the worker switches on; the numeric values are only used as enum identities
        /// within this class.
        /// </summary>
        private enum ThreadEventType : int
        {
            TeDataReady = 2,
            TeEndTest = 3,
            TeProbeStatus = 4,
            TeBulkData = 5,
            TeBandData = 6
        };

        /// <summary>
        /// Pending event types; written by AddEvent and drained by the worker, both under
        /// LockObject.
        /// </summary>
        private readonly List<ThreadEventType> eventList = new List<ThreadEventType>();

        /// <summary>
        /// One shared instance overwritten by each running-status event, so a handler sees the
        /// latest values when it is called, not the ones present when the event was queued.
        /// </summary>
        private readonly RunningData eventReadyData = new RunningData();

        /// <summary>
        /// Overwritten by every band-status event; if two band events arrive before the worker
        /// drains the queue, both dispatches carry the second band's values.
        /// </summary>
        private readonly BandData eventBandData = new BandData();
        /// <summary>
        /// Band definitions sent to the hardware by SendBandSetup in list order; GetBandCriteria
        /// returns this same list, so callers' edits change what is sent next.
        /// </summary>
        private readonly List<TEBandSettings> bandSettings = new List<TEBandSettings>();

        /// <summary>
        /// Last raw probe status from the device or the shoulder-box handler;
        /// Event_TEOAEProbeStatus compares against it to avoid queuing repeats.
        /// </summary>
        private int eventProbeStatus;
        /// <summary>
        /// Length of the moving-spike, OAE and noise arrays and the width of each A/B buffer
        /// section in the bulk data layout.
        /// </summary>
        public const int FftDataSize = 256;

        /// <summary>
        /// Set by the shoulder-box status event and by ShallRunCavityCheck, whichever ran last.
        /// </summary>
        private uint probeserial;
        private uint shoulderboxserial;

        /// <summary>
        /// Set by the public Start; Event_TEOAEEndStatus measures against it to drop end messages
        /// that come too soon after a start.
        /// </summary>
        private DateTime starttime;

        /// <summary>
        /// Used to add an event to the queue. The function syncs with the background thread
        /// </summary>
        /// <param name="type">ThreadEventType: the type of event</param>
        private void AddEvent(ThreadEventType type)
        {
            // Add and Set happen under one lock, so the worker either sees the new entry in its
            // current drain or is woken again for it.
            lock (LockObject)
            {
                eventList.Add(type);
                eventReady.Set();
            }
        }

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="hardware">Hardware: the harware object initiated in the ClientHandler</param>
        public TeoaeMeasurement(TitanHardware hardware) : base(hardware)
        {
            // Handlers are attached once here; Activate only starts the worker, which a
            // BackgroundWorker allows repeatedly after each run completes.
            eventBackgroundWorker.DoWork += eventBackgroundWorker_DoWork;
            eventBackgroundWorker.RunWorkerCompleted += eventBackgroundWorker_RunWorkerCompleted;
        }

        public int TestIndex { get; set; }

        public int MeasurementID { get; set; }

        public StimulusPolarity StimulusPolarity { get; set; }

        public StimulusType StimulusType { get; set; }

        public int StimulusTolerance { get; set; }

        public int Fmp { get; set; }

        public int WaveReproducability { get; set; }

        public double WaveReproducabilityStart { get; set; }
        public double WaveReproducabilityEnd { get; set; }
        public bool AmbPressure { get; set; }

        /// <summary>
        /// Window bounds are sent to the hardware multiplied by 10, so the defaults 4 and 18 go out
        /// as 40 and 180.
        /// </summary>
        public double RecordingWindowsStart { get; set; } = 4;
        public double RecordingWindowsEnd { get; set; } = 18;
        public double MaxRecordingWindowsEnd { get; } = 23;
        public int TestDuration { get; set; }

        public bool DurationAsSeconds { get; set; }

        public int StimulusLevel { get; set; }

        public int NoOfBandsToPass { get; set; }

        public int Pressure { get; set; }

        public int PressureTolerance { get; set; }

        public int MinSweepCount { get; set; }

        public bool Running { get; private set; }

        public ViewMode TEView { get; set; }

        public bool PassReferEnabled { get; set; }

        public bool StopCriteriaEnabled { get; set; }

        public int MinTotalOAE { get; set; }

        public int MinOAE { get; set; }

        public MaskingSignal Masking { get; set; }

        public int HiPassFilter { get; set; }

        public bool ShowSNROnBar { get; set; }

        public bool IsChina { get; set; }

        /// <summary>
        /// The setter ignores a value equal to the current one. A new value is stored only when
        /// hardware is set, and it is sent to the device only while the measurement is active and
        /// connected.
        /// </summary>
        public Ear EarSide
        {
            get
            {
                return earside;
            }
            set
            {
                if (value == earside)
                {
                    return;
                }
                // With no hardware the value is dropped entirely, so the getter keeps returning
                // the old side.
                if (hardware != null)
                {
                    earside = value;
                    SendSetEarside(hardware.Communication);
                }
            }
        }

        public int FFTSize
        {
            get
            {
                // Hardware solution only handle 512 FFT size
                return 512;
            }
        }

        public int SamplingRate
        {
            get
            {
                // Hardware solution always have sampling rate of 22050
                return 22050;
            }
        }

        public int MaxNoiseLevel { get; set; }

        /// <summary>
        /// Stores the new limit and sends it at once, scaled by 10 as in SendSetNoiseLimit.
        /// </summary>
        public void NewMaxNoiseLevel(int level)
        {
            MaxNoiseLevel = level;

            SendSetNoiseLimit(hardware.Communication);
        }

        /// <summary>
        /// Continue the measurement from where the completion decision was taken
        /// </summary>
        public void Extend()
        {
            // Sends a Continue command, which does not resend the forced-start flag, and marks the
            // measurement running even if the send fails or the link is down.
            SendStart(hardware.Communication, StartCommand.Continue);
            this.Running = true;
        }

        /// <summary>
        /// Sends Stop only when Running is true, so repeated calls send at most one command until
        /// something sets Running again.
        /// </summary>
        public void Stop()
        {
            if (this.Running)
            {
                this.Running = false;

                SendStart(hardware.Communication, StartCommand.Stop);
            }
        }

        /// <summary>
        /// Running stays true while paused, so Stop still sends a Stop command during a pause.
        /// </summary>
        public void Pause()
        {
            SendStart(hardware.Communication, StartCommand.Pause);
            this.Running = true;
            paused = true;
        }

        public void Resume()
        {
            // A Resume with no prior Pause sends nothing but still marks the measurement running.
            if (paused)
            {
                SendStart(hardware.Communication, StartCommand.Resume);
            }
            this.Running = true;
            paused = false;
        }

        public override int MeasurementId
        {
            get
            {
                return 0x00080001;
            }
        }

        #region IMeasurement Members

        public bool ForcedStart { get; set; }

        /// <summary>
        /// Starts the measurement. The settings are transferred to the hardware
        /// and the start time is recorded.
        /// </summary>
        public void Start()
        {
            // Starting through this overload records the start time; the protected overload used
            // for command logging does not.
            TransferSettings(hardware.Communication, false);
			starttime = DateTime.Now;
        }

        /// <summary>
        /// Called by the base class with a given link; the flag selects command-log mode in
        /// TransferSettings.
        /// </summary>
        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            TransferSettings(comm, commandLogMode);
        }

        /// <summary>
        /// Decodes a stored measurement record from a fixed little-endian layout of 16-bit words,
        /// gated by version, into settings, end result, band list and bulk data, then raises
        /// onTEOAESync and ends the measurement. Every unnamed ReadInt16 keeps the reader aligned
        /// to this layout, so removing or reordering one shifts every later field.
        /// </summary>
        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
            SettingData settings = new SettingData();
            settings.output = reader.ReadInt16();
            settings.stimuliType = reader.ReadInt16();
            settings.maxTestTime = reader.ReadInt16();
            settings.clickLevelCH1 = reader.ReadInt16();
            settings.clickLevelCH2 = reader.ReadInt16();
            // Window and repro bounds are stored in tenths; a raw 40 becomes 4.0.
            settings.recWinStart = (reader.ReadInt16() * 0.1);
            settings.recWinEnd = (reader.ReadInt16() * 0.1);
            settings.reproWinStart = (reader.ReadInt16() * 0.1);
            settings.reproWinEnd = (reader.ReadInt16() * 0.1);
            settings.requiredPassBands = reader.ReadInt16();
            settings.waveReproLimit = 0;
            // From version 1 on, this word is skipped and waveReproLimit stays 0; version 0
            // records carry the limit here.
            if (version > 0)
            {
                reader.ReadInt16();
            }
            else
            {
                settings.waveReproLimit = reader.ReadInt16();
            }
            settings.rMSNoiseLimit = reader.ReadInt16();
            settings.stabilityPCT = reader.ReadInt16();
            settings.fMP = reader.ReadInt16();
            reader.ReadInt16();
            settings.maskingSignal = reader.ReadInt16();
            settings.testPressure = reader.ReadInt16();
            settings.pressureTargetTolerance = reader.ReadInt16();
            settings.maskingSignal = reader.ReadInt16();
            settings.minimumTotalTEOAE = reader.ReadInt16();
            settings.hPFCutOffFreq = reader.ReadInt16();
            reader.ReadInt16();
            reader.ReadInt16();
            reader.ReadInt16();
            // targetPressure is read only from version 4 on; older records hold a word here that
            // is skipped.
            if (version > 3)
            {
                settings.targetPressure = reader.ReadInt16();
            }
            else
            {
                reader.ReadInt16();
            }
            reader.ReadInt16();
            reader.ReadInt16();
            reader.ReadInt16();
            reader.ReadInt16();
            reader.ReadInt16();
            reader.ReadInt16();
            reader.ReadInt16();
            reader.ReadInt16();
            reader.ReadInt16();
            // Time and pressure go straight into the shared end result, which onTEEndTest also
            // uses.
            eventEndResult.time = reader.ReadInt16();
            reader.ReadInt16();
            reader.ReadInt16();
            eventEndResult.pressure = reader.ReadInt16();
            reader.ReadInt16();
            reader.ReadInt16();
            reader.ReadInt16();
            reader.ReadInt16();
            reader.ReadInt16();
            reader.ReadInt16();
            eventEndResult.dbScaleValue = (reader.ReadInt16() * 0.1);
            eventEndResult.passresult = (HardwarePassStatus)reader.ReadInt16();
            eventEndResult.stimFFTCorr = reader.ReadInt16();
            eventEndResult.stimType = reader.ReadInt16();
            // Scaled to tenths, rounded and then cast, so the fraction is truncated: a raw 655
            // gives 65.5 and is stored as 65.
            eventEndResult.stimAvgLevel = (int)System.Math.Round(reader.ReadInt16() * 0.1, 2);
            eventEndResult.acceptedSweeps = reader.ReadInt16();
            eventEndResult.rejectedSweeps = reader.ReadInt16();
            eventEndResult.reproducability = reader.ReadInt16();
            short value = reader.ReadInt16();
            // As in the live status, NoData (0x7fbc) becomes NaN, and any other value is scaled by 0.1.
            eventEndResult.totalOAEResponse = value == NoData ? double.NaN : value * 0.1;
            eventEndResult.ABMean = (reader.ReadInt16() * 0.1);
            eventEndResult.ABDiff = (reader.ReadInt16() * 0.1);
            eventEndResult.stimStability = reader.ReadInt16();
            eventEndResult.fmp = reader.ReadInt16();
            reader.ReadInt16();
            reader.ReadInt16();
            reader.ReadInt16();
            int forcedStartFlag = reader.ReadInt16();
            // Forced start counts only for version 3 or later and only when the word is exactly 1;
            // older records always report false.
            eventEndResult.actualForcedStart = version >= 3 && (forcedStartFlag == 1);
            reader.ReadInt16();
            reader.ReadInt16();
            reader.ReadInt16();
            reader.ReadInt16();
            // Limits how many of the 12 band records are reported: 5 reports bands 1 to 5, zero or
            // a negative value reports none, and anything above 12 reports all 12.
            int bandsToResult = reader.ReadInt16();

            // Skips a fixed block of 12 records of 8 words each that precedes the band results.
            for (int i = 0; i < 12; i++)
            {
                reader.ReadInt16();
                reader.ReadInt16();
                reader.ReadInt16();
                reader.ReadInt16();
                reader.ReadInt16();
                reader.ReadInt16();
                reader.ReadInt16();
                reader.ReadInt16();
            }

            var bandToReport = new List<BandData>();
            // Each of the 12 band records is 11 words; all 12 are read so the reader ends up at
            // the bulk section, and bands are numbered from 1.
            for (int i = 0; i < 12; i++)
            {
                BandData bandData = new BandData();
                bandData.band = i + 1;
                reader.ReadInt16();
                reader.ReadInt16();
                reader.ReadInt16();
                reader.ReadInt16();
                reader.ReadInt16();
                reader.ReadInt16();
                reader.ReadInt16();
                // Signal and noise are stored in tenths, so a raw 85 becomes 8.5.
                bandData.signal = (reader.ReadInt16() * 0.1);
                bandData.noise = (reader.ReadInt16() * 0.1);
                // Versions above 0 carry the summed confidence here; version 0 has a word that is
                // skipped.
                if (version > 0)
                {
                    bandData.sumconfidence = reader.ReadInt16();
                }
                else
                {
                    reader.ReadInt16();
                }

                bandData.pass = (reader.ReadInt16() == 1);

                // Bands at or past bandsToResult are read but not added to the list.
                if (i < bandsToResult)
                {
                    bandToReport.Add(bandData);
                }
            }

            // Bulk header: the same fields as the live bulk event, followed here by three extra
            // skipped words.
            eventBulkData.lsbLength = reader.ReadInt16();
            eventBulkData.msbLength = reader.ReadInt16();
            eventBulkData.samplingRate = reader.ReadInt16();
            eventBulkData.spikeSampCount = reader.ReadInt16();
            eventBulkData.T0ABbufStart = reader.ReadInt16();
            eventBulkData.abBufSampRate = reader.ReadInt16();
            eventBulkData.abBufSampCount = reader.ReadInt16();
            reader.ReadInt16();

            eventBulkData.fFTsizeSpike = reader.ReadInt16();
            eventBulkData.fFTsizeSignalNoise = reader.ReadInt16();
            eventBulkData.iD = reader.ReadInt16();
            eventBulkData.version = reader.ReadInt16();
            reader.ReadInt16();
            reader.ReadInt16();
            reader.ReadInt16();
            // A, B and spike arrays are sized from the header counts; the other three always hold
            // FftDataSize entries.
            eventBulkData.spikeTime = new double[eventBulkData.spikeSampCount];
            eventBulkData.aBuffer = new double[eventBulkData.abBufSampCount];
            eventBulkData.bBuffer = new double[eventBulkData.abBufSampCount];
            eventBulkData.movingSpike = new double[FftDataSize];
            eventBulkData.noiseList = new double[FftDataSize];
            eventBulkData.oaeList = new double[FftDataSize];

            // Section ends in loop steps: 128 spike words, then 256 signed bytes each for A and B,
            // then 256 words each for moving spike, OAE and noise, for 1408 steps and 2304 bytes
            // in all.
            int spikeEnd = 128;
            int aBufferEnd = spikeEnd + FftDataSize;
            int bBufferEnd = aBufferEnd + FftDataSize;
            int movingSpikeEnd = bBufferEnd + FftDataSize;
            int oaeEnd = movingSpikeEnd + FftDataSize;
            int noiseEnd = oaeEnd + FftDataSize;

            int bBufferOffset = 0, oaeOffset = 0, noiseOffset = 0, movingSpikeOffset = 0, aBufferOffset = 0;
            // Any read failure, such as a short stream, ends the loop; entries not yet filled stay
            // zero and the sync event is still raised.
            try
            {
                for (int i = 0; i < noiseEnd; i++)
                {
                    if (i < spikeEnd)
                    {
                        // Spike slots past spikeSampCount are read and dropped so the next section
                        // starts at the right offset; a count above 128 leaves the tail of the
                        // array zero.
                        if (i < eventBulkData.spikeSampCount)
                        {
                            eventBulkData.spikeTime[i] = 0.001 * reader.ReadInt16();
                        }
                        else
                        {
                            reader.ReadInt16();
                        }
                    }
                    else if (i < aBufferEnd)
                    {
                        // This range fills aBuffer and the next range fills bBuffer. Each signed
                        // byte is scaled by 0.016, so 100 becomes 1.6.
                        if (aBufferOffset < eventBulkData.abBufSampCount)
                        {
                            eventBulkData.aBuffer[aBufferOffset++] = (0.016 * reader.ReadSByte());
                        }
                        else
                        {
                            reader.ReadSByte();
                        }
                    }
                    else if (i < bBufferEnd)
                    {
                        if (bBufferOffset < eventBulkData.abBufSampCount)
                        {
                            eventBulkData.bBuffer[bBufferOffset++] = (0.016 * reader.ReadSByte());
                        }
                        else
                        {
                            reader.ReadSByte();
                        }
                    }
                    else if (i < movingSpikeEnd)
                    {
                        // Moving spike, OAE and noise values are all tenths, so a raw -35 becomes
                        // -3.5.
                        eventBulkData.movingSpike[movingSpikeOffset++] = (0.1 * reader.ReadInt16());
                    }
                    else if (i < oaeEnd)
                    {
                        short oae = reader.ReadInt16();
                        eventBulkData.oaeList[oaeOffset++] = 0.1 * oae;
                    }
                    else if (i < noiseEnd)
                    {
                        short noise = reader.ReadInt16();
                        eventBulkData.noiseList[noiseOffset++] = 0.1 * noise;
                    }
                }
            }
            catch (Exception)
            { }

            // Carries the current ear side, the decoded settings and results, and only the bands
            // selected above.
            if (onTEOAESync != null)
            {
                onTEOAESync(this.earside, settings, eventBulkData, eventEndResult, bandToReport);
            }

            // Always reports NoError, including when the bulk read stopped early.
            MeasurementEnded(ZALNERO.Common.GeneralHardware.Impedance.ErrorCode.NoError);
        }

        #region Activation and Deactivation of measurement
        /// <summary>
        /// Returns without effect when there is no hardware or the link is down. Must not be called
        /// again while the worker is still running, since starting a busy BackgroundWorker throws.
        /// </summary>
        public void Activate()
        {
            // Events and the worker stay off when this returns early, so no public event is raised
            // until a later successful call.
            if (hardware == null || !hardware.Communication.Connected)
                return;

            this.active = true;

            // Synch with event
            eventReady.Reset();
            // The event is reset before the worker starts so the new loop waits for fresh entries
            // instead of running on a leftover signal.
            eventBackgroundWorker.RunWorkerAsync();

            eventList.Clear();

            // Resetting to 0 means the first nonzero device probe status is always queued by
            // Event_TEOAEProbeStatus.
            eventProbeStatus = 0;

            // Assigned to the field directly, bypassing the EarSide setter, so no ear command is
            // sent here.
            earside = Ear.Undecided;

            // Each receiver ties one hardware event to a parser below; the parsers fill the shared
            // fields and queue work for the worker.
            TitanHardware.SetEventReceiver(hardware.Communication, Events.TEOAERunningStatus, Event_TEOAERunningStatus);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.TEOAETestEnded, Event_TEOAEEndStatus);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.ProbeStatus, Event_TEOAEProbeStatus);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.TEOAEBulkData, Event_TEOAEBulkData);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.TEOAEBandStatus, Event_TEOAEBandStatus);
            TitanHardware.SetEventReceiver(hardware.Communication, Events.ProbeShoulderBoxStatus, Event_ProbeShoulderBoxStatus);
        }

        /// <summary>
        /// Returns without effect when there is no hardware or the link is down, leaving the worker
        /// and receivers in place.
        /// </summary>
        public void DeActivate()
        {
            if (hardware == null || !hardware.Communication.Connected)
                return;

            // Probe tone is switched off first; a failure there is swallowed inside
            // SendSetProbeCheck, so the rest always runs.
            this.SendSetProbeCheck(hardware.Communication, false);

            TitanHardware.RemoveEventReceiver(hardware.Communication, Events.TEOAERunningStatus);
            TitanHardware.RemoveEventReceiver(hardware.Communication, Events.TEOAETestEnded);
            TitanHardware.RemoveEventReceiver(hardware.Communication, Events.ProbeStatus);
            TitanHardware.RemoveEventReceiver(hardware.Communication, Events.TEOAEBulkData);
            TitanHardware.RemoveEventReceiver(hardware.Communication, Events.ProbeShoulderBoxStatus);
            TitanHardware.RemoveEventReceiver(hardware.Communication, Events.TEOAEBandStatus);

            // Assumes hardware is a TitanHardware; CalibrationSetup is reconnected to the same
            // hardware.
            TitanHardware titanHardware = (TitanHardware)hardware;
            titanHardware.CalibrationSetup.Connect(titanHardware);

            // Order matters: the flag must be cleared before the event is set, or the woken worker
            // would dispatch once more before seeing it.
            eventThreadRunning = false;
            eventReady.Set();

            this.active = false;
        }
        #endregion

        /// <summary>
        /// Add a new TEBandSetting into the list saw by the software.
        /// </summary>
        /// <param name="set">The shiny new TEBandSettings to add</param>
        public void AddbandCriteria(TEBandSettings set)
        {
            // Appended as is; duplicates are kept and every entry is sent by SendBandSetup.
            this.bandSettings.Add(set);
        }

        /// <summary>
        /// Get the list of TEBandSettings used for setting the TE-OAE test up. A list is
        /// returned due to it being a reference and not a virtual copy
        /// </summary>
        /// <returns></returns>
        public List<TEBandSettings> GetBandCriteria()
        {
            // Returns the live list, so callers can change it in place.
            return bandSettings;
        }

        /// <summary>
        /// Clear the list containing the TEBandSettings.
        /// </summary>
        public void ClearCriteria()
        {
            bandSettings.Clear();
        }

        

        #endregion

        #region Private Send Methods

        /// <summary>
        /// Transfer the settings of the measurement to the hardware
        /// </summary>
        /// <param name="comm">The instance of IStandardCommunication to use for comms</param>
        private void TransferSettings(IStandardCommunication comm, bool commandLogMode)
        {
            // Command-log mode sends the graph setup first and skips the noise limit. It never
            // sets Running, because the send results are ignored there.
            if (commandLogMode)
            {
                SendGraphSetup(comm);
                SendBandSetup(comm);
                SendSetup2(comm, true);
                SendSetup(comm, true);
            }
            else
            {
                // Live start order: band table, setup 2, noise limit, then the main setup last.
                // Running becomes true only when SendSetup reports the link was connected.
                SendBandSetup(comm);
                SendSetup2(comm, false);
                SendSetNoiseLimit(comm);
                if (SendSetup(comm, false))
                {
                    this.Running = true;
                }
            }
        }

        /// <summary>
        /// Writes four words describing display options; returns without sending when the link is
        /// down.
        /// </summary>
        private void SendGraphSetup(IStandardCommunication comm)
        {
            if (!comm.Connected)
                return;
            lock (LockObject)
            {
                var p = new Parameters();

                // TimeAlongFreqBarsView selects type 1; every other view selects 0.
                int dataType = (TEView == ViewMode.TimeAlongFreqBarsView) ? 1 : 0; // Type 0: spectrum, 1: time 
                // The flag is inverted: duration in seconds sends 0, and any other duration mode
                // sends 1.
                int showSeconds = (DurationAsSeconds ? 0 : 1);
                // Low byte carries the duration flag and the high byte the data type; for example,
                // time view with duration in seconds gives 0x0100.
                int data = showSeconds | (dataType << 8);

                p.Write<ushort>(data);
                
                // Bit 0 is set when pass/refer is enabled and bit 8 when SNR is not shown on the
                // bar, so pass/refer without SNR sends 0x0101.
                if (PassReferEnabled)
                {
                    p.Write<ushort>(this.ShowSNROnBar ? 0x0001 : 0x0101);
                }
                else
                {
                    p.Write<ushort>(this.ShowSNROnBar ? 0x0000 : 0x0100);
                }
                // FreqDotView sends 1; all other views send 3.
                p.Write<ushort>(TEView == ViewMode.FreqDotView ? 0x0001 : 0x0003);
                // Ambient pressure sends 0 and measured pressure sends 1.
                p.Write<ushort>(AmbPressure ? 0x0000 : 0x0001);

                // Send
                TitanHardware.SendCommand(comm, Command.TEOAEGraphSetup, ref p);
            }
        }

        /// <summary>
        /// Sends one command with a single 0 word, then one command per band in list order; an
        /// empty list sends only the first.
        /// </summary>
        private void SendBandSetup(IStandardCommunication comm)
        {
            if (!comm.Connected)
                return;

            lock (LockObject)
            {
                var p = new Parameters();

                p.Clear();
                p.Write<ushort>(0);
                TitanHardware.SendCommand(comm, Command.TEOAESetBandSetup, ref p);

                foreach (TEBandSettings bandSet in bandSettings)
                {
                    p.Clear();
                    p.Write<ushort>(bandSet.bandNumber);
                    p.Write<ushort>(bandSet.startFreq);
                    p.Write<ushort>(bandSet.stopFreq);
                    p.Write<ushort>(bandSet.mandatory ? 1 : 0);
                    // SNR goes out multiplied by 10, so 6 becomes 60.
                    p.Write<ushort>(bandSet.SNR * 10);
                    p.Write<ushort>(bandSet.exactStartFreq);
                    p.Write<ushort>(bandSet.exactStopFreq);
                    p.Write<ushort>(bandSet.centerFreq);

                    TitanHardware.SendCommand(comm, Command.TEOAESetBandSetup, ref p);
                }
            }
           
        }

        /// <summary>
        /// Returns false only when the link is down; once connected it returns true, and a failing
        /// command throws out of here instead.
        /// </summary>
        private bool SendSetup(IStandardCommunication comm, bool commandLogMode)
        {
            if (!comm.Connected)
                return false;

            lock (LockObject)
            {
                Parameters parameters = new Parameters();

                // Forced start goes out as its own command only in live mode; SendSetup2 also
                // carries the flag in both modes.
                if (!commandLogMode)
                {
                    parameters.Write<ushort>(ForcedStart);
                    TitanHardware.SendCommand(comm, Command.SetForcedStart, ref parameters);
                }
                parameters.Clear();

                // Leading word of the setup block is always 2.
                parameters.Write<ushort>(2);


                // Stimulus types map to codes 0, 4, 1 and 5; any other type is sent as code 0, the
                // same as Click.
                if (StimulusType == StimulusType.Click)
                {
                    parameters.Write<ushort>(0x0000);
                }
                else if (StimulusType == StimulusType.NonLinearClick)
                {
                    parameters.Write<ushort>(0x0004);
                }
                else if (StimulusType == StimulusType.ChirpClick)
                {
                    parameters.Write<ushort>(0x0001);
                }
                else if (StimulusType == StimulusType.NonLinearChirpClick)
                {
                    parameters.Write<ushort>(0x0005);
                }
                else
                {
                    parameters.Write<ushort>(0x0000);
                }


                // A zero or negative duration sends 0. Otherwise seconds are sent as positive and
                // the other mode as negative, so 30 with DurationAsSeconds false goes out as -30.
                if (TestDuration <= 0 || TestDuration == -32000)
                {
                    parameters.Write<short>(0);
                }
                else if (DurationAsSeconds)
                {
                    parameters.Write<short>(TestDuration);
                }
                else
                {
                    parameters.Write<short>(-TestDuration);
                }
                // Stimulus level is sent multiplied by 10, so 80 becomes 800.
                parameters.Write<ushort>(StimulusLevel * 10);
                parameters.Write<ushort>(0); // Deviation diff, no longer used
                // Window bounds are sent multiplied by 10, so a start of 4 and an end of 18 go out
                // as 40 and 180.
                parameters.Write<ushort>(RecordingWindowsStart * 10);
                parameters.Write<ushort>(RecordingWindowsEnd * 10);
                parameters.Write<ushort>(WaveReproducabilityStart * 10);
                parameters.Write<ushort>(WaveReproducabilityEnd * 10);
                // Pass/refer takes priority and sends NoOfBandsToPass; otherwise stop criteria
                // sends the number of configured bands, and with neither enabled 0 is sent.
                if (PassReferEnabled)
                {
                    parameters.Write<ushort>(NoOfBandsToPass);
                }
                else if (StopCriteriaEnabled)
                {
                    parameters.Write<ushort>(bandSettings.Count);
                }
                else
                {
                    parameters.Write<ushort>(0);
                }
                parameters.Write<ushort>(WaveReproducability);
                // Noise limit goes out multiplied by 10 here as well as in SendSetNoiseLimit.
                parameters.Write<ushort>(MaxNoiseLevel * 10);
                parameters.Write<ushort>(StimulusTolerance);
                parameters.Write<ushort>(Fmp);
                parameters.Write<ushort>(0); // No longer used Stop Criteria

                TitanHardware.SendCommand(comm, Command.TEOAESetSetup, ref parameters);
            }

            return true;
        }

        /// <summary>
        /// Send setup params
        /// </summary>
        /// <param name="comm">The instance of IStandardCommunication to use for the comms</param>
        private void SendSetup2(IStandardCommunication comm, bool commandLogMode)
        {
            if (!comm.Connected)
                return;

            lock (LockObject)
            {
                Parameters parameters = new Parameters();
                
                // Word order is fixed by the command; pressure and the OAE minimums are signed,
                // the rest unsigned.
                parameters.Write<ushort>(this.MinSweepCount);
                parameters.Write<short>(this.Pressure);
                parameters.Write<ushort>(this.PressureTolerance);
                parameters.Write<ushort>((int)this.Masking);
				// Minimum total OAE goes out multiplied by 10, so 3 becomes 30, while MinOAE below
				// is sent unscaled.
				parameters.Write<short>(this.MinTotalOAE * 10);
				parameters.Write<ushort>(this.HiPassFilter);
				parameters.Write<ushort>(this.StopCriteriaEnabled ? 1 : 0);
				parameters.Write<ushort>(MeasurementID);
				parameters.Write<short>(MinOAE);
                IGeneralHardware titanHardware = (IGeneralHardware)hardware;
                // USB links send 0 and any other connection type sends 1.
                parameters.Write<short>(titanHardware.ConnectionType == ConnectionType.USB ? 0 : 1);

                // Four zero words sit between the connection type and the forced-start flag.
                parameters.Write<short>(0);
                parameters.Write<short>(0);
                parameters.Write<short>(0);
                parameters.Write<short>(0);

                // Forced start is sent here in both modes.
                parameters.Write<short>(ForcedStart ? 1 : 0);

                TitanHardware.SendCommand(comm, Command.TEOAESetSetup2, ref parameters);
            }
        }
        
        /// <summary>
        /// Sends a start/stop-type command; does nothing when the link is down.
        /// CommandFailedException is swallowed, so callers change Running whether or not the device
        /// accepted the command.
        /// </summary>
        private void SendStart(IStandardCommunication comm, StartCommand command)
        {
            if (!comm.Connected)
                return;

			lock (LockObject)
			{
                var p = new Parameters();
				// Only the Extend command sends the forced-start flag first; Continue, Stop, Pause
				// and Resume do not.
				if (command == StartCommand.Extend)
				{
					p.Write<ushort>(ForcedStart);
				    TitanHardware.SendCommand(comm, Command.SetForcedStart, ref p);
				    p.Clear();
				}
				p.Write<ushort>(command);

        	    try
        	    {
        	        TitanHardware.SendCommand(comm, Command.TEOAEStartStop, ref p);
        	    }
        	    catch(CommandFailedException)
                {
        	        //    Allow failure
        	    }
			}
        }

        /// <summary>
        /// Requires a non-null, connected link and an active measurement; otherwise the new side
        /// stays stored locally and is not sent.
        /// </summary>
        private void SendSetEarside(IStandardCommunication comm)
        {
            if (comm == null || !comm.Connected || !this.active)
                return;

            lock (LockObject)
            {
                var p = new Parameters();

                // Right sends 1, Left sends 2, and any other side, such as Undecided, sends 0.
                switch (EarSide)
                {
                    case Ear.Right:
                        {
                            p.Write<short>(1);
                        }
                        break;
                    case Ear.Left:
                        {
                            p.Write<short>(2);
                        }
                        break;
                    default:
                        {
                            p.Write<short>(0);

                        }
                        break;
                }

                try
                {
                    TitanHardware.SendCommand(comm, Command.SetTestEar, ref p);
                }
                catch (CommandFailedException)
                {
                    //    Allow failure
                }
            }
        }


        /// <summary>
        /// Noise limit goes out multiplied by 10, so 30 becomes 300; returns without sending when
        /// the link is down.
        /// </summary>
        private void SendSetNoiseLimit(IStandardCommunication comm)
        {
            if (!comm.Connected)
                return;

            lock (LockObject)
            {
                var p = new Parameters();

                p.Write<short>(MaxNoiseLevel * 10);

                TitanHardware.SendCommand(comm, Command.TEOAESetRMSNoiseLimit, ref p);
            }
        }

        /// <summary>
        /// Sends 1 to switch the probe tone on and 0 to switch it off; any exception from the send
        /// is swallowed.
        /// </summary>
        private void SendSetProbeCheck(IStandardCommunication comm, bool on)
        {
            if (!comm.Connected)
                return;

            lock (LockObject)
            {
                var p = new Parameters();

                p.Write<ushort>(on ? 1 : 0);

                try
                {
                    TitanHardware.SendCommand(hardware.Communication, Command.SetProbeToneOnOff, ref p);
                }
                catch (Exception)
                {
                    // Allow failure;
                }
            }
        }


        /// <summary>
        /// Sends the pressure as a signed word; any failure is swallowed, so callers get no sign
        /// that it was not applied.
        /// </summary>
        public void AdjustPressure(int pressure)
        {
            if (!hardware.Communication.Connected)
                return;

            lock (LockObject)
            {
				var parameters = new Parameters();
                parameters.Write<short>(pressure);

                try
                {
                    TitanHardware.SendCommand(hardware.Communication, Command.TEOAESetPressure, ref parameters);
                }
                catch (Exception)
                {
                    // Allow failure
                }
            }
        }

        /// <summary>
        /// Sends the command with an empty parameter block; failures are swallowed.
        /// </summary>
        public void StopStimulusStabilityCheck()
        {
            if (!hardware.Communication.Connected)
                return;

            lock (LockObject)
            {
                try
                {
                    var parameters = new Parameters();
                    TitanHardware.SendCommand(hardware.Communication, Command.TEOAEStopStimulusStabilityCheck, ref parameters);
                }
                catch (Exception)
                {
                    //Allow failure
                }
            }
        }

        #endregion

        #region Private Distribution of threads

        /// <summary>
        /// Parses the running-status block only when a handler is attached and the measurement is
        /// running; otherwise the data is not read and no event is queued.
        /// </summary>
        private void Event_TEOAERunningStatus(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            lock (LockObject)
            {
                if ((onTEDataReady != null) && this.Running)
                {
                    // Integer division truncates toward zero: a raw 57 becomes 5 and -57 becomes
                    // -5.
                    eventReadyData.noiselevel = (short)(parameters.ReadInt16() / 10);
                    eventReadyData.overload = (parameters.ReadInt16() != 0);
                    eventReadyData.waverepro = parameters.ReadInt16();
                    eventReadyData.fmp = parameters.ReadInt16();
                    eventReadyData.time = (parameters.ReadInt16() * 1.0);
                    eventReadyData.accepted = parameters.ReadInt16();
                    eventReadyData.rejected = parameters.ReadInt16();
                    eventReadyData.peakPressure = parameters.ReadInt16();
                    eventReadyData.stabilityPCT = parameters.ReadInt16();
                    // A raw 200 gives 0.01.
                    eventReadyData.stabilityStart = parameters.ReadInt16() * 0.0001 / 2;
                    eventReadyData.stimLevel = ((parameters.ReadInt16() * 1.0) / 10);
                    var value = parameters.ReadInt16();
                    // The raw value NoData (0x7fbc) is reported as NaN instead of being scaled. Any other
                    // value is scaled by 0.1, so 123 becomes 12.3.
                    eventReadyData.totalOAEResponse = value == NoData ? double.NaN : value * 0.1;
                    eventReadyData.ABMean = (parameters.ReadInt16() * 0.1);
                    eventReadyData.okSweepPCT = parameters.ReadInt16();
                    eventReadyData.ABDiff = (parameters.ReadInt16() * 0.1);

                    // Queued while still holding LockObject, which AddEvent takes again without
                    // blocking because the lock is re-entrant.
                    AddEvent(ThreadEventType.TeDataReady);
                }
            }
        }

        /// <summary>
        /// Parses the test-ended block into the shared end result and queues TeEndTest; the parse
        /// always runs even with no handler attached.
        /// </summary>
        private void Event_TEOAEEndStatus(ushort command, Parameters parameters, Stream data, int dataLength)
        {
			if ((DateTime.Now - starttime).TotalMilliseconds < 2000 && bandSettings.Count > 12) // Changed way of calculating bands i Titan Hardware, therefore we might get incorrect post test messages.
				return;

            lock (LockObject)
            {
                // Read unsigned and cast straight to the enum, so unknown codes come through as
                // unnamed enum values.
                eventEndResult.passresult = (HardwarePassStatus)parameters.ReadUInt16();
                eventEndResult.stimFFTCorr = parameters.ReadInt16();
                eventEndResult.stimStability = parameters.ReadInt16();
                eventEndResult.stimType = parameters.ReadInt16();
                // Unlike the stored-record path, the average stimulus level here is taken raw,
                // without scaling by 0.1.
                eventEndResult.stimAvgLevel = parameters.ReadInt16();
                eventEndResult.acceptedSweeps = parameters.ReadInt16();
                eventEndResult.rejectedSweeps = parameters.ReadInt16();
                eventEndResult.reproducability = parameters.ReadInt16();
                short value = parameters.ReadInt16();
                eventEndResult.totalOAEResponse = value == NoData ? double.NaN : value * 0.1;
                eventEndResult.ABMean = parameters.ReadInt16() * 0.1;
                eventEndResult.ABDiff = parameters.ReadInt16() * 0.1;
                eventEndResult.fmp = parameters.ReadInt16();

                AddEvent(ThreadEventType.TeEndTest);
            }
        }

        /// <summary>
        /// Stores both serial numbers and turns the check result into a probe status: anything
        /// other than a performed check with a connected shoulder box sets 0x4000, which the worker
        /// maps to ToneCheckStimPressureTooHigh, and the good case sets 0x8, mapped to
        /// CavityCheckClosedCavity.
        /// </summary>
        private void Event_ProbeShoulderBoxStatus(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            lock (LockObject)
            {
                short probeCheckPerformed = parameters.ReadInt16();
                parameters.ReadInt16(); // Skip
                parameters.ReadInt16(); // Skip
                int shoulderBoxConnected = parameters.ReadInt16();
                parameters.ReadInt16(); // Skip
                parameters.ReadInt16(); // Skip
                parameters.ReadUInt16(); // Skip
                // Serial numbers are 32-bit and follow seven 16-bit words.
                this.probeserial = parameters.ReadUInt32();
                this.shoulderboxserial = parameters.ReadUInt32();

                parameters.ReadInt16(); // Skip

                if ((probeCheckPerformed != 1) || (shoulderBoxConnected != 1))
                {
                    // Cavity check not performed correctly
                    eventProbeStatus = 0x4000;
                }
                else
                {
                    // Probe seems to be ok
                    eventProbeStatus = 0x8;
                }

                // Queued on every call, even when the status is unchanged, unlike
                // Event_TEOAEProbeStatus.
                AddEvent(ThreadEventType.TeProbeStatus);
            }
        }

        /// <summary>
        /// Queues a probe status event only when the device value differs from the stored one, so
        /// repeated identical reports raise onTEProbeStatus once.
        /// </summary>
        private void Event_TEOAEProbeStatus(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            lock (LockObject)
            {
                int deviceProbeStatus = parameters.ReadInt16();
                // The comparison uses the sign-extended value, matching what this method and the
                // shoulder-box handler store.
                if (deviceProbeStatus != eventProbeStatus)
                {
                    eventProbeStatus = deviceProbeStatus;
                    AddEvent(ThreadEventType.TeProbeStatus);
                }
            }
        }
        
        /// <summary>
        /// Header fields come from the parameter block and the samples from the data stream, in the
        /// same section layout as the stored record; nothing is parsed or queued when no handler is
        /// attached, and Running is not checked.
        /// </summary>
        private void Event_TEOAEBulkData(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            lock (LockObject)
            {
                if (onTEBulkData != null)
                {
                    eventBulkData.lsbLength = parameters.ReadInt16();
                    eventBulkData.msbLength = parameters.ReadInt16();
                    eventBulkData.samplingRate = parameters.ReadInt16();
                    eventBulkData.spikeSampCount = parameters.ReadInt16();
                    eventBulkData.T0ABbufStart = parameters.ReadInt16();
                    eventBulkData.abBufSampRate = parameters.ReadInt16();
                    eventBulkData.abBufSampCount = parameters.ReadInt16();
                    // The stored-record decoder also skips three words after the version; this
                    // live header does not.
                    parameters.ReadInt16(); // Skip uint16

                    eventBulkData.fFTsizeSpike = parameters.ReadInt16();
                    eventBulkData.fFTsizeSignalNoise = parameters.ReadInt16();
                    eventBulkData.iD = parameters.ReadInt16();
                    eventBulkData.version = parameters.ReadInt16();
                    eventBulkData.spikeTime = new double[eventBulkData.spikeSampCount];
                    eventBulkData.aBuffer = new double[eventBulkData.abBufSampCount];
                    eventBulkData.bBuffer = new double[eventBulkData.abBufSampCount];
                    eventBulkData.movingSpike = new double[FftDataSize];
                    eventBulkData.noiseList = new double[FftDataSize];
                    eventBulkData.oaeList = new double[FftDataSize];

                    int spikeEnd = 128;
                    int aBufferEnd = spikeEnd + FftDataSize;
                    int bBufferEnd = aBufferEnd + FftDataSize;
                    int movingSpikeEnd = bBufferEnd + FftDataSize;
                    int oaeEnd = movingSpikeEnd + FftDataSize;
                    int noiseEnd = oaeEnd + FftDataSize;

                    int bBufferOffset = 0, oaeOffset = 0, noiseOffset = 0, movingSpikeOffset = 0, aBufferOffset = 0;
                    // Reads the samples from the raw data stream passed with the event.
                    BinaryReader reader = new BinaryReader(data);
                    // A short stream ends the loop; unfilled entries stay zero and the event is
                    // still queued.
                    try
                    {
                        for (int i = 0; i < noiseEnd; i++)
                        {
                            if (i < spikeEnd)
                            {
                                if (i < eventBulkData.spikeSampCount)
                                {
                                    eventBulkData.spikeTime[i] = 0.001 * reader.ReadInt16();
                                }
                                else
                                {
                                    reader.ReadInt16();
                                }
                            }
                            else if (i < aBufferEnd)
                            {
                                if (aBufferOffset < eventBulkData.abBufSampCount)
                                {
                                    eventBulkData.aBuffer[aBufferOffset++] = 0.016 * reader.ReadSByte();
                                }
                                else
                                {
                                    reader.ReadSByte();
                                }
                            }
                            else if (i < bBufferEnd)
                            {
                                if (bBufferOffset < eventBulkData.abBufSampCount)
                                {
                                    eventBulkData.bBuffer[bBufferOffset++] = 0.016 * reader.ReadSByte();
                                }
                                else
                                {
                                    reader.ReadSByte();
                                }
                            }
                            else if (i < movingSpikeEnd)
                            {
                                eventBulkData.movingSpike[movingSpikeOffset++] = (0.1 * reader.ReadInt16());
                            }
                            else if (i < oaeEnd)
                            {
                                int oae = reader.ReadInt16();
                                eventBulkData.oaeList[oaeOffset++] = 0.1 * oae;
                            }
                            else if (i < noiseEnd)
                            {
                                int noise = reader.ReadInt16();
                                eventBulkData.noiseList[noiseOffset++] = 0.1 * noise;
                            }
                        }
                    }
                    catch (Exception)
                    { }

                    // Queued after parsing, so the worker sees complete arrays when it dispatches.
                    AddEvent(ThreadEventType.TeBulkData);
                }
            }
        }
        /// <summary>
        /// Reads both serial numbers from the device, sends them with a leading 0 in a probe check
        /// command, and returns true only when the first word of the reply equals 1. Communication
        /// failures propagate to the caller.
        /// </summary>
        public bool ShallRunCavityCheck()
        {
            Parameters serialNumberParameters = new Parameters();
            // Sent directly on the communication object with the numeric command, and the reply is
            // read back from the same parameter block.
            hardware.Communication.SendCommand((ushort)Command.GetSerialNumber, ref serialNumberParameters);
            this.probeserial = serialNumberParameters.ReadUInt32();
            this.shoulderboxserial = serialNumberParameters.ReadUInt32();

            Parameters probeCheckParameters = new Parameters();
            // Each serial is written as a 16-bit word after the leading 0.
            probeCheckParameters.Write<ushort>(0);
            probeCheckParameters.Write<ushort>(this.probeserial);
            probeCheckParameters.Write<ushort>(this.shoulderboxserial);

            TitanHardware.SendCommand(hardware.Communication, Command.TeoaeProbeCheck, ref probeCheckParameters);
            return (probeCheckParameters.Read<ushort>() == 1);
        }

        /// <summary>
        /// Parses one band result into the shared band object and queues TeBandData; signal and
        /// noise are in tenths, so a raw 85 becomes 8.5, and any nonzero pass word counts as a
        /// pass.
        /// </summary>
        private void Event_TEOAEBandStatus(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            lock (LockObject)
            {
            eventBandData.band = parameters.ReadInt16();
            eventBandData.start = parameters.ReadInt16();
            eventBandData.end = parameters.ReadInt16();
            eventBandData.signal = (parameters.ReadInt16()*1.0/10);
            eventBandData.noise = (parameters.ReadInt16() * 1.0 / 10);
            eventBandData.sumconfidence = parameters.ReadInt16();
            eventBandData.pass = (parameters.ReadInt16() != 0);

            AddEvent(ThreadEventType.TeBandData);
            }
        }
		
        public void Disconnect()
        {

        }

        /// <summary>
        /// Sends the timeout-disable command with no parameters; failures are not caught here.
        /// </summary>
        void ITEOAEMeasurement.DisableTimer()
        {
            Parameters p = new Parameters();
            TitanHardware.SendCommand(hardware.Communication, Command.TEOAEDisableTimeout, ref p);
        }

        #endregion
    }
}
