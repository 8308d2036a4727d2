/*
 * Reads the highest output levels the hardware reports for the ipsilateral probe output and the
 * contralateral output, and raises NewMaximalsAvailable when a connection change means cached
 * maxima should be reloaded. Events from ProbeStatusMonitor update the probeDisconnected and
 * shoulderBoxDisconnected flags, which GetMaximal also reads. GetMaximal is an iterator, so it
 * sends no command until the sequence is enumerated. For Ipsi or Contra with the matching device
 * connected, a full enumeration sends three GetMaxLevel commands in turn: pure tone, narrow band
 * noise, then other noise stimuli. Each command reuses one Parameters buffer for both request and
 * reply.
 */
using System.Collections.Generic;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance
{
    using ProbeStatus = ZALNERO.Common.GeneralHardware.Auxiliary.ProbeStatus;
    class MaximalReader : IMaximalReader
    {
        private readonly TitanHardware hardware;
        /// <summary>
        /// True after a Disconnected probe event and cleared by any other probe status; when true,
        /// GetMaximal returns nothing for Ipsi.
        /// </summary>
        private bool probeDisconnected;
        /// <summary>
        /// Gates the Contra output. The shoulder box event handlers set it, and every GetMaximal
        /// enumeration overwrites it from IProbeShoulderBoxStatus when that interface is available.
        /// </summary>
        private bool shoulderBoxDisconnected;
        /// <summary>
        /// Latest shoulder box status, passed on with NewMaximalsAvailable when the probe
        /// reconnects; it reads Connected until the first shoulder box event arrives.
        /// </summary>
        private ShoulderBoxStatus shoulderBoxStatus = ShoulderBoxStatus.Connected;

        /// <summary>
        /// Subscribes first and then seeds both flags from the monitor's current state, so a device
        /// that starts disconnected triggers a refresh on its first reconnect event.
        /// </summary>
        public MaximalReader(TitanHardware hardware, ProbeStatusMonitor probeStatusMonitor)
        {
            this.hardware = hardware;
            probeStatusMonitor.ProbeStatusEvent += this.ProbeStatusChanged;
            probeStatusMonitor.ShoulderBoxStatusEvent += OnShoulderBoxStatusEvent;
            this.probeDisconnected = !probeStatusMonitor.ProbeConnected;
            this.shoulderBoxDisconnected = !probeStatusMonitor.ShoulderBoxConnected;
        }

        /// <summary>
        /// Stores the status before dispatching, so a later probe reconnect reports the newest
        /// shoulder box status. ConnectedButNotPiloting always raises NewMaximalsAvailable, even if
        /// the box was not flagged disconnected; every other status goes to
        /// HandleConnectedAndPiloting.
        /// </summary>
        private void OnShoulderBoxStatusEvent(ShoulderBoxStatus newShoulderBoxStatus)
        {
            shoulderBoxStatus = newShoulderBoxStatus;

            // First set the new status
            if (newShoulderBoxStatus == ShoulderBoxStatus.ConnectedButNotPiloting)
                // We need to let the user know that he or she shoyld re-check the impedances
                this.HandleConnectedButNotPiloting(newShoulderBoxStatus);
            else
                this.HandleConnectedAndPiloting(newShoulderBoxStatus);
        }

        /// <summary>
        /// Raises the event only on a transition out of the disconnected state. Example: flag true
        /// and status Connected gives flag false and the event raised; flag false and status
        /// NotConnected gives flag true with no event; a repeated Connected with flag false raises
        /// nothing.
        /// </summary>
        private void HandleConnectedAndPiloting(ShoulderBoxStatus newShoulderBoxStatus)
        {
            if (this.shoulderBoxDisconnected)
            {
                // ShoulderBox was disconnected now it is probably reconnected so we need to refresh the maximal values
                if (newShoulderBoxStatus != ShoulderBoxStatus.NotConnected)
                { // There is still something wrong if we received the update that ShoulderBox is not connected. Wait until we receive Connected or ConnectedButNotPiloting
                    this.shoulderBoxDisconnected = false;
                    this.NewMaximalsAvailable(newShoulderBoxStatus);
                }
            }
            else
            {
                // The ShoulderBox seems to be connected so we just need to update the status
                this.shoulderBoxDisconnected = newShoulderBoxStatus == ShoulderBoxStatus.NotConnected;
            }
        }

        /// <summary>
        /// Clears the flag and raises the event whatever the previous state was, unlike
        /// HandleConnectedAndPiloting, which requires a prior disconnect.
        /// </summary>
        private void HandleConnectedButNotPiloting(ShoulderBoxStatus newShoulderBoxStatus)
        {
            // We need to let the user know that he or she shoyld re-check the impedances
            if (newShoulderBoxStatus != ShoulderBoxStatus.NotConnected)
            {
                // If it has gone from not connected to connected or not piloting we need to reload the maxima
                this.shoulderBoxDisconnected = false;
                this.NewMaximalsAvailable(newShoulderBoxStatus);
            }
            else
            {
                this.shoulderBoxDisconnected = newShoulderBoxStatus == ShoulderBoxStatus.NotConnected;
            }
        }

        /// <summary>
        /// Any status other than Disconnected counts as connected. Only the
        /// Disconnected-to-connected edge raises NewMaximalsAvailable, and repeated connected
        /// statuses are ignored.
        /// </summary>
        private void ProbeStatusChanged(ProbeStatus probeStatus)
        {
            if (this.probeDisconnected)
            {
                // Don't wait for initial reading (the user is probably doing other measurements when connecting probe)
                if (probeStatus != ProbeStatus.Disconnected)
                {
                    this.probeDisconnected = false;
                    this.NewMaximalsAvailable(shoulderBoxStatus);
                }
            }
            else  // Update status
                if (probeStatus == ProbeStatus.Disconnected)
                    this.probeDisconnected = true;
        }

        /// <summary>
        /// Output selector written as the first short of a GetMaxLevel request; the values are
        /// distinct powers of two.
        /// </summary>
        private enum MaximalOutputType
        {
            // constants for max output graph
            ProbeCh1Ipsi = 1,
            ContraPhone1Default = 4,
            ContraPhone2 = 8,
            StereoHeadsetCh1Left = 16,
            StereoHeadsetCh2Right = 32
        }

        /// <summary>
        /// Stimulus selector written as the second short of a GetMaxLevel request.
        /// </summary>
        private enum MaximalStimulusType
        {
            PureTone = 1,
            NbNoise = 2,
            OtherNoiseStim = 4,
            Wbr = 8,
            SoundFile = 16,
            ExtraStim1 = 32,
            ExtraStim2 = 64
        }

        /// <summary>
        /// Starting with an empty handler means raising the event never finds it null, even with no
        /// subscribers.
        /// </summary>
        public event NewMaximalsAvailableDelegate NewMaximalsAvailable = _ => { };

        /// <summary>
        /// The flag refresh and every command run lazily during enumeration, not when this method
        /// is called. A consumer that stops early skips the later commands. Output types other than
        /// Ipsi and Contra yield an empty sequence.
        /// </summary>
        public IEnumerable<IMaximalInfo> GetMaximal(OutputType outputType)
        {
            IProbeShoulderBoxStatus probeShoulderBoxStatus = this.hardware.GetInterface<IProbeShoulderBoxStatus>();
            // When the interface is absent, the flag keeps whatever the shoulder box events last
            // set.
            if (probeShoulderBoxStatus != null)
                this.shoulderBoxDisconnected = !probeShoulderBoxStatus.ShoulderBoxStatusOn;

            // The request is written into this buffer. After SendCommand the reply is read back
            // from it one word at a time, so read order must match the reply layout exactly.
            Parameters parameters = new Parameters();

            switch (outputType)
            {
                case OutputType.Ipsi:

                    // Ends the sequence before any command is sent.
                    if (this.probeDisconnected)
                        yield break;

                    // Request layout is two shorts: the output selector, then the stimulus
                    // selector.
                    parameters.Write<short>(MaximalOutputType.ProbeCh1Ipsi);
                    parameters.Write<short>(MaximalStimulusType.PureTone);
                    this.hardware.SendCommand(Command.GetMaxLevel, ref parameters, false);

                    // The ipsi tone reply starts with two header words that are not reported, then
                    // level words.
                    parameters.ReadUInt16(); // skip RfAtenValue
                    parameters.ReadUInt16(); // skip RfAtenForceInt

                    // Integer division drops the remainder: a raw word of 1055 becomes 105.
                    yield return new MaximalInfo(SignalType.PureTone, 500, parameters.ReadUInt16() / 10);
                    // The word between the 500 and 1000 values is read and discarded to keep the
                    // reply position aligned.
                    parameters.ReadUInt16();
                    yield return new MaximalInfo(SignalType.PureTone, 1000, parameters.ReadUInt16() / 10);
                    parameters.ReadUInt16();
                    yield return new MaximalInfo(SignalType.PureTone, 2000, parameters.ReadUInt16() / 10);
                    yield return new MaximalInfo(SignalType.PureTone, 3000, parameters.ReadUInt16() / 10);
                    yield return new MaximalInfo(SignalType.PureTone, 4000, parameters.ReadUInt16() / 10);

                    // Clearing keeps the next request to exactly its two selector shorts.
                    parameters.Clear();
                    parameters.Write<short>(MaximalOutputType.ProbeCh1Ipsi);
                    parameters.Write<short>(MaximalStimulusType.NbNoise);
                    this.hardware.SendCommand(Command.GetMaxLevel, ref parameters, false);

                    parameters.ReadUInt16(); // skip RfAtenValue
                    parameters.ReadUInt16(); // skip RfAtenForceInt

                    yield return new MaximalInfo(SignalType.NarrowBandNoise, 500, parameters.ReadUInt16() / 10);
                    parameters.ReadUInt16();
                    yield return new MaximalInfo(SignalType.NarrowBandNoise, 1000, parameters.ReadUInt16() / 10);
                    parameters.ReadUInt16();
                    yield return new MaximalInfo(SignalType.NarrowBandNoise, 2000, parameters.ReadUInt16() / 10);
                    yield return new MaximalInfo(SignalType.NarrowBandNoise, 3000, parameters.ReadUInt16() / 10);
                    yield return new MaximalInfo(SignalType.NarrowBandNoise, 4000, parameters.ReadUInt16() / 10);

                    parameters.Clear();
                    parameters.Write<short>(MaximalOutputType.ProbeCh1Ipsi);
                    parameters.Write<short>(MaximalStimulusType.OtherNoiseStim);
                    // This reply has no header words, so the three levels are read straight away
                    // and reported with frequency 0.
                    this.hardware.SendCommand(Command.GetMaxLevel, ref parameters, false);

                    yield return new MaximalInfo(SignalType.WideBandRise, 0, parameters.ReadUInt16() / 10);
                    yield return new MaximalInfo(SignalType.Chirp, 0, parameters.ReadUInt16() / 10);
                    yield return new MaximalInfo(SignalType.Fm, 0, parameters.ReadUInt16() / 10);

                    break;

                case OutputType.Contra:

                    // Uses the flag just refreshed at the start of enumeration.
                    if (this.shoulderBoxDisconnected)
                        yield break;

                    parameters.Write<short>(MaximalOutputType.ContraPhone1Default);
                    parameters.Write<short>(MaximalStimulusType.PureTone);
                    this.hardware.SendCommand(Command.GetMaxLevel, ref parameters, false);

                    // The contra reply has one header word instead of two. It covers 250 Hz
                    // through 8000 Hz, with discarded words after the 500 and 1000 values.
                    parameters.ReadUInt16(); // skip RfAtenValue

                    yield return new MaximalInfo(SignalType.PureTone, 250, parameters.ReadUInt16() / 10);
                    yield return new MaximalInfo(SignalType.PureTone, 500, parameters.ReadUInt16() / 10);
                    // Read and discarded to stay aligned with the reply layout.
                    parameters.ReadUInt16();
                    yield return new MaximalInfo(SignalType.PureTone, 1000, parameters.ReadUInt16() / 10);
                    parameters.ReadUInt16();
                    yield return new MaximalInfo(SignalType.PureTone, 2000, parameters.ReadUInt16() / 10);
                    yield return new MaximalInfo(SignalType.PureTone, 3000, parameters.ReadUInt16() / 10);
                    yield return new MaximalInfo(SignalType.PureTone, 4000, parameters.ReadUInt16() / 10);
                    yield return new MaximalInfo(SignalType.PureTone, 6000, parameters.ReadUInt16() / 10);
                    yield return new MaximalInfo(SignalType.PureTone, 8000, parameters.ReadUInt16() / 10);

                    // Clearing keeps the next request to exactly its two selector shorts.
                    parameters.Clear();
                    parameters.Write<short>(MaximalOutputType.ContraPhone1Default);
                    parameters.Write<short>(MaximalStimulusType.NbNoise);
                    this.hardware.SendCommand(Command.GetMaxLevel, ref parameters, false);

                    // Same single header word and layout as the contra tone reply.
                    parameters.ReadUInt16(); // skip RfAtenValue

                    yield return new MaximalInfo(SignalType.NarrowBandNoise, 250, parameters.ReadUInt16() / 10);
                    yield return new MaximalInfo(SignalType.NarrowBandNoise, 500, parameters.ReadUInt16() / 10);
                    parameters.ReadUInt16();
                    yield return new MaximalInfo(SignalType.NarrowBandNoise, 1000, parameters.ReadUInt16() / 10);
                    parameters.ReadUInt16();
                    yield return new MaximalInfo(SignalType.NarrowBandNoise, 2000, parameters.ReadUInt16() / 10);
                    yield return new MaximalInfo(SignalType.NarrowBandNoise, 3000, parameters.ReadUInt16() / 10);
                    yield return new MaximalInfo(SignalType.NarrowBandNoise, 4000, parameters.ReadUInt16() / 10);
                    yield return new MaximalInfo(SignalType.NarrowBandNoise, 6000, parameters.ReadUInt16() / 10);
                    yield return new MaximalInfo(SignalType.NarrowBandNoise, 8000, parameters.ReadUInt16() / 10);

                    parameters.Clear();
                    parameters.Write<short>(MaximalOutputType.ContraPhone1Default);
                    // As on the ipsi side, this reply has no header words and yields three levels
                    // at frequency 0.
                    parameters.Write<short>(MaximalStimulusType.OtherNoiseStim);
                    this.hardware.SendCommand(Command.GetMaxLevel, ref parameters, false);

                    yield return new MaximalInfo(SignalType.WideBandRise, 0, parameters.ReadUInt16() / 10);
                    yield return new MaximalInfo(SignalType.Chirp, 0, parameters.ReadUInt16() / 10);
                    yield return new MaximalInfo(SignalType.Fm, 0, parameters.ReadUInt16() / 10);

                    break;
            }
        }
    }
}
